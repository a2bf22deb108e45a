/*
 * Converts ORP readings using a calibration offset, and holds a conductivity compensation value
 * together with its temperature-range flag.
 */
namespace ElriLix.Geneva.Measurement
{
	internal class ORPMagnitudeConverter
	{
		/// <summary>
		/// Subtracts the offset; for example, 250 with an offset of 10 gives 240. Returns NaN when
		/// no calibration is set.
		/// </summary>
		internal double CalculateCompensatedMeasurement(double potential)
		{
			if (CalibrationValue == null)
			{
				return double.NaN;
			}
			return potential - CalibrationValue.Offset;
		}

		/// <summary>
		/// This is the inverse of the compensation: 240 + 10 gives back 250.
		/// </summary>
		internal double CalculateDecompensatedMeasurement(double orp)
		{
			if (CalibrationValue == null)
			{
				return double.NaN;
			}
			return orp + CalibrationValue.Offset;
		}
		
		internal OrpIntellicalCalibrationResult CalibrationValue { get; set; }
	}
	
	/// <summary>
	/// Immutable after construction; ToString formats with the invariant culture.
	/// </summary>
	internal class ConductivityTemperatureCompensationResult
	{
		public ConductivityTemperatureCompensationResult(double value, bool isTemperatureInRange)
		{
			Value = value;
			IsTemperatureInRange = isTemperatureInRange;
		}

		public bool IsTemperatureInRange { get; private set; }

		public double Value { get; private set; }

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Value={0}, temp. in range={1}", Value, IsTemperatureInRange);
		}

	}
}
