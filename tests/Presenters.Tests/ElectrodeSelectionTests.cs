using System.Linq;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using Ninject;
using SharedTests;
using Xunit;

namespace Presenters.Tests
{
    /// <summary>
    /// A run whose requirement more than one connected probe can serve asks which one to use.
    /// </summary>
    public class ElectrodeSelectionTests
    {
        [Fact]
        public void TheProbesThatCanServeARequirementAreShownAndOneIsChosenWithTheArrowsAndF3()
        {
            // A temperature requirement: both simulated probes (pH on COM3, conductivity on COM4) measure it.
            var application = LayoutTests.Application("Temperature", new MeasurementMethod { Name = "Measure", ActiveOnSampleAnalysis = true, ElectrodeUsageId = "E1", Result = new MeasurementResultParameters() });
            application.Sample = new Sample { Name = "Sample", Amount = new Amount(10, AmountUnit.mL) };
            application.Electrodes.Add(new ElectrodeRequirement { UsageId = "E1", Selection = new ElectrodeSelectionParameters { MeasurementType = MeasureId.Celsius } });
            using (var program = LayoutTests.StartWith(application))
            {
                // The probe detection and the PC link (told of the choices) that Main starts.
                Assert.Equal(2, SimulatedTitration.Probes.Value.Count());
                program.Kernel.Get<IExternalCommunicationManager>().StartListening();
                program.Tap("tileApplication0");
                Assert.True(InstrumentProgram.PumpUntil(() => program.Current is ElectrodeSelectionPresenter), program.Current.ToString());
                Assert.True(((Control)program.View).Visible);
                program.Press(Keys.Down);
                program.Press(Keys.F3);

                var sequencer = program.Kernel.Get<RunContext>().AnalysisSequencer;
                Assert.Same(sequencer.UsableSmartProbes.ElementAt(1), sequencer.UserSelectedSmartProbe);
            }
        }
    }
}
