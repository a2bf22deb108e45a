/*
 * Passes ISE potentials and samples through unchanged once a calibration result is set; when none
 * is set, both conversions return NaN.
 */
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Measurement
{
	class ISEMagnitudeConverter
	{

		internal double CalculateCompensatedMeasurement(double potential, Celsius temperature)
		{
			if (CalibrationValue == null)
			{
				return double.NaN;
			}

			return potential;
		}

		internal double CalculateDecompensatedMeasurement(double ISESample, Celsius temperature)
		{
			if (CalibrationValue == null)
			{
				return double.NaN;
			}

			return ISESample;
		}

		internal ISEIntellicalCalibrationResult CalibrationValue { get; set; }
	}
}
