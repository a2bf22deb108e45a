/*
 * Natural-water conductivity compensation that uses a fourth-order polynomial in the measured
 * temperature in °C as the correction factor. Compensate multiplies by that factor and
 * Decompensate divides by it. Both results carry a flag that is true only for temperatures from 0
 * to 35.9 °C inclusive. Outside that span the value is still computed but flagged. Both methods
 * are virtual, and the 20 °C variant builds on them.
 */
using System;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Measurement
{
	internal class ConductivityNaturalWaterTemperatureCompensation25C : IConductivityTemperatureCompensation
	{
		#region IConductivityTemperatureCompensation Members

		public virtual ConductivityTemperatureCompensationResult Compensate(double measurement, Celsius measuredTemperature)
		{
			if (measuredTemperature == null)
			{
				throw new ArgumentNullException("measuredTemperature", "Measured temperature is null");
			}

			double tempCorrectionFactor = ComputeTemperatureCorrectionFactor(measuredTemperature);
			double compensatedMeasurement = measurement * tempCorrectionFactor;
			return new ConductivityTemperatureCompensationResult(compensatedMeasurement, IsTemperatureInRange(measuredTemperature));
		}

		public virtual ConductivityTemperatureCompensationResult Decompensate(double measurement, Celsius measuredTemperature)
		{
			if (measuredTemperature == null)
			{
				throw new ArgumentNullException("measuredTemperature", "Measured temperature is null");
			}

			double tempCorrectionFactor = ComputeTemperatureCorrectionFactor(measuredTemperature);
			double compensatedMeasurement = measurement / tempCorrectionFactor;
			return new ConductivityTemperatureCompensationResult(compensatedMeasurement, IsTemperatureInRange(measuredTemperature));
		}

		private bool IsTemperatureInRange(Celsius measuredTemperature)
		{
			double temperature = measuredTemperature.ConvertTo(TemperatureUnit.Celsius);
			// Both bounds are inclusive, so 0 and 35.9 count as in range, while 35.95 does not.
			if (temperature < 0 || temperature > 35.9)
			{
				return false;
			}
			return true;
		}

		#endregion

		private static double ComputeTemperatureCorrectionFactor(Celsius measuredTemperature)
		{
			double temperature = measuredTemperature.ConvertTo(TemperatureUnit.Celsius);

			// Tracing the polynomial: at 0 °C the factor is 1.917442, so 500 compensates to about
			// 958.7. At 25 °C the terms sum to about 0.99995, leaving the reading nearly
			// unchanged.
			double calculatedTemperatureCorrectionFactor = 1.917442 + temperature * -6.165928e-2
																+ Math.Pow(temperature, 2.0) * 1.493149e-3
																+ Math.Pow(temperature, 3.0) * -2.453671e-5
																+ Math.Pow(temperature, 4.0) * 1.898527e-7;
			return calculatedTemperatureCorrectionFactor;
		}
	}
}
