/*
 * Tests of the KF model's screens and runs. Each test starts the program through
 * RunJobsTests.StartWith with a probe source, the model name and the KF application. It moves
 * through the screens with CalibrationJobsTests helpers: WaitFor for the expected presenter,
 * Choose for a list entry, and Finish to end the run. When a test detects the KF probe by itself,
 * a finally block stops that detection, so it is stopped even when an assertion fails.
 * AssertCaptioned checks the labels' layout on the screen being shown.
 */
using System.Linq;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.WinCE.Tools;
using Ninject;
using SharedTests;
using Xunit;

namespace Presenters.Tests
{
    /// <summary>
    /// The KF model's jobs (KF1121 on its normal start, the KF application "Water", a Pt-Pt probe of its own playing
    /// <see cref="SimulatedTitration.KFCurve"/>): the KF tiles of the main menu, a KF analysis, the cell standby.
    /// </summary>
    public class KFJobsTests
    {
        [Fact]
        public void KFTilesAreNamedTheirScreensCaptionedAndTheMainMenuTakesKeysAfterSyringeActivation()
        {
            using (var program = RunJobsTests.StartWith(SimulatedTitration.Probes.Value, "KF1121", SimulatedTitration.CreateKFApplication()))
            {
                // The tile's text must be the readable caption, not its field name.
                Assert.Equal("Cell Management", ((Control)program.Field("tileCellManagement")).Text);
                program.Tap("tileCellManagement");
                AssertCaptioned(program, "labelStop", "labelFillKFCell", "labelEmptyKFCell", "lbSecurityTime", "lblStir", "lblStirringHeader");
                program.Press(Keys.Home);
                CalibrationJobsTests.WaitFor<MainPresenter>(program);

                var burette = program.Kernel.Get<IBurette>();
                // The syringe activation tile is tapped only after the burette has reached Idle.
                Assert.True(InstrumentProgram.PumpUntil(() => burette.State == BuretteState.Idle));
                program.Tap("tileSyringeActivation");
                AssertCaptioned(program, "labelStop", "labelEmptyToBottle", "labelEmptyToBeaker", "labelFill");
                program.Press(Keys.F1);
                CalibrationJobsTests.WaitFor<MainPresenter>(program);
                // The main menu passes if it holds the focus, or if the burette is already idle.
                Assert.True(((Form)program.View).ContainsFocus || burette.State == BuretteState.Idle, "the main menu takes no key while the burette refills");
            }
        }

        [Fact]
        public void KFAnalysisComesBackFromCellManagementAndSavesTheWaterOfTheVolumeDelivered()
        {
            // A probe source that plays the KF curve alone, in place of the usual simulated
            // probes.
            ISmartProbeConnector probes = SimulatedTitration.DetectAlone(SimulatedTitration.KFCurve);
            try
            {
                using (var program = RunJobsTests.StartWith(probes, "KF1121", SimulatedTitration.CreateKFApplication()))
                {
                    var results = program.Kernel.Get<IResultsRepository>();
                    // The filter is set before the run, so the single result read at the end must
                    // be a sample analysis of "Water" from today. Single() fails if there are zero
                    // results or more than one.
                    results.Filter = new FilterInformation { ResultType = ResultType.SampleAnalysis, ApplicationName = "Water", DateFilterType = DateFilterType.Today };
                    program.Tap("tileApplication0");
                    CalibrationJobsTests.WaitFor<RunStartPresenter>(program);
                    program.Press(Keys.F3);
                    CalibrationJobsTests.WaitFor<CellConditioningPresenter>(program);
                    // The condition never holds, so this is a fixed 3 s of pumping, and the false
                    // it returns is ignored.
                    InstrumentProgram.PumpUntil(() => false, 3);
                    // the regulation's time in seconds: a conditioning begun seconds ago, not minutes
                    Assert.DoesNotContain(DurationUnit.min.GetDescription(), ((Pairs)program.Field("pairsDuration")).NormalText);
                    CalibrationJobsTests.WaitFor<RunSampleInjectionPresenter>(program);
                    program.Press(Keys.F3);
                    CalibrationJobsTests.WaitFor<RunSampleWeightInputPresenter>(program);
                    program.Press(Keys.F3);
                    CalibrationJobsTests.WaitFor<RunApplicationResultPresenter>(program);
                    program.Press(Keys.F3);
                    CalibrationJobsTests.WaitFor<RunContinuePresenter>(program);
                    // This choice on the continue screen leads to cell management, and F1 there
                    // returns to the continue screen.
                    CalibrationJobsTests.Choose(program, 2);
                    CalibrationJobsTests.WaitFor<CellManagementPresenter>(program);
                    program.Press(Keys.F1);
                    CalibrationJobsTests.WaitFor<RunContinuePresenter>(program);
                    program.Press(Keys.Home);
                    CalibrationJobsTests.Finish(program);

                    // The chain takes the final analysis, its single operation and that
                    // operation's single result. Each Single() requires exactly one element.
                    var water = results.GetToutatisResultsAccordingFilter(true).Single().AnalysisResults.Final.Single().Single().Result.Value;
                    // The assertion message puts the value into words, for example "water 0 ppm",
                    // if nothing was found.
                    Assert.True(water > 0, "water " + water + " ppm");
                }
            }
            finally
            {
                probes.StopElectrodeDetection();
            }
        }

