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
        internal static ToutatisApplication CreateTitrationApplication()
        {
            var application = new ToutatisApplication
            {
                Name = "Acidity",
                Sample = new Sample { Name = "Sample", Amount = new Amount(10, AmountUnit.mL) }
            };
            application.Titrants.Add(new Titrant
            {
                UsageId = "T1",
                SolutionName = "NaOH",
                SyringeId = SyringeId.One,
                NominalConcentration = new TitrantConcentration(0.1, TitrantUnit.molPerL)
            });
            application.Electrodes.Add(new ElectrodeRequirement
            {
                UsageId = "E1",
                Selection = new ElectrodeSelectionParameters { MeasurementType = MeasureId.pH }
            });
            var titration = new AnalysisTitrationMethod
            {
                Name = "Titration",
                ActiveOnSampleAnalysis = true,
                TitrantUsageId = "T1",
                ElectrodeUsageId = "E1",
                StirrerSpeed = 20,
                MeasurementType = TitrationMeasurementType.pH,
                Addition = new IncrementalAdditionParameters
                {
                    AdditionMode = IncrementalAdditionMode.Monotonic,
                    IncrementSize = 0.1,
                    StabilizationDelay = new Range { Minimum = 0.4, Maximum = 1 },
                    StabilityCriteria = 100000,
                    TitrationDirection = TitrationDirection.Increasing,
                    OrdinateScale = new Range { Minimum = 0, Maximum = 14 },
                    StopMode = new StopModeParameters { MaximumVolume = 5, StopPoint = 14, StopAfterLastEQP = true }
                },
                Detection = new EPDetectionParameters { DerivativeFilter = 4, EPOrdinates = new List<double> { 7.0 } },
                Calculation = new TitrationCalculationParameters()
            };
            titration.Calculation.Results.Add(new TitrationResultParameters { Name = "Volume", EQPIndex = 0, Unit = ResultConcentrationUnit.mL });
            application.Methods.Add(titration);
            return application;
        }

        [Fact]
        public void SampleTitrationOfAStoredApplicationGivesItsEquivalencePointAndResult()
        {
            var kernel = Instruments.Compose();
            var applications = kernel.Get<IApplicationsRepository>();
            var application = applications.GetItemById(applications.Save(CreateTitrationApplication()));
            var context = kernel.Get<RunContext>();
            context.Application = application;
            var sequencer = kernel.Get<SampleAnalysisSequencer>();
            TitrationResult titration = null;
            var watch = Stopwatch.StartNew();

            var states = Instruments.Run(kernel, sequencer, () => sequencer.StartAnalysis(application), state =>
            {
                switch (state)
                {
                    case AnalysisState.Start:
                        return UserChoice.Select;
                    case AnalysisState.SampleAnalysisResult:
                        titration = (TitrationResult)sequencer.Result.AnalysisResults.Final.Single().Single();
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
            Assert.Equal(volume, titration.Result.Value, 3);
            var results = kernel.Get<IResultsRepository>();
            results.Filter = new FilterInformation { ResultType = ResultType.SampleAnalysis, ApplicationName = "Acidity", DateFilterType = DateFilterType.Today };
            var stored = results.GetToutatisResultsAccordingFilter(true).Single().AnalysisResults.Final.Single().Single();
            Assert.Equal(titration.Result.Value, stored.Result.Value, 3);
            Assert.InRange(stored.Duration.ToSeconds(), 1, watch.Elapsed.TotalSeconds);
        }

        [Fact]
        public void PhElectrodeCalibrationFromTwoBuffersGivesSlopeAndOffset()
        {
            // Two buffers (4.01 and 10.01), the electrode on the theoretical slope.
            var kernel = Instruments.Compose();
            var application = CreateTitrationApplication();
            application.Electrodes[0].Calibration = new pHCalibrationParameters
            {
                BufferSet = pHBufferSet.Colored,
                CalibrationType = pHCalibrationType.Auto,
                StabilityCriteriaVariation = 1,
                StabilityCriteriaMaxTime = 60,
                MaximumTemperatureVariationInDegreeC = 5,
                SlopeLimit = new Range { Minimum = 90, Maximum = 105 },
                OffsetLimit = new Range { Minimum = -30, Maximum = 30 }
            };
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
                        return ++buffers < 2 ? UserChoice.Next : UserChoice.Exit;
                    case AnalysisState.ElectrodeCalibrationResult:
                        calibration = sequencer.CalibrationData.CalibrationResult;
                        return UserChoice.ValidateCalibration;
                    default:
                        return UserChoice.Next;
                }
            }, AnalysisState.ElectrodeCalibrationTerminate);

            Assert.Equal(2, sequencer.CalibrationData.NumberOfCalibrationSolutionsRecognized);
            var slopeOffset = (pHElectrodeCalibrationResult)calibration.SpecificCalibrationResult;
            Assert.Equal(100, slopeOffset.Slope.Sensibility, 0);
            Assert.Equal(0, slopeOffset.Offset, 0);
            Assert.Equal(ResultAlarms.None, calibration.Alarms);
        }

        [Fact]
        public void TitrantCalibrationAgainstAStandardGivesTheTitrantConcentration()
        {
            var kernel = Instruments.Compose();
            var application = CreateTitrationApplication();
            var standard = new StandardSolution("Standard", new Amount(10, AmountUnit.mg), new StandardConcentration(1000, StandardConcentrationUnit.ppm))
            {
                DirectExchangedElectrons = new StandardStoichiometry { Standard = 1, Titrant = 1 },
                MolarWeight = 204.2
            };
            var titration = (AnalysisTitrationMethod)application.Methods[0];
            var calibration = new TitrantCalibrationMethod(titration.Addition, standard)
            {
                Name = "Calibration",
                ActiveOnSampleAnalysis = true,
                TitrantUsageId = "T1",
                ElectrodeUsageId = "E1",
                StirrerSpeed = 20,
                MeasurementType = TitrationMeasurementType.pH,
                Detection = titration.Detection,
                Calculation = new TitrationCalculationParameters()
            };
            calibration.Calculation.Results.Add(new TitrationResultParameters { Name = "Titer", EQPIndex = 0 });
            application.Titrants[0].NominalConcentration = new TitrantConcentration(1000, TitrantUnit.ppm);
            application.Titrants[0].CalibrationMethod = calibration;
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
                        titer = (TitrationResult)sequencer.Result.AnalysisResults.Final.Single().Single();
                        return UserChoice.Next;
                    case AnalysisState.TitrantCalibrationReplicate:
                        return UserChoice.Exit;
                    default:
                        return null;
                }
            }, AnalysisState.TitrantCalibrationTerminate);

            double volume = titer.EquivalencePoint.Volume.TomL();
            Assert.Equal(7.0, titer.EquivalencePoint.Ordinate.Value, 3);
            Assert.Equal(1000 * 10 / volume, titer.Result.Value, 3);
            var stored = kernel.Get<IResultsRepository>().GetLastTitrantCalibration(kernel.Get<IApplicationsRepository>().AllItems.Single().Titrants[0]);
            Assert.Equal(titer.Result.Value, stored.Concentration.Value, 3);
        }
    }
}
