/*
 * Linear conductivity temperature compensation about a fixed reference temperature. Compensate
 * multiplies a reading by a correction factor and Decompensate divides by the same factor, so each
 * undoes the other. Both methods always report the temperature as in range.
 */
using System;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Measurement
{
	internal class ConductivityLinearTemperatureCompensation : IConductivityTemperatureCompensation
	{
		private readonly double TemperatureCoefficient;
		private readonly Celsius ReferenceTemperature;

		public ConductivityLinearTemperatureCompensation(double temperatureCoefficient, Celsius referenceTemperature)
		{
			TemperatureCoefficient = temperatureCoefficient;
			// The reference temperature is required, because every correction-factor computation
			// subtracts it.
			if (referenceTemperature == null)
			{
				throw new ArgumentNullException("referenceTemperature", "Reference temperature is null");
			}
			ReferenceTemperature = referenceTemperature;
		}

		#region IConductivityTemperatureCompensation Members

		public ConductivityTemperatureCompensationResult Compensate(double measurement, Celsius measuredTemperature)
		{
			if (measuredTemperature == null)
			{
				throw new ArgumentNullException("measuredTemperature", "Measured temperature is null");
			}


			double tempCorrectionFactor = ComputeTemperatureCorrectionFactor(measuredTemperature);
			double compensatedMeasurement = measurement * tempCorrectionFactor;
			return new ConductivityTemperatureCompensationResult(compensatedMeasurement, true);
		}

		public ConductivityTemperatureCompensationResult Decompensate(double measurement, Celsius measuredTemperature)
		{
			if (measuredTemperature == null)
			{
				throw new ArgumentNullException("measuredTemperature", "Measured temperature is null");
			}

			double tempCorrectionFactor = ComputeTemperatureCorrectionFactor(measuredTemperature);
			double compensatedMeasurement = measurement / tempCorrectionFactor;
			return new ConductivityTemperatureCompensationResult(compensatedMeasurement, true);
		}

		#endregion

		private double ComputeTemperatureCorrectionFactor(Celsius measuredTemperature)
		{
			// Factor = 100 / (100 + coefficient × (T − Tref)), so the coefficient acts as percent
			// per degree. With coefficient 2, T 30 °C and Tref 25 °C: 100 / 110 ≈ 0.909, so a
			// reading of 1000 compensates to about 909.1. When T equals Tref the factor is exactly
			// 1.
			double calculatedTemperatureCorrectionFactor = 100.0 / (100.0 + TemperatureCoefficient * (measuredTemperature.ConvertTo(TemperatureUnit.Celsius) - ReferenceTemperature.ConvertTo(TemperatureUnit.Celsius)));
			return calculatedTemperatureCorrectionFactor;
		}
	}
}
