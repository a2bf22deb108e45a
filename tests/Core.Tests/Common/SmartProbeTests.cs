using System;
using System.IO;
using System.Linq;
using System.Threading;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.WinCE.Tools;
using Xunit;

namespace Core.Tests.Common
{
    /// <summary>
    /// Probe detection as the program starts it (CommonServicesProvider on a COM port), off the device: the Modbus
    /// transactions go to the code's own simulated master, which serves the registers and files of a pH probe and the
    /// measurements of a simulation file.
    /// </summary>
    public class SmartProbeTests
    {
        [Fact]
        public void SimulatedProbesAreDetectedAndTheirReadingsTurnedIntopHAndConductivityByTheirCalibration()
        {
            var folder = Path.Combine(PathHelper.GetApplicationPath(), "Simulated data");
            Directory.CreateDirectory(folder);
            // pH probe; each line: potential in mV; temperature in °C.
            File.WriteAllText(Path.Combine(folder, "CH1_ph.csv"), "pH;SIMPH;-59.16;0;7\n-59.16;25\n-59.16;25\n");
            // Conductivity probe on the second port; each line: conductance in S; temperature in °C.
            File.WriteAllText(Path.Combine(folder, "CH2_conductivity.csv"), "Conductivity;SIMCOND;0.4\n0.001413;25\n");

            var connector = new CommonServicesProvider(new NullLogger()).GetSmartProbeConnector();
            var connected = new CountdownEvent(2);
            connector.ElectrodeConnected += (s, e) => connected.Signal();
            connector.StartElectrodeDetection(new[] { "COM3", "COM4" });
            try
            {
                Assert.True(connected.Wait(20000), "probes not detected");
                var probe = connector.Single(p => p.ParameterId == ParameterId.pH);
                Assert.Equal(ParameterId.pH, probe.ParameterId);

                // Calibration read from the probe: slope -59.16 mV/pH, offset 0 mV, pH iso 7.
                Assert.Equal(8.0, probe.CalculateCompensatedMeasurement(-59.16, new Celsius(25)), 3);
                Assert.Equal(7.0 + 59.16 / 59.16 * 298.15 / 323.15, probe.CalculateCompensatedMeasurement(-59.16, new Celsius(50)), 3);
                Assert.Equal(-118.32, probe.CalculateDecompensatedMeasurement(9, new Celsius(25)), 2);

                MeasureReceivedEventArgs measure = null;
                var received = new ManualResetEvent(false);
                probe.MeasureReceived += (s, e) =>
                {
                    if (!double.IsNaN(((Magnitude)e.MainMagnitude).Value) && ((Magnitude)e.SecondaryMagnitude).Value != 0)
                    {
                        measure = e;
                        received.Set();
                    }
                };
                probe.UseNextSimulationData();
                Assert.True(received.WaitOne(20000), "no measurement received");
                Assert.Equal(8.0, ((Magnitude)measure.MainMagnitude).Value, 2);
                Assert.Equal(25.0, measure.Temperature.Value, 2);

                // Conductance times the probe's cell constant (0.40 /cm): 1413 µS -> 565.2 µS/cm.
                var conductivityProbe = connector.Single(p => p.ParameterId == ParameterId.Conductivity);
                var conductivity = new ManualResetEvent(false);
                conductivityProbe.MeasureReceived += (s, e) =>
                {
                    var value = e.MainMagnitude as Conductivity;
                    if (value != null && value.Value > 0)
                    {
                        measure = e;
                        conductivity.Set();
                    }
                };
                conductivityProbe.UseNextSimulationData();
                Assert.True(conductivity.WaitOne(20000), "no conductivity received");
                Assert.Equal(565.2, ((Conductivity)measure.MainMagnitude).ConvertTo(ConductivityUnit.uSPerCm), 1);
            }
            finally
            {
                connector.StopElectrodeDetection();
            }
        }
    }
}
