using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using Ninject;
using Xunit;

namespace Presenters.Tests
{
    /// <summary>
    /// The jobs of the maintenance and settings screens that reach the instrument's devices: probes, balance, registry.
    /// </summary>
    public class DeviceScreensTests
    {
        [Fact]
        public void LiveMeasurementShowsTheProbeValues()
        {
            using (var program = new InstrumentProgram())
            {
                // The probe detection that Main starts on COM3 and COM4 at a normal start.
                var probes = program.Kernel.Get<ISmartProbeConnector>();
                probes.StartElectrodeDetection(new[] { "COM3" });
                Assert.True(PumpUntil(() => probes.Any()));
                program.Tap("tileMaintenance");
                program.Tap("tileLiveMeasurement");
                Assert.IsType<LiveMeasurePresenter>(program.Current);

                var channel = (ResultBox)program.Field("resultBoxChannel1");
                Assert.True(PumpUntil(() => channel.Items[0].MainResultText.Trim().Length > 0));
                probes.StopElectrodeDetection();
            }
        }

        /// <summary>Runs the user interface's messages until the condition holds, for at most 20 s.</summary>
        private static bool PumpUntil(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed.TotalSeconds < 20)
            {
                InstrumentProgram.Pump();
                Thread.Sleep(50);
            }

            return condition();
        }
    }
}
