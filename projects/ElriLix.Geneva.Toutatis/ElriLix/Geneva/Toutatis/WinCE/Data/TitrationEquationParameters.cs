/*
 * Result parameters that add an equation, a unit and a factor to the shared result settings, with
 * equality and hashing extended to cover them.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    using ElriLix.Geneva.WinCE.Tools;

    public class TitrationEquationParameters : ResultParameter
    {
        public string Equation { get; set; }

        public string Unit { get; set; }

        public double Factor { get; set; }

        public override string ToString()
        {
            return string.Format(
                "{0}: Equ.={1}), Unit={2}, Acceptance={3}",
                this.Name,
                this.Equation,
                this.Unit,
                this.SampleAcceptanceLimit);
        }

        /// <summary>
        /// Returns true only when obj is this type or derives from it, the base fields match, and
        /// Equation, Unit and Factor match. Name is not compared here or in the base.
        /// </summary>
        public override bool Equals(object obj)
        {
            TitrationEquationParameters other = obj as TitrationEquationParameters;
            if (other == null)
            {
                return false;
            }

            // Compare members of base class
            bool equals = base.Equals(obj);

            // Compare objects
            equals &= EqualityHelper.AreEquals(this.Equation, other.Equation);
            equals &= EqualityHelper.AreEquals(this.Unit, other.Unit);
            equals &= EqualityHelper.AreEquals(this.Factor, other.Factor);

            return equals;
        }

        /// <summary>
        /// Serve as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the object</returns>
        public override int GetHashCode()
        {
            // Starts from the base hash and adds the same three fields that Equals checks, so
            // equal objects get equal hashes.
            int hash = base.GetHashCode();
            hash = EqualityHelper.AddToHashCode(hash, this.Equation);
            hash = EqualityHelper.AddToHashCode(hash, this.Unit);
            hash = EqualityHelper.AddToHashCode(hash, this.Factor);

            return hash;
        }
    }
}
