using System.Linq;
using System.Threading;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.WinCE.Tools;
using Xunit;

namespace Core.Tests.Common
{
    /// <summary>
    /// Probe detection as the program starts it (CommonServicesProvider on COM3 and COM4), off the device: the Modbus
    /// transactions go to the code's own simulated master, which serves the registers and files of a pH probe and of a
    /// conductivity probe and the measurements of the simulation files shipped beside the library.
    /// </summary>
    public class SmartProbeTests
    {
        [Fact]
        public void SimulatedProbesAreDetectedAndTheirReadingsTurnedIntopHAndConductivityByTheirCalibration()
        {
            var connector = new CommonServicesProvider(new NullLogger()).GetSmartProbeConnector();
            var connected = new CountdownEvent(2);
            connector.ElectrodeConnected += (s, e) => connected.Signal();
            connector.StartElectrodeDetection(new[] { "COM3", "COM4" });
            try
            {
                Assert.True(connected.Wait(20000), "probes not detected");
                var probe = connector.Single(p => p.ParameterId == ParameterId.pH);

                // Calibration read from the probe: slope -59.16 mV/pH, offset 0 mV, pH iso 7.
                Assert.Equal(8.0, probe.CalculateCompensatedMeasurement(-59.16, new Celsius(25)), 3);
                Assert.Equal(7.0 + 298.15 / 323.15, probe.CalculateCompensatedMeasurement(-59.16, new Celsius(50)), 3);
                Assert.Equal(-118.32, probe.CalculateDecompensatedMeasurement(9, new Celsius(25)), 2);

                MeasureReceivedEventArgs measure = null;
                var received = new ManualResetEvent(false);
                probe.MeasureReceived += (s, e) =>
                {
                    if (((Magnitude)e.SecondaryMagnitude).Value != 0 && measure == null)
                    {
                        measure = e;
                        received.Set();
                    }
                };
                probe.UseNextSimulationData();
                Assert.True(received.WaitOne(20000), "no measurement received");
                // The files' probes measure 22.4 °C at first; the slope follows the temperature in kelvin.
                Assert.Equal(22.4, measure.Temperature.Value, 2);
                Assert.Equal(7 + ((Magnitude)measure.SecondaryMagnitude).Value / (-59.16 * 295.55 / 298.15), ((Magnitude)measure.MainMagnitude).Value, 2);

                // Conductance times the probe's cell constant (0.40 /cm): 1413 µS -> 565.2 µS/cm.
                var conductivityProbe = connector.Single(p => p.ParameterId == ParameterId.Conductivity);
                var conductivity = new ManualResetEvent(false);
                Conductivity value = null;
                conductivityProbe.MeasureReceived += (s, e) =>
                {
                    var c = e.MainMagnitude as Conductivity;
                    if (c != null && c.Value > 0 && value == null)
                    {
                        value = c;
                        conductivity.Set();
                    }
                };
                conductivityProbe.UseNextSimulationData();
                Assert.True(conductivity.WaitOne(20000), "no conductivity received");
                Assert.Equal(565.2, value.ConvertTo(ConductivityUnit.uSPerCm), 1);
            }
            finally
            {
                connector.StopElectrodeDetection();
            }
        }
    }
}
