/*
 * Records one standard: its concentration together with the voltage and temperature measured for
 * it. The concentration is formatted with three decimals in the current culture.
 */
using System.Globalization;

namespace ElriLix.Geneva.Common.Data
{
    public class ISEConcentrationStandard
    {
        public double Concentration { get; set; }
        public Voltage Measure { get; set; }
        public Celsius Temperature { get; set; }
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "Standard: {0:0.000} @ {1} {2}", Concentration, Temperature, Measure);
        }
    }
}
