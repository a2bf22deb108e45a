/*
 * Converts between electrode potential and pH using the stored calibration (pHIso, Offset, Slope).
 * The slope is scaled by the ratio of the measurement temperature to 298.15 K. The two methods are
 * exact inverses of each other.
 */
namespace ElriLix.Geneva.Measurement
{
    using ElriLix.Geneva.Common.Data;

    internal class pHMagnitudeConverter
    {
        private const double _t25 = 298.15; // 25°C in Kelvin

        internal double CalculateCompensatedMeasurement(double potential, Celsius temperature)
        {
            // A missing calibration yields NaN instead of an exception.
            if (this.CalibrationValue == null)
            {
                return double.NaN;
            }

            double temperatureInKelvin = temperature.ConvertTo(TemperatureUnit.Kelvin);

            // Checked explicitly because dividing doubles by zero would otherwise give infinity or
            // NaN without any error.
            if ((this.CalibrationValue.Slope == 0) || (temperatureInKelvin == 0))
            {
                throw new System.DivideByZeroException();
            }

            // Example at 25 °C: a potential of Offset + Slope gives pHIso + 1 × 1 = pHIso + 1.
            return this.CalibrationValue.pHIso + ((potential - this.CalibrationValue.Offset) / this.CalibrationValue.Slope) * (_t25 / temperatureInKelvin);
        }

        internal double CalculateDecompensatedMeasurement(double pHSample, Celsius temperature)
        {
            if (this.CalibrationValue == null)
            {
                return double.NaN;
            }

            double temperatureInKelvin = temperature.ConvertTo(TemperatureUnit.Kelvin);

            return this.CalibrationValue.Offset + ((pHSample - this.CalibrationValue.pHIso) * this.CalibrationValue.Slope) * (temperatureInKelvin / _t25);
        }

        internal pHIntellicalCalibrationResult CalibrationValue { get; set; }
    }
}
