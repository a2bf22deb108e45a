namespace ElriLix.Geneva.Common.Data
{
    #region using derictivs

    using ElriLix.Geneva.WinCE.Tools;

    #endregion





    /// <summary>
    /// Acceptance limit
    /// </summary>
    public class AcceptanceLimit : Range
    {
        #region Ctor/Dtor

        /// <summary>
        /// Constructor
        /// </summary>
        public AcceptanceLimit()
            : this(double.MinValue, double.MaxValue, true)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="minimum">Minimum of the limit.</param>
        /// <param name="maximum">Maximum of the limit.</param>
        /// <param name="active">Whether the limit is active.</param>
        public AcceptanceLimit(double minimum, double maximum, bool active)
        {
            this.Minimum = minimum;
            this.Maximum = maximum;
            this.Active = active;
        }

        #endregion Ctor/Dtor

        #region Props

        public bool Active { get; set; }

        #endregion

        #region Methods

        public override bool Include(double value)
        {
            return !this.Active || base.Include(value);
        }

        #region ICommon Membrs

        /// <summary>
        /// See <see cref="object.Equals(object)"/>
        /// </summary>
        /// <param name="obj">See <see cref="object.Equals(object)"/></param>
        /// <returns>See <see cref="object.Equals(object)"/></returns>
        public override bool Equals(object obj)
        {
            var toTest = obj as AcceptanceLimit;

            if (toTest == null)
            {
                return false;
            }

            bool result = base.Equals(toTest);

            result &= EqualityHelper.AreEquals(Active, toTest.Active);

            return result;
        }

        #endregion

        #region ICommon Membrs

        /// <summary>
        /// See <see cref="object.GetHashCode()"/>
        /// </summary>
        /// <returns>See <see cref="object.GetHashCode()"/></returns>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            hash = EqualityHelper.AddToHashCode(hash, Active);
            return hash;
        }

        #endregion

        /// <summary>
        /// Overrides the Object.ToString method
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return string.Format(
                "[{0:0.000}..{1:0.000}] Active:{2}",
                Minimum,
                Maximum,
                Active);
        }

        #endregion
    }

}
