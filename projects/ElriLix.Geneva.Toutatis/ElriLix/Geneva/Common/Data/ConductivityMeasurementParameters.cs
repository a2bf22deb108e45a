namespace ElriLix.Geneva.Common.Data
{
    #region using derictivs

    using ElriLix.Geneva.WinCE.Tools;

    #endregion

    /// <summary>
    /// Measurement parameters
    /// </summary>
    public class ConductivityMeasurementParameters : ElectrodeMeasurementParameters
    {
        
        #region Props
        #region Temperature Compensation

        /// <summary>
        /// Gets or sets the temperature compensation type.
        /// </summary>
        /// <value>The type of the temperature compensation.</value>
        public ConductivityTemperatureCompensationType TemperatureCompensationType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the coefficient for linear temperature compensation.
        /// Value is used only if TemperatureCompensationType is
        /// ConductivityTemperatureCompensationType.LinearLimit
        /// </summary>
        /// <value>The linear temperature compensation.</value>
        public double CoefficientForLinearTemperatureCompensation
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the reference temperature for linear temperature compensation.
        /// Value is used only if TemperatureCompensationType is
        /// ConductivityTemperatureCompensationType.LinearLimit
        /// </summary>
        /// <value>The linear temperature compensation.</value>
        public double ReferenceTemperatureForLinearTemperatureCompensation
        {
            get;
            set;
        }

        #endregion
        #endregion


        #region Object Membrs

        /// <summary>
        /// Checks if the object is equal to this.
        /// </summary>
        /// <param name="obj">Object to check against.</param>
        /// <returns>True if equal otherwise false.</returns>
        public override bool Equals(object obj)
        {
            ConductivityMeasurementParameters other = obj as ConductivityMeasurementParameters;

            if (other == null)
            {
                return false;
            }

            bool result = true;

            result &= EqualityHelper.AreEquals(
                TemperatureCompensationType, other.TemperatureCompensationType);
            result &= EqualityHelper.AreEquals(
                CoefficientForLinearTemperatureCompensation, other.CoefficientForLinearTemperatureCompensation);
            result &= EqualityHelper.AreEquals(
                ReferenceTemperatureForLinearTemperatureCompensation, other.ReferenceTemperatureForLinearTemperatureCompensation);

            return result;
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            int hash = 17;
            hash = EqualityHelper.AddToHashCode(hash, TemperatureCompensationType);
            hash = EqualityHelper.AddToHashCode(hash, CoefficientForLinearTemperatureCompensation);
            hash = EqualityHelper.AddToHashCode(hash, ReferenceTemperatureForLinearTemperatureCompensation);
            return hash;
        }
        #endregion
    }
}
