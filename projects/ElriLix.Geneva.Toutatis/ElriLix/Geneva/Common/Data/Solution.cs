using System;
using System.Text;
using System.Xml.Serialization;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    [XmlInclude(typeof(StandardSolution))]
    [XmlInclude(typeof(Sample))]
    public abstract class Solution : ICloneable
    {
        #region Constructor

        public Solution()
            : this(string.Empty, new Amount())
        {
            #region Nothing to do.

            #endregion
        }

        public Solution(String name, Amount amount)
        {
            Name = name;

            Amount = amount;
            
            AmountAcceptanceLimit = new Range();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public String Name { get; set; }

        /// <summary>
        /// Gets or sets the default name.
        /// </summary>
        /// <value>The default name.</value>
        [XmlIgnore]
        public String DefaultName { get; set; }

        /// <summary>
        /// Gets or sets the Amount.
        /// </summary>
        /// <value>The Amount.</value>
        public Amount Amount { get; set; }
        
        /// <summary>
        /// Gets or sets the Amount acceptance limit.
        /// </summary>
        /// <value>The Amount acceptance limit.</value>
        public Range AmountAcceptanceLimit { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="Solution"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the current <see cref="Solution"/>.</returns>
        public override String ToString()
        {
            StringBuilder builder = new StringBuilder(Name);
            bool hasAmountAttribute = ((Amount != null) && (!double.IsNaN(Amount.Value)) && (!Amount.Value.AlmostZero()));
            if (hasAmountAttribute)
            {
                builder.AppendFormat(", {0}", Amount);
            }
            return builder.ToString();
        }

        #region IoC

        public virtual object Clone()
        {
            var clone = (Solution)MemberwiseClone();
            clone.Amount = Amount == null ? null : (Amount)Amount.Clone();
            clone.AmountAcceptanceLimit = AmountAcceptanceLimit == null ? null : new Range(AmountAcceptanceLimit.Minimum, AmountAcceptanceLimit.Maximum);
            return clone;
        }

        #endregion

        #region Helpers

        public override bool Equals(Object obj)
        {
            Solution other = obj as Solution;
            if (other == null)
                return false;

            var result = true;
            result &= EqualityHelper.AreEquals(Name, other.Name);
            result &= EqualityHelper.AreEquals(Amount, other.Amount);
            result &= EqualityHelper.AreEquals(AmountAcceptanceLimit, other.AmountAcceptanceLimit);
            return result;
        }

        public override int GetHashCode()
        {
            var code = 17;
            code = EqualityHelper.AddToHashCode(code, Name);
            code = EqualityHelper.AddToHashCode(code, Amount);
            code = EqualityHelper.AddToHashCode(code, AmountAcceptanceLimit);
            return code;
        }

        #endregion
        #endregion
    }
}
