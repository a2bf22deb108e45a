/*
 * Turns a raw conductivity reading into a temperature-compensated value and back.
 * CalculateCompensatedMeasurement scales by CalibrationValue.CellConstant and then applies the
 * optional compensation object. CalculateDecompensatedMeasurement runs the same steps in reverse
 * order. Both methods and the TemperatureCompensation setter share one lock, so the compensation
 * object can be swapped at any time.
 */
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Measurement
{
    internal class ConductivityMagnitudeConverter
    {
        public ConductivityTemperatureCompensationType CompensationType { get; set; }
        public Celsius ReferenceTemperature { get; set; }
        public double TemperatureCoefficient { get; set; }

        /// <summary>
        /// Guards only _temperatureCompensation, so a compensation call never overlaps with a
        /// replacement of that object.
        /// </summary>
        private object _lockTemperatureCompensation = new object();
        private IConductivityTemperatureCompensation _temperatureCompensation;

        /// <summary>
        /// Returns NaN until a calibration is set. With measurement 2.0 and CellConstant 0.5, 1.0
        /// is returned when no compensation is set.
        /// </summary>
        public double CalculateCompensatedMeasurement(double measurement, Celsius temperature)
        {
            if (CalibrationValue == null)
            {
                return double.NaN;
            }

            double inverseCellConstant = measurement * CalibrationValue.CellConstant;
            lock (_lockTemperatureCompensation)
            {
                if (_temperatureCompensation != null)
                {
                    return _temperatureCompensation.Compensate(inverseCellConstant, temperature).Value;
                }
            }

            return inverseCellConstant;
        }

        /// <summary>
        /// Decompensates first, then divides by CellConstant. A CellConstant of zero makes the
        /// division yield infinity or NaN.
        /// </summary>
        public double CalculateDecompensatedMeasurement(double measurement, Celsius temperature)
        {
            if (CalibrationValue == null)
            {
                return double.NaN;
            }

            double returnValue = measurement;
            lock (_lockTemperatureCompensation)
            {
                if (_temperatureCompensation != null)
                {
                    returnValue = _temperatureCompensation.Decompensate(returnValue, temperature).Value;
                }
            }

            return returnValue / CalibrationValue.CellConstant;
        }

        public ConductivityIntellicalCalibrationResult CalibrationValue { get; set; }

        /// <summary>
        /// Write-only, and null is allowed: it turns compensation off in both methods.
        /// </summary>
        public IConductivityTemperatureCompensation TemperatureCompensation
        {
            set
            {
                lock (_lockTemperatureCompensation)
                {
                    _temperatureCompensation = value;
                }
            }
        }
    }
}
