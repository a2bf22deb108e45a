namespace ElriLix.Geneva.Common.Data
{
    #region using derictivs

    using System;
    using System.Text;
    using ElriLix.Geneva.WinCE.Tools;

    #endregion



    /// <summary>
    /// A standard solution used in the ST menu but also used in titration menu.
    /// </summary>
    public class StandardSolution : Solution
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the StandardSolution class.
        /// </summary>
        public StandardSolution()
            : this(string.Empty, new Amount(), new StandardConcentration())
        {
        }

        /// <summary>
        /// Initializes a new instance of the StandardSolution class.
        /// </summary>
        /// <param name="name">Name of the solution</param>
        /// <param name="amount">Volume measured</param>
        /// <param name="concentration">Concentration</param>
        public StandardSolution(string name, Amount amount, StandardConcentration concentration)
            : base(name, amount)
        {
            Concentration = concentration;
            DirectExchangedElectrons = new StandardStoichiometry
                                           {
                                               Standard = 1,
                                               Titrant = 1
                                           };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the standard concnetration field used to calculate the result and adjust the titrant
        /// for TMTitration.
        /// </summary>
        public StandardConcentration Concentration { get; set; }

        /// <summary>
        /// Gets or sets the Electron exchange related to the titrant for TMTitration.
        /// </summary>
        public StandardStoichiometry DirectExchangedElectrons { get; set; }

        /// <summary>
        /// Gets or sets the molar weight of the standard.
        /// </summary>
        public double MolarWeight { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a deep copy of the instance.
        /// </summary>
        /// <returns>Deep copy of the instance.</returns>
        public override object Clone()
        {
            var copy = (StandardSolution)base.Clone();
            copy.Concentration = Concentration == null ? null : (StandardConcentration)Concentration.Clone();
            copy.DirectExchangedElectrons = new StandardStoichiometry
                                                {
                                                    Standard = DirectExchangedElectrons.Standard,
                                                    Titrant = DirectExchangedElectrons.Titrant
                                                };
            return copy;
        }

        #region ICommon Members

        /// <summary>
        /// See <see cref="Object.Equals(object)"/>
        /// </summary>
        /// <param name="obj">See <see cref="Object.Equals(object)"/></param>
        /// <returns>See <see cref="Object.Equals(object)"/></returns>
        public override bool Equals(object obj)
        {
            var toTest = obj as StandardSolution;

            if (toTest == null)
            {
                return false;
            }

            var result = base.Equals(obj);

            result &= EqualityHelper.AreEquals(Concentration, toTest.Concentration);
            result &= EqualityHelper.AreEquals(MolarWeight, toTest.MolarWeight);
            result &= EqualityHelper.AreEquals(DirectExchangedElectrons, toTest.DirectExchangedElectrons);

            return result;
        }

        #endregion

        #region ICommon Members

        /// <summary>
        /// See <see cref="Object.GetHashCode()"/>
        /// </summary>
        /// <returns>See <see cref="Object.GetHashCode()"/></returns>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            hash = EqualityHelper.AddToHashCode(hash, Concentration);
            hash = EqualityHelper.AddToHashCode(hash, MolarWeight);
            hash = EqualityHelper.AddToHashCode(hash, DirectExchangedElectrons);
            return hash;
        }

        #endregion

        /// <summary>
        /// Overrides the Object.ToString method
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            var result = new StringBuilder(base.ToString());
            var hasConcentration = this.Concentration != null &&
                                   !Double.IsNaN(this.Concentration.Value) &&
                                   !MathHelper.AlmostZero(this.Concentration.Value);

            if (hasConcentration)
            {
                result.AppendFormat(", {0}", this.Concentration);
            }

            return result.ToString();
        }

        /// <summary>
        /// Format string for printer: Name, Concentration
        /// </summary>
        /// <returns>Name and concentration separated by a comma.</returns>
        public string DescriptionForPrint()
        {
            return string.Format("{0}, {1}", Name, Concentration);
        }
        #endregion
    }
}
