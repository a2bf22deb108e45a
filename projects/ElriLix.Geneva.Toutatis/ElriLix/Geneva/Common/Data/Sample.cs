using ElriLix.Geneva.Common.Data.Properties;
using ElriLix.Geneva.WinCE.Tools;
using System;

namespace ElriLix.Geneva.Common.Data
{
    /// <summary>
    /// Sample information
    /// </summary>
    public class Sample : Solution
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Sample"/> class.
        /// </summary>
        public Sample()
            : this(string.Empty, new Amount())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Sample"/> class.
        /// </summary>
        /// <param name="name"> The name of the sample</param>
        public Sample(string name)
            : this(name, new Amount())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Sample"/> class.
        /// </summary>
        /// <param name="name"> The name of the sample</param>
        /// <param name="amount"> The amount of this sample</param>
        public Sample(string name, Amount amount)
        {
            Name = name;
            Amount = amount;
            AmountAcceptanceLimit = new Range();
            QCName = CommonDataResources.RunStart_QC;
            BlankDescription = string.Empty;
        }

        /// <summary>
        /// QualityControl name
        /// </summary>
        public string QCName { get; set; }

        #region Measure blank condition

        /// <summary>
        /// Gets or sets the blank sample description.
        /// </summary>
        /// <value>
        /// The blank sample description.
        /// </value>
        public string BlankDescription { get; set; }

        /// <summary>
        /// Toes the string as blank.
        /// </summary>
        /// <returns></returns>
        public string ToStringAsBlank()
        {
            return string.Format("{0}{1}{2}", Name, BlankDescription == string.Empty ? string.Empty : ", ", BlankDescription);
        }

        #endregion

        #region equality implementation

        /// <summary>
        /// Determine if another structure is equal to the current structure
        /// </summary>
        /// <param name="obj"> the object to compare</param>
        /// <returns><c>true</c> if the 2 structures are equal <c>false</c> otherwise</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is Sample))
            {
                return false;
            }

            var other = (Sample) obj;

            var result = base.Equals(obj);
            result &= EqualityHelper.AreEquals(QCName, other.QCName);

            return result;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();

            hash = EqualityHelper.AddToHashCode(hash, QCName);

            return hash;
        }

        #endregion
    }
}
