using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// A result computed from one equivalence point of a titration.
    /// </summary>
    public class TitrationResultParameters : ResultParameter
    {
        /// <summary>
        /// Gets or sets the unit of the result.
        /// </summary>
        public ResultConcentrationUnit Unit { get; set; }

        /// <summary>
        /// Gets or sets the index of the equivalence point the result is computed from.
        /// </summary>
        public int EQPIndex { get; set; }

        /// <summary>
        /// Gets or sets the electrons exchanged by the sample and the titrant.
        /// </summary>
        public SampleStoichiometry DirectExchangedElectrons { get; set; } = new SampleStoichiometry();

        /// <summary>
        /// Gets or sets the molar weight of the sample, in g/mol.
        /// </summary>
        public double MolarWeight { get; set; }

        /// <inheritdoc />
        public override string ToString()
        {
            return string.Format("{0}: Unit={1}, Acceptance={2}", Name, Unit, SampleAcceptanceLimit);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            var theOther = obj as TitrationResultParameters;
            if (theOther == null)
            {
                return false;
            }

            bool isSameObject = base.Equals(obj);
            isSameObject &= EqualityHelper.AreEquals(Unit, theOther.Unit);
            isSameObject &= EqualityHelper.AreEquals(EQPIndex, theOther.EQPIndex);
            isSameObject &= EqualityHelper.AreEquals(DirectExchangedElectrons, theOther.DirectExchangedElectrons);
            isSameObject &= EqualityHelper.AreEquals(MolarWeight, theOther.MolarWeight);
            return isSameObject;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return base.GetHashCode().AddToHashCode(Unit).AddToHashCode(EQPIndex).AddToHashCode(DirectExchangedElectrons).AddToHashCode(MolarWeight);
        }
    }
}
