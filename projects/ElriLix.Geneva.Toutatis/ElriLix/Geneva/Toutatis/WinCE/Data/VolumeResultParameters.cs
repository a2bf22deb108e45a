using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Represents result volume parameters.
    /// </summary>
    public class VolumeResultParameters : ResultParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VolumeResultParameters"/> class.
        /// </summary>
        public VolumeResultParameters()
        {
        }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public VolumeUnit Unit { get; set; }

        /// <summary>
        /// Gets or sets the EQP index.
        /// </summary>
        /// <value>The EQP index.</value>
        public int EQPIndex { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            return string.Format("{0}: Unit={1}, Acceptance={2}", Name, Unit, SampleAcceptanceLimit);
        }

        /// <summary>
        /// Equalses the specified obj.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>
        /// True in case of equality.
        /// </returns>
        public override bool Equals(object obj)
        {
            var theOther = obj as VolumeResultParameters;
            if (theOther == null)
            {
                return false;
            }
            bool isSameObject = base.Equals(obj);
            isSameObject &= EqualityHelper.AreEquals(this.Unit, theOther.Unit);
            isSameObject &= EqualityHelper.AreEquals(this.EQPIndex, theOther.EQPIndex);
            return isSameObject;
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>The hashcode.</returns>
        public override int GetHashCode()
        {
            int hashCode = base.GetHashCode();
            hashCode = EqualityHelper.AddToHashCode(hashCode, this.Unit);
            hashCode = EqualityHelper.AddToHashCode(hashCode, this.EQPIndex); 
            return hashCode;
        }
    }
}
