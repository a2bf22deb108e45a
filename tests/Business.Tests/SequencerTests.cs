/*
 * Runs a sample titration, a two-buffer pH electrode calibration and a titrant calibration through
 * Instruments.Run, each on a fresh kernel and database. A switch answers each state, and the
 * result is captured when its result state appears; states it maps to null get no answer. After
 * each run, assertions check the equivalence point at ordinate 7.0, the computed value, and the
 * record stored in the results repository.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using Ninject;
using Xunit;

namespace Business.Tests
{
    /// <summary>
    /// The analyses as the instrument runs them: the real sequencers and workers over the code's own fake hardware and
    /// simulated smart probe, the test playing the user on each view.
    /// </summary>
    public class SequencerTests
    {
        /// <summary>
        /// Internal, so the file export tests build the same application.
        /// </summary>
        internal static ToutatisApplication CreateTitrationApplication()
        {
            return SharedTests.SimulatedTitration.CreateTitrationApplication();
        }

        [Fact]
        public void SampleTitrationOfAStoredApplicationGivesItsEquivalencePointAndResult()
        {
            var kernel = Instruments.Compose();
            var applications = kernel.Get<IApplicationsRepository>();
            var application = CreateTitrationApplication();
            // A second result of the same titration: the titration lasts as long with it (each result holds the titration's duration).
            ((AnalysisTitrationMethod)application.Methods[0]).Calculation.Results.Add(new TitrationResultParameters { Name = "Acidity", EQPIndex = 0, Unit = ResultConcentrationUnit.mmolPerL });
            // Save returns the id, and reading it back gives the stored form that the sequencer
            // then runs.
            application = applications.GetItemById(applications.Save(application));
            var context = kernel.Get<RunContext>();
            context.Application = application;
            var sequencer = kernel.Get<SampleAnalysisSequencer>();
            TitrationResult titration = null;
            SampleAnalysisResults final = null;
            var watch = Stopwatch.StartNew();

            var states = Instruments.Run(kernel, sequencer, () => sequencer.StartAnalysis(application), state =>
            {
                switch (state)
                {
                    case AnalysisState.Start:
                        return UserChoice.Select;
                    case AnalysisState.SampleAnalysisResult:
                        final = sequencer.Result.AnalysisResults.Final;
                        // Final holds one group, and First takes the first of its results, the
                        // application's own result ahead of the one added above.
                        titration = (TitrationResult)final.Single().First();
                        // Exit on the result view leads to Terminate, the end state that stops
                        // Run.
                        return UserChoice.Exit;
                    default:
                        return null;
                }
            }, AnalysisState.Terminate);

            Assert.Contains(AnalysisState.SampleAnalysisResult, states);
            Assert.Equal(EquivalencePoint.States.Accepted, titration.EquivalencePoint.Status);
            Assert.Equal(7.0, titration.EquivalencePoint.Ordinate.Value, 3);
            double volume = titration.EquivalencePoint.Volume.TomL();
            // The simulated probe plays its curve in real time: how many increments come before the end point varies with the pace.
            Assert.InRange(volume, double.Epsilon, 5);
            // The result value matches the equivalence volume in mL to 3 decimals for this
            // application.
            Assert.Equal(volume, titration.Result.Value, 3);
            var results = kernel.Get<IResultsRepository>();
            // Filtering by type, application name and today's date, Single then requires exactly
            // one stored run.
            results.Filter = new FilterInformation { ResultType = ResultType.SampleAnalysis, ApplicationName = "Acidity", DateFilterType = DateFilterType.Today };
            var stored = results.GetToutatisResultsAccordingFilter(true).Single().AnalysisResults.Final.Single().First();
            Assert.Equal(titration.Result.Value, stored.Result.Value, 3);
            // The stored duration must be at least 1 s and no longer than the time measured since
            // the stopwatch started.
            Assert.InRange(stored.Duration.ToSeconds(), 1, watch.Elapsed.TotalSeconds);
            // The result screen's and the report's durations: the titration's, whatever the number of its results.
            Assert.Equal(stored.Duration.ToSeconds(), final.Duration.ToSeconds(), 3);
            Assert.Equal(stored.Duration.ToSeconds(), final.Single().Duration.ToSeconds(), 3);
        }

        [Fact]
        public void PhElectrodeCalibrationFromTwoBuffersGivesSlopeAndOffset()
        {
            // Two buffers (4.01 and 10.01), the electrode on the theoretical slope.
            var kernel = Instruments.Compose();
            var application = SharedTests.SimulatedTitration.CreateElectrodeCalibrationApplication();
            kernel.Get<IApplicationsRepository>().Save(application);
            var sequencer = kernel.Get<ElectrodeCalibrationSequencer>();
            sequencer.SelectedUser = new User { Name = "Alice" };
            ElectrodeCalibrationResult<SpecificElectrodeCalibrationResult> calibration = null;
            int buffers = 0;

            Instruments.Run(kernel, sequencer, sequencer.StartCalibration, state =>
            {
                switch (state)
                {
                    case AnalysisState.ElectrodeCalibrationStart:
                        return UserChoice.Start;
                    case AnalysisState.ElectrodeCalibrationSolutionResult:
                        Assert.True(sequencer.CalibrationData.CurrentCalibrationSolution.IsRecognized);
                        // The first buffer counts 1 and gets Next; the second counts 2 and gets
                        // Exit.
                        return ++buffers < 2 ? UserChoice.Next : UserChoice.Exit;
                    case AnalysisState.ElectrodeCalibrationResult:
                        calibration = sequencer.CalibrationData.CalibrationResult;
                        return UserChoice.ValidateCalibration;
                    default:
                        // Every other calibration state is answered Next.
                        return UserChoice.Next;
                }
            }, AnalysisState.ElectrodeCalibrationTerminate);

            Assert.Equal(2, sequencer.CalibrationData.NumberOfCalibrationSolutionsRecognized);
            var slopeOffset = (pHElectrodeCalibrationResult)calibration.SpecificCalibrationResult;
            // A slope of 100 and an offset of 0, rounded to whole numbers, match the theoretical
            // electrode.
            Assert.Equal(100, slopeOffset.Slope.Sensibility, 0);
            Assert.Equal(0, slopeOffset.Offset, 0);
            Assert.Equal(ResultAlarms.None, calibration.Alarms);
        }

        [Fact]
        public void TitrantCalibrationAgainstAStandardGivesTheTitrantConcentration()
        {
            var kernel = Instruments.Compose();
            var application = SharedTests.SimulatedTitration.CreateTitrantCalibrationApplication();
            kernel.Get<IApplicationsRepository>().Save(application);
            var sequencer = kernel.Get<TitrantCalibrationSequencer>();
            TitrationResult titer = null;

            Instruments.Run(kernel, sequencer, sequencer.StartTitrantCalibration, state =>
            {
                switch (state)
                {
                    case AnalysisState.TitrantCalibrationStart:
                        return UserChoice.Select;
                    case AnalysisState.TitrantCalibrationResult:
                        // Single().Single() requires one group holding one result.
                        titer = (TitrationResult)sequencer.Result.AnalysisResults.Final.Single().Single();
                        return UserChoice.Next;
                    // Exit on the replicate view ends the calibration instead of running another.
                    case AnalysisState.TitrantCalibrationReplicate:
                        return UserChoice.Exit;
                    default:
                        return null;
                }
            }, AnalysisState.TitrantCalibrationTerminate);

            double volume = titer.EquivalencePoint.Volume.TomL();
            Assert.Equal(7.0, titer.EquivalencePoint.Ordinate.Value, 3);
            // For example, a volume of 5 mL gives 10 / 204.2 / 5 ≈ 0.00979.
            Assert.Equal(10 / 204.2 / volume, titer.Result.Value, 3); // 10 mg of the standard: 10 / 204.2 mmol
            // Reads the last calibration stored for the first titrant of the only saved
            // application.
            var stored = kernel.Get<IResultsRepository>().GetLastTitrantCalibration(kernel.Get<IApplicationsRepository>().AllItems.Single().Titrants[0]);
            Assert.Equal(titer.Result.Value, stored.Concentration.Value, 3);
        }
    }
}
