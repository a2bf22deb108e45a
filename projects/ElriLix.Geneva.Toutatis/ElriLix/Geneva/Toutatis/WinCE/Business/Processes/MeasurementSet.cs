/*
 * Holds one instrument reading: a main magnitude, an optional secondary magnitude, temperature,
 * timing and stability state. It also picks which magnitude matches a requested titration
 * measurement type. When neither matches, it returns a NaN-valued placeholder of that kind, so
 * callers get a non-null result without checking.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    public class MeasurementSet
    {
		/// <summary>
		/// Shared static instances with NaN values, returned when neither stored magnitude has the
		/// requested type.
		/// </summary>
		private static readonly pH DefaultPh = new pH(double.NaN);
		private static readonly Voltage DefaultPotential = new Voltage(double.NaN, VoltageUnit.mV);
		private static readonly Current DefaultCurrent = new Current(double.NaN);
		private static readonly Conductivity DefaultConductivity = new Conductivity(double.NaN, ConductivityUnit.uSPerCm, Resolution.TwoDecimals);

        public MeasurementMagnitude MainMagnitude { get; set; }
        public MeasurementMagnitude SecondaryMagnitude { get; set; }
        public Celsius Temperature { get; set; }

        public int TickCount { get; set; }

        public Duration ElapsedTime { get; set; }

        public Duration TitrationStartElapsedTimeOffset { get; set; }

        public int StabilityPercent { get; set; }

        public MeasureStatus StabilityStatus { get; set; }

        public bool MeasureOutOfRange { get; set; }

        public bool TemperatureOutOfRange { get; set; }

        internal int Period { get; set; }

        public bool HasSecondaryMeasure()
        {
            // A secondary magnitude of the same runtime type as the main one counts as absent. A
            // null MainMagnitude with a non-null secondary throws here.
            return SecondaryMagnitude != null && (MainMagnitude.GetType() != SecondaryMagnitude.GetType());
        }

        public string GetSecondaryMeasure()
        {
            if (!HasSecondaryMeasure())
            {
				// Returns empty rather than null when there is no distinct secondary reading.
				return string.Empty;
            }
            return SecondaryMagnitude.ToString();
        }

        public MeasurementMagnitude GetMeasure(TitrationMeasurementType titrationMeasurement)
        {
            switch (titrationMeasurement)
            {
                case TitrationMeasurementType.pH:
                    // The main magnitude is checked before the secondary, so if both are pH the
                    // main one is returned.
                    if (MainMagnitude is pH) return MainMagnitude;
                    if (SecondaryMagnitude is pH) return SecondaryMagnitude;
                    return DefaultPh;

                case TitrationMeasurementType.mV:
                    if (MainMagnitude is Voltage) return MainMagnitude;
                    if (SecondaryMagnitude is Voltage) return SecondaryMagnitude;
                    return DefaultPotential;

                case TitrationMeasurementType.uA:
                    if (MainMagnitude is Current) return MainMagnitude;
                    if (SecondaryMagnitude is Current) return SecondaryMagnitude;
                    return DefaultCurrent;

				case TitrationMeasurementType.uSperCm:
					if (MainMagnitude is Conductivity) return MainMagnitude;
					if (SecondaryMagnitude is Conductivity) return SecondaryMagnitude;
					return DefaultConductivity;
            }

            // Reached only for an enum value not handled above; builds a new NaN voltage with the
            // constructor's default unit.
            return new Voltage(double.NaN);
        }
    }
}
