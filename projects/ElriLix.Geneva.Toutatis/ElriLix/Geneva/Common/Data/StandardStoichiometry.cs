namespace ElriLix.Geneva.Common.Data
{
    #region using derictivs

    using ElriLix.Geneva.WinCE.Tools;

    #endregion



    /// <summary>
    /// Stoichiometry between the standard and the titrant.
    /// </summary>
    public sealed class StandardStoichiometry
    {
        #region Properties

        /// <summary>
        /// Gets or sets the standard part.
        /// </summary>
        public int Standard { get; set; }

        /// <summary>
        /// Gets or sets the titrant part.
        /// </summary>
        public int Titrant { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// See <see cref="object.Equals(object)"/>
        /// </summary>
        /// <param name="obj">See <see cref="object.Equals(object)"/></param>
        /// <returns>See <see cref="object.Equals(object)"/></returns>
        public override bool Equals(object obj)
        {
            var toTest = obj as StandardStoichiometry;

            if (toTest == null)
            {
                return false;
            }

            bool result = true;

            result &= EqualityHelper.AreEquals(Standard, toTest.Standard);
            result &= EqualityHelper.AreEquals(Titrant, toTest.Titrant);

            return result;
        }

        /// <summary>
        /// See <see cref="object.GetHashCode()"/>
        /// </summary>
        /// <returns>See <see cref="object.GetHashCode()"/></returns>
        public override int GetHashCode()
        {
            int hash = 17;
            hash = EqualityHelper.AddToHashCode(hash, Standard);
            hash = EqualityHelper.AddToHashCode(hash, Titrant);
            return hash;
        }

        #endregion
    }
}
