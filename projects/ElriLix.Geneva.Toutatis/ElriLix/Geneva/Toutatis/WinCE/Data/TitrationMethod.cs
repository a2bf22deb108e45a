using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{ 
    /// <summary>
    /// Represents a titration method.
    /// </summary>
    public abstract class TitrationMethod : AnalysisMethod
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TitrationMethod"/> class.
        /// </summary> 
        protected TitrationMethod()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TitrationMethod" /> class.
        /// </summary>
        protected TitrationMethod(AdditionParameters addition) : base(addition)
        {
            this.Addition = addition;
        }

        /// <summary>
        /// Calculation parameters.
        /// </summary> 
        public TitrationCalculationParameters Calculation { get; set; }

        /// <summary>
        /// Equalses the specified obj.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>True in case of equality.</returns>
        public override bool Equals(object obj)
        {
            var theOther = obj as TitrationMethod;
            if (theOther == null)
            {
                return false;
            }
            bool isSameObject = base.Equals(obj);
            isSameObject &= EqualityHelper.AreEquals(this.Calculation, theOther.Calculation);
            return isSameObject;
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>The hashcode.</returns>
        public override int GetHashCode()
        {
            int hashCode = base.GetHashCode();
            hashCode = EqualityHelper.AddToHashCode(hashCode, this.Calculation);
            return hashCode;
        }
    }
}
