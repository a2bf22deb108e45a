using System;
using System.Xml.Serialization;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    [XmlInclude(typeof(pHCalibrationParameters))]
    [XmlInclude(typeof(ConductivityCalibrationParameters))]
    public class ElectrodeCalibrationParameters
    {
        #region Constructors

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets intervals between calibrations in days.
        /// </summary>
        /// <value>The reminder.</value>
        public int Reminder { get; set; }

        /// <summary>
        /// Gets or sets value used to stop the measure when the measured variation gets beneath this value.
        /// </summary>
        /// <value>The stability criteria variation.</value>
        public double StabilityCriteriaVariation { get; set; }

        /// <summary>
        /// Gets or sets the maximum time for the drift stabilization (in seconds).
        /// </summary>
        /// <value>The max stability time.</value>
        public int StabilityCriteriaMaxTime { get; set; }

        /// <summary>
        /// Maximum gets or sets the temperature variation in degree Celsius
        /// </summary>
        /// <value>The maximum temperature variation.</value>
        public double MaximumTemperatureVariationInDegreeC { get; set; }

        /// <summary>
        /// Gets or sets the stirrer speed.
        /// </summary>
        /// <value>The stirrer speed.</value>
        public int StirrerSpeed { get; set; }

        #endregion

        #region Methods
        public double GetMaximumTemperatureVariation(TemperatureUnit temperaturetureUnit)
        {
            switch (temperaturetureUnit)
            {
                case TemperatureUnit.Fahrenheit:
                    return Celsius.ConvertDeltaCelsiusToDeltaFahrenheit(MaximumTemperatureVariationInDegreeC);
                case TemperatureUnit.Kelvin:
                    return Celsius.ConvertDeltaCelsiusToDeltaKelvin(MaximumTemperatureVariationInDegreeC);
                default:
                    return MaximumTemperatureVariationInDegreeC;
            }
        }

        public void SetMaximumTemperatureVariation(double deltaTemperature, TemperatureUnit temperaturetureUnit)
        {
            switch (temperaturetureUnit)
            {
                case TemperatureUnit.Fahrenheit:
                    MaximumTemperatureVariationInDegreeC = Celsius.ConvertDeltaFahrenheitToDeltaCelsius(deltaTemperature);
                    break;
                case TemperatureUnit.Kelvin:
                    MaximumTemperatureVariationInDegreeC = Celsius.ConvertDeltaKelvinToDeltaCelsius(deltaTemperature);
                    break;
                default:
                    MaximumTemperatureVariationInDegreeC = deltaTemperature;
                    break;
            }
        }

        #region Helpers

        public override bool Equals(Object obj)
        {
            ElectrodeCalibrationParameters other = obj as ElectrodeCalibrationParameters;
            if (other == null)
                return false;

            var result = true;
            result &= EqualityHelper.AreEquals(Reminder, other.Reminder);
            result &= EqualityHelper.AreEquals(StabilityCriteriaVariation, other.StabilityCriteriaVariation);
            result &= EqualityHelper.AreEquals(StabilityCriteriaMaxTime, other.StabilityCriteriaMaxTime);
            result &= EqualityHelper.AreEquals(MaximumTemperatureVariationInDegreeC, other.MaximumTemperatureVariationInDegreeC);
            result &= EqualityHelper.AreEquals(StirrerSpeed, other.StirrerSpeed);
            return result;
        }

        public override int GetHashCode()
        {
            var code = 0;
            code = EqualityHelper.AddToHashCode(code, Reminder);
            code = EqualityHelper.AddToHashCode(code, StabilityCriteriaVariation);
            code = EqualityHelper.AddToHashCode(code, StabilityCriteriaMaxTime);
            code = EqualityHelper.AddToHashCode(code, MaximumTemperatureVariationInDegreeC);
            code = EqualityHelper.AddToHashCode(code, StirrerSpeed);
            return code;
        }

        #endregion

        #endregion
    }
}
