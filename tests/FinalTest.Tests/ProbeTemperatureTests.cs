using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.WinCE.Tools;
using Embedded_FinalTest;
using Xunit;

namespace FinalTest.Tests
{
    public class ProbeTemperatureTests
    {
        /// <summary>
        /// The burette test keeps the readings of the probes that the final test finds off the device (the simulated
        /// probes on COM3 and COM4, playing the files beside the library): their temperature is the one its volumes
        /// are computed at.
        /// </summary>
        [Fact]
        public void BuretteTestKeepsTheTemperatureTheProbesMeasure()
        {
            var connector = new CommonServicesProvider(new BasicLogger()).GetSmartProbeConnector();
            var connected = new CountdownEvent(2);
            connector.ElectrodeConnected += (s, e) => connected.Signal();
            connector.StartElectrodeDetection(new List<string> { "COM3", "COM4" });
            try
            {
                Assert.True(connected.Wait(20000), "probes not detected");
                var form = (BuretteForm)FormatterServices.GetUninitializedObject(typeof(BuretteForm));
                GC.SuppressFinalize(form);
                var kept = new List<ElectrodeInfo>();
                typeof(BuretteForm).GetField("_electrodeInfo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, kept);

                // As the test's Yes subscribes the form to the first probe.
                IMeasureProvider probe = connector.ElementAt(0);
                var handler = (EventHandler<MeasureReceivedEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<MeasureReceivedEventArgs>), form, "FirstMeasureReceivedHandler");
                probe.MeasureReceived += handler;
                probe.UseNextSimulationData();
                var watch = System.Diagnostics.Stopwatch.StartNew();
                while (watch.ElapsedMilliseconds < 10000 && kept.Count == 0)
                {
                    Thread.Sleep(100);
                }

                probe.MeasureReceived -= handler;
                Assert.NotEmpty(kept);
                Assert.InRange(kept.First().Temperature, 22.35, 22.75);
            }
            finally
            {
                connector.StopElectrodeDetection();
            }
        }
    }
}