        [Fact]
        public void KFCellStandbyRegulatesWhileTheAnalysisWaitsForItsStart()
        {
            ISmartProbeConnector probes = SimulatedTitration.DetectAlone(SimulatedTitration.KFCurve);
            try
            {
                using (var program = RunJobsTests.StartWith(probes, "KF1121", SimulatedTitration.CreateKFApplication()))
                {
                    // The cell standby is switched on in the loaded settings before the run is
                    // started.
                    program.Kernel.Get<ISystemSettingsProvider>().CurrentSettings.CellStandby = true;
                    program.Tap("tileApplication0");
                    CalibrationJobsTests.WaitFor<RunStartPresenter>(program);
                    int updates = 0;
                    // The handler is added once the start screen shows, so it counts only
                    // regulation updates made while the run waits.
                    program.Kernel.Get<RunContext>().AnalysisSequencer.KFRegulationInformationProvider.KFRegulationUpdated += (s, e) => updates++;
                    // Five seconds of pumping with no key pressed. The screen must still be the
                    // start screen afterwards.
                    InstrumentProgram.PumpUntil(() => false, 5);
                    Assert.IsType<RunStartPresenter>(program.Current);
                    Assert.True(updates > 0, "the cell standby took no measurement");
                    // F1 leaves the start screen, and Finish brings the program back from the run.
                    program.Press(Keys.F1);
                    CalibrationJobsTests.Finish(program);
                }
            }
            finally
            {
                probes.StopElectrodeDetection();
            }
        }

        /// <summary>The screen shows its title and each caption given, whole between header and footer, none over another.</summary>
        private static void AssertCaptioned(InstrumentProgram program, params string[] captions)
        {
            // The form's Text is the screen title, and it must not be empty.
            Assert.NotEqual(string.Empty, ((Form)program.View).Text);
            var labels = captions.Select(name => (Control)program.Field(name)).ToArray();
            foreach (var label in labels)
            {
                // Each label must be visible, have text, and lie within the vertical band from 39
                // to 441. The message gives the name, text and bounds of the label that fails.
                Assert.True(label.Visible && label.Text.Length > 0 && label.Top >= 39 && label.Bottom <= 441, label.Name + " '" + label.Text + "' at " + label.Bounds);
                // Each label is compared with every other label given, so no two captions may
                // overlap.
                Assert.DoesNotContain(labels, other => other != label && other.Bounds.IntersectsWith(label.Bounds));
            }
        }
    }
}
