/*
 * Adds automatic check results to the base results: system version, MAC address, probe count and
 * two stirrer readings.
 */
namespace Embedded_FinalTest
{
    public class AutomaticTestResults : TestResults
    {
        public string OSVersion { get; set; }
        public string MACAdress { get; set; }
        public int ConnectedProbesNumber { get; set; }
        public int MagneticStirrerCEF { get; set; }
        public int PropellerStirrerCEF { get; set; }

        public AutomaticTestResults()
            : base()
        {
        }
    }
}
