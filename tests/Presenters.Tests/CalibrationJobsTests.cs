/*
 * Runs the calibrations of the Calibrate menu through the instrument program's screens. The tests
 * press soft keys and taps and wait for each presenter in turn until the program is back at the
 * main menu. StartWith opens a new program with the given applications and goes to the Calibrate
 * menu. Choose picks a menu line and confirms it with F3. WaitFor pumps the program until a
 * presenter of the wanted type is current, up to 180. Finish waits for the main menu and for the
 * sequencer to stop running. Whether a result was kept is then judged by a stored calibration date
 * later than the test's start.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using Ninject;
using SharedTests;
using Xunit;

namespace Presenters.Tests
{
    /// <summary>
    /// The calibrations of the Calibrate menu, run on the program's screens as the instrument runs them off the device
    /// (database, fake burette and the simulated pH probe on COM3), driven by the taps and soft keys of the user.
    /// </summary>
    public class CalibrationJobsTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ElectrodeCalibrationIsKeptOrRejected(bool keep)
        {
            // Taken before the program starts, so that any calibration saved during the run
            // carries a later date.
            DateTime started = DateTime.Now;
            var application = SimulatedTitration.CreateElectrodeCalibrationApplication();
            if (!keep)
            {
                // the 99.9 % slope below these limits: a result with alarms, in the warning colour
                ((pHCalibrationParameters)application.Electrodes[0].Calibration).SlopeLimit = new Range { Minimum = 100, Maximum = 105 };
            }

            using (var program = StartWith(application))
            {
                Choose(program, 0);
                // Three buffer measurements: the first two are accepted, and the third is
                // rejected.
                for (int buffer = 0; buffer < 3; buffer++)
                {
                    WaitFor<CalibrationStartPresenter>(program);
                    // The calibration's display texts come from the sequencer that the run context
                    // holds, which must be an ElectrodeCalibrationSequencer.
                    var texts = ((ElectrodeCalibrationSequencer)program.Kernel.Get<RunContext>().AnalysisSequencer).CalibrationData;
                    // None of the advice or header texts may still contain an unfilled {0}
                    // placeholder.
                    Assert.DoesNotContain(texts.StartAdvices.Concat(new[] { texts.BufferOrStandardNotRecognized, texts.BufferTypeOrStandardTypeHeader, texts.BufferValueOrStandardValueHeader, texts.ContinueWithNextBufferOrStandard }), text => text.Contains("{0}"));
                    program.Tap("tileStart");
                    program.Press(Keys.F3);
                    WaitFor<CalibrationSolutionResultPresenter>(program);
                    // the third measurement plays the first buffer again: refused, in the error colour
                    Assert.Equal(buffer < 2 ? ResultStatus.Ok : ResultStatus.Error, ((ResultBox)program.Field("resultBox")).Items.Last().Status);
                    // F3 goes on after an accepted buffer. F1 is pressed after the refused third
                    // measurement to leave the buffer loop.
                    program.Press(buffer < 2 ? Keys.F3 : Keys.F1);
                }

                WaitFor<CalibrationResultPresenter>(program);
                // When kept, every result line is Ok. When the slope limit is raised to 100–105,
                // every line is Warning.
                Assert.All(((ResultBox)program.Field("resultBox")).Items, item => Assert.Equal(keep ? ResultStatus.Ok : ResultStatus.Warning, item.Status));
                // The pages of the curve, then of the calibration points: each buffer's name (Color-coded 4.01, ...) whole in its column.
                program.Press(Keys.Right);
                program.Press(Keys.Right);
                var points = (Grid)program.Field("gridCalibrationResults");
                int[] widths;
                // ShownGrid returns the displayed grid control and fills widths with its column
                // widths in pixels.
                var grid = LayoutTests.ShownGrid(points, out widths);
                Assert.True(grid.Visible);
                using (var graphics = grid.CreateGraphics())
                {
                    // The 6 pixels are a margin on top of the text width; the buffer name in
                    // column 1 must fit within that column.
                    Assert.All(points.Rows, row => Assert.True(graphics.MeasureString(row.Data[1], grid.Font).Width + 6 <= widths[1], row.Data[1] + " in " + widths[1]));
                }

                // F3 keeps the calibration and F1 rejects it. A rejection then asks for
                // confirmation on a warning screen, answered with F3.
                program.Press(keep ? Keys.F3 : Keys.F1);
                if (!keep)
                {
                    WaitFor<CalibrationWarningPresenter>(program);
                    program.Press(Keys.F3);
                }

                Finish(program);
                var probe = (ICalibrableSmartProbe)program.Kernel.Get<ISmartProbeConnector>().Single(p => p.ParameterId == ParameterId.pH);
                // The probe's calibration date moves past the start only when the calibration was
                // kept.
                Assert.Equal(keep, probe.CalibrationDateTime > started);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TitrantCalibrationIsKeptOrRejected(bool keep)
        {
            DateTime started = DateTime.Now;
            using (var program = StartWith(SimulatedTitration.CreateTitrantCalibrationApplication()))
            {
                Choose(program, 1);
                WaitFor<TitrantCalibrationStartPresenter>(program);
                program.Tap("tileStart");
                program.Press(Keys.F3);
                WaitFor<TitrantCalibrationWeightInputPresenter>(program);
                program.Press(Keys.F3);
                WaitFor<RunApplicationResultPresenter>(program);
                // On the result screen, F3 keeps the result and F1 rejects it, with a confirming
                // warning after a rejection.
                program.Press(keep ? Keys.F3 : Keys.F1);
                if (!keep)
                {
                    WaitFor<CalibrationWarningPresenter>(program);
                    program.Press(Keys.F3);
                }

                WaitFor<TitrantCalibrationContinuePresenter>(program);
                ((IListBoxSelectionView)program.View).ChoiceSelected = keep ? 1 : 2;
                program.Press(Keys.F3);
                if (!keep)
                {
                    WaitFor<CalibrationWarningPresenter>(program);
                    program.Press(Keys.F3);
                }

                Finish(program);
                var titrant = program.Kernel.Get<IApplicationsRepository>().AllItems.Single().Titrants[0];
                var stored = program.Kernel.Get<IResultsRepository>().GetLastTitrantCalibration(titrant);
                // The last stored titrant calibration is dated after the start only when it was
                // kept.
                Assert.Equal(keep, stored.CalibrationDate > started);
            }
        }

        [Fact]
        public void TitrantCalibratedByTwoApplicationsIsCalibratedByTheOneChosen()
        {
            var other = SimulatedTitration.CreateTitrantCalibrationApplication();
            other.Name = "Acidity 2";
            // The second application differs in name and in its standard amount of 20, so the two
            // applications can be told apart.
            other.Titrants[0].CalibrationMethod.StandardSolution.Amount.Value = 20;
            using (var program = StartWith(SimulatedTitration.CreateTitrantCalibrationApplication(), other))
            {
                Choose(program, 1);
                WaitFor<TitrantApplicationSelectionPresenter>(program);
                ((IListBoxSelectionView)program.View).ChoiceSelected = 1;
                program.Press(Keys.F3);
                WaitFor<TitrantCalibrationStartPresenter>(program);
                Assert.Equal("Acidity 2", program.Kernel.Get<RunContext>().Application.Name);
            }
        }

        [Fact]
        public void SampleVolumeCalibrationIsSaved()
        {
            using (var program = StartWith(WithVolumeCalibration(SimulatedTitration.CreateTitrationApplication(), SolutionType.Sample)))
            {
                Choose(program, 2);
                // "Acidity" is the name under which the saved result is then looked up.
                RunVolumeCalibrationToItsSavedResult(program, "Acidity");
            }
        }

        [Fact]
        public void TitrantVolumeCalibrationChosenFromAListOfTwoApplicationsIsSaved()
        {
            var sample = WithVolumeCalibration(SimulatedTitration.CreateTitrationApplication(), SolutionType.Sample);
            sample.Name = "Sample";
            // The sample application is renamed, so the titrant calibration application, still
            // named "Acidity", is the one whose result must be saved.
            using (var program = StartWith(sample, WithVolumeCalibration(SimulatedTitration.CreateTitrantCalibrationApplication(), SolutionType.Standard1)))
            {
                Choose(program, 2);
                WaitFor<VolumeCalibrationApplicationSelectionPresenter>(program);
                ((IListBoxSelectionView)program.View).ChoiceSelected = 1;
                program.Press(Keys.F3);
                RunVolumeCalibrationToItsSavedResult(program, "Acidity");
            }
        }

        /// <summary>The application with a leveling and a volume calibration of the given solution.</summary>
        private static ToutatisApplication WithVolumeCalibration(ToutatisApplication application, SolutionType solution)
        {
            // The leveling method is put first in the method list; it is active on sample analysis
            // and lasts 1 s.
            application.Methods.Insert(0, new LevelingMethod { Name = "Leveling", ActiveOnSampleAnalysis = true, Time = new Duration(1, DurationUnit.s) });
            application.VolumeCalibration = new VolumeCalibrationParameters
            {
                SolutionType = solution,
                SolutionName = "Standard",
                SolutionConcentration = new StandardConcentration(1000, StandardConcentrationUnit.eqPerL)
            };
            return application;
        }

        /// <summary>Runs the volume calibration from its start screen to its result, saves it and finds it in the database.</summary>
        private static void RunVolumeCalibrationToItsSavedResult(InstrumentProgram program, string application)
        {
            WaitFor<TitrantCalibrationStartPresenter>(program);
            // The bold text of the solution pair must contain no "!".
            Assert.DoesNotContain("!", ((ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs)program.Field("pairsSampleStandardOrLastCalibration")).BoldText);
            program.Tap("tileStart");
            program.Press(Keys.F3);
            WaitFor<RunApplicationResultPresenter>(program);
            program.Press(Keys.F3);
            WaitFor<TitrantCalibrationContinuePresenter>(program);
            ((IListBoxSelectionView)program.View).ChoiceSelected = 1;
            program.Press(Keys.F3);
            Finish(program);
            var results = program.Kernel.Get<IResultsRepository>();
            // Only today's volume calibration results of the named application are searched.
            results.Filter = new FilterInformation { ResultType = ResultType.VolumeCalibration, ApplicationName = application, DateFilterType = DateFilterType.Today };
            // Exactly one result must match, so the one calibration run here was saved once.
            Assert.Single(results.GetToutatisResultsAccordingFilter(true));
        }

        /// <summary>
        /// The program on a new database holding the applications, with the simulated pH probe, the burette filled.
        /// </summary>
        internal static InstrumentProgram StartWith(params ToutatisApplication[] applications)
        {
            var program = RunJobsTests.StartWith(applications);
            // A blocking message box shown at start is dismissed with F3 before the menu is
            // reached.
            if (program.View.IsBlockingMessageBoxDisplayed)
            {
                program.Press(Keys.F3);
            }

            // The calibration tile must lead straight to the CalibratePresenter.
            program.Tap("tileCalibration");
            Assert.IsType<CalibratePresenter>(program.Current);
            return program;
        }

        /// <summary>Chooses a line of the Calibrate menu (0: electrode, 1: titrant, 2: volume) with the right soft key.</summary>
        internal static void Choose(InstrumentProgram program, int line)
        {
            ((IListBoxSelectionView)program.View).ChoiceSelected = line;
            program.Press(Keys.F3);
        }

        /// <summary>Waits for the main menu and the end of the calibration's thread (the next run may start).</summary>
        internal static void Finish(InstrumentProgram program)
        {
            // The sequencer is read before waiting for the main menu. A null sequencer counts as
            // finished.
            var sequencer = program.Kernel.Get<RunContext>().AnalysisSequencer;
            WaitFor<MainPresenter>(program);
            Assert.True(InstrumentProgram.PumpUntil(() => sequencer == null || !sequencer.IsRunning));
        }

        /// <summary>Runs the screens until the sequencer shows the presenter (3 minutes at most).</summary>
        internal static void WaitFor<T>(InstrumentProgram program)
        {
            // The pump's result is not checked here; the IsType assertion after it reports which
            // presenter was current if the wait ran out.
            InstrumentProgram.PumpUntil(() => program.Current is T, 180);
            Assert.IsType<T>(program.Current);
        }
    }
}
