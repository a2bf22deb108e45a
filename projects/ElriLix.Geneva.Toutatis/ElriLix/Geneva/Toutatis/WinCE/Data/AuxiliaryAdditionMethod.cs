using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Represents an auxiliary addition method.
    /// </summary>
    public class AuxiliaryAdditionMethod : ActionMethod
    {
        /// <summary>
        /// Dosing pump identifier.
        /// </summary> 
        public PumpId PumpId { get; set; }

        /// <summary>
        /// Dosing time.
        /// </summary> 
        public Duration Time { get; set; }
               
        /// <summary>
        /// The name of the auxiliary
        /// </summary>
        public string AuxiliaryName { get; set; }
        
		/// <summary>
        /// Equalses the specified obj.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>
        /// True in case of equality.
        /// </returns>
        public override bool Equals(object obj)
        {
            var theOther = obj as AuxiliaryAdditionMethod;
            if (theOther == null)
            {
                return false;
            }
            bool isSameObject = base.Equals(obj);
            isSameObject &= EqualityHelper.AreEquals(this.PumpId, theOther.PumpId);
            isSameObject &= EqualityHelper.AreEquals(this.Time, theOther.Time);
            isSameObject &= EqualityHelper.AreEquals(this.AuxiliaryName, theOther.AuxiliaryName);
            return isSameObject;
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>The hashcode.</returns>
        public override int GetHashCode()
        {
            int hashCode = base.GetHashCode();
            hashCode = EqualityHelper.AddToHashCode(hashCode, this.PumpId);
            hashCode = EqualityHelper.AddToHashCode(hashCode, this.Time);
            hashCode = EqualityHelper.AddToHashCode(hashCode, this.AuxiliaryName);
            return hashCode;
        }
    }
}
