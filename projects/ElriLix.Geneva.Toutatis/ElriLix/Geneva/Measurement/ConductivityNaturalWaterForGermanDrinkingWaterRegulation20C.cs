/*
 * Runs the 25 °C natural-water compensation from the base class, then divides the result by the
 * fixed factor 1.116. Decompensation multiplies by 1.116 after the base step, so the two calls
 * stay inverse. The in-range flag passes through from the base result unchanged.
 */
using System;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Measurement
{
	internal class ConductivityNaturalWaterForGermanDrinkingWaterRegulation20C : ConductivityNaturalWaterTemperatureCompensation25C
	{
		public override ConductivityTemperatureCompensationResult Compensate(double measurement, Celsius measuredTemperature)
		{
			if (measuredTemperature == null)
			{
				throw new ArgumentNullException("measuredTemperature", "Measured temperature is null");
			}

			ConductivityTemperatureCompensationResult result = base.Compensate(measurement, measuredTemperature);
			return new ConductivityTemperatureCompensationResult(result.Value / 1.116, result.IsTemperatureInRange);
		}

		public override ConductivityTemperatureCompensationResult Decompensate(double measurement, Celsius measuredTemperature)
		{
			if (measuredTemperature == null)
			{
				throw new ArgumentNullException("measuredTemperature", "Measured temperature is null");
			}

			ConductivityTemperatureCompensationResult result = base.Decompensate(measurement, measuredTemperature);
			// Example: at 25 °C the base factor is about 1.0, so compensating 1000 gives about
			// 896, and decompensating 896 returns about 1000.
			return new ConductivityTemperatureCompensationResult(result.Value * 1.116, result.IsTemperatureInRange);
		}
	}
}
