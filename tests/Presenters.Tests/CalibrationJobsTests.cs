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
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using Ninject;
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
            DateTime started = DateTime.Now;
            using (var program = StartWith(ElectrodeApplication()))
            {
                Choose(program, 0);
                for (int buffer = 0; buffer < 2; buffer++)
                {
                    WaitFor<CalibrationStartPresenter>(program);
                    program.Tap("tileStart");
                    program.Press(Keys.F3);
                    WaitFor<CalibrationSolutionResultPresenter>(program);
                    program.Press(buffer == 0 ? Keys.F3 : Keys.F1);
                }

                WaitFor<CalibrationResultPresenter>(program);
                program.Press(keep ? Keys.F1 : Keys.F3);
                if (!keep)
                {
                    WaitFor<CalibrationWarningPresenter>(program);
                    program.Press(Keys.F3);
                }

                Finish(program);
                var probe = (ICalibrableSmartProbe)program.Kernel.Get<ISmartProbeConnector>().Single();
                Assert.Equal(keep, probe.CalibrationDateTime > started);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TitrantCalibrationIsKeptOrRejected(bool keep)
        {
            DateTime started = DateTime.Now;
            using (var program = StartWith(TitrantApplication()))
            {
                Choose(program, 1);
                WaitFor<TitrantCalibrationStartPresenter>(program);
                program.Tap("tileStart");
                program.Press(Keys.F3);
                WaitFor<RunApplicationResultPresenter>(program);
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
                Assert.Equal(keep, stored.CalibrationDate > started);
            }
        }

        [Fact]
        public void SampleVolumeCalibrationIsSaved()
        {
            var application = TitrationApplication();
            application.Methods.Insert(0, new LevelingMethod { Name = "Leveling", ActiveOnSampleAnalysis = true, Time = new Duration(1, DurationUnit.s) });
            application.VolumeCalibration = new VolumeCalibrationParameters
            {
                SolutionType = SolutionType.Sample,
                SolutionName = "Standard",
                SolutionConcentration = new StandardConcentration(1000, StandardConcentrationUnit.ppm)
            };
            using (var program = StartWith(application))
            {
                Choose(program, 2);
                WaitFor<TitrantCalibrationStartPresenter>(program);
                program.Tap("tileStart");
                program.Press(Keys.F3);
                WaitFor<RunApplicationResultPresenter>(program);
                program.Press(Keys.F3);
                WaitFor<TitrantCalibrationContinuePresenter>(program);
                ((IListBoxSelectionView)program.View).ChoiceSelected = 1;
                program.Press(Keys.F3);
                Finish(program);
                var results = program.Kernel.Get<IResultsRepository>();
                results.Filter = new FilterInformation { ResultType = ResultType.VolumeCalibration, ApplicationName = "Acidity", DateFilterType = DateFilterType.Today };
                Assert.Single(results.GetToutatisResultsAccordingFilter(true));
            }
        }

        private static ToutatisApplication TitrantApplication()
        {
            var application = TitrationApplication();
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
            return application;
        }

        private static ToutatisApplication ElectrodeApplication()
        {
            var application = TitrationApplication();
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
            return application;
        }

        private static ToutatisApplication TitrationApplication()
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

        /// <summary>
        /// The program on a new database holding the application, with the simulated pH probe, the burette filled.
        /// </summary>
        private static InstrumentProgram StartWith(ToutatisApplication application)
        {
            string database = Path.Combine(PathParameters.ToutatisDatabaseFolder, PathParameters.ToutatisDatabaseFileName);
            if (File.Exists(database))
            {
                File.Delete(database);
            }

            Assert.True(new DatabaseVersionManager(new NullLogger()).UpdateDatabaseToLastVersion());
            new ApplicationsSqlDataAccess(new NullLogger()).Save(application);
            var program = new InstrumentProgram(kernel => kernel.Rebind<ISmartProbeConnector>().ToConstant(Probes.Value), false);
            program.Kernel.Get<IBurette>().Fill();
            if (program.View.IsBlockingMessageBoxDisplayed)
            {
                program.Press(Keys.F3);
            }

            program.Tap("tileCalibration");
            Assert.IsType<CalibratePresenter>(program.Current);
            return program;
        }

        /// <summary>
        /// The simulated pH probe on COM3, detected once: each worker that measures plays the next of two files, a titration
        /// curve from pH 3 to 11 ending on a buffer plateau, pH 10.01 in one file and 4.01 in the other.
        /// </summary>
        private static readonly Lazy<ISmartProbeConnector> Probes = new Lazy<ISmartProbeConnector>(() =>
        {
            const string Curve = "3.0 3.1 3.2 3.3 3.5 3.7 4.0 4.4 5.0 6.0 7.5 9.0 10.0 10.5 10.8 11.0 11.1 11.2 11.3";
            WriteSimulation(Curve + Plateau("10.01"), Curve + Plateau("4.01"));
            var probes = new CommonServicesProvider(new NullLogger()).GetSmartProbeConnector();
            probes.StartElectrodeDetection(new[] { "COM3" });
            for (int i = 0; i < 300 && !probes.Any(); i++)
            {
                Thread.Sleep(100);
            }

            Assert.True(probes.Any(), "the simulated probe is not detected");
            return probes;
        });

        /// <summary>Chooses a line of the Calibrate menu (0: electrode, 1: titrant, 2: volume) with the right soft key.</summary>
        private static void Choose(InstrumentProgram program, int line)
        {
            ((IListBoxSelectionView)program.View).ChoiceSelected = line;
            program.Press(Keys.F3);
        }

        /// <summary>Waits for the main menu and the end of the calibration's thread (the next run may start).</summary>
        private static void Finish(InstrumentProgram program)
        {
            WaitFor<MainPresenter>(program);
            Assert.True(InstrumentProgram.PumpUntil(() => !program.Kernel.Get<RunContext>().AnalysisSequencer.IsRunning));
        }

        /// <summary>Runs the screens until the sequencer shows the presenter (3 minutes at most).</summary>
        private static void WaitFor<T>(InstrumentProgram program)
        {
            InstrumentProgram.PumpUntil(() => program.Current is T, 180);
            Assert.IsType<T>(program.Current);
        }

        private static string Plateau(string pH)
        {
            return string.Concat(Enumerable.Repeat(" " + pH, 40));
        }

        /// <summary>
        /// The files the simulated masters read (CH{n}_*.csv): a pH probe (slope -59.16 mV/pH, offset 0 mV, pH iso 7)
        /// whose potential at 25 °C follows each file's pH values, the files played in turn.
        /// </summary>
        private static void WriteSimulation(params string[] files)
        {
            var folder = Path.Combine(PathHelper.GetApplicationPath(), "Simulated data");
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }

            Directory.CreateDirectory(folder);
            for (int channel = 1; channel <= 20; channel++)
            {
                for (int file = 0; file < files.Length; file++)
                {
                    var text = new StringBuilder("pH;Simulated pH;-59.16;0;7\n");
                    foreach (var pH in files[file].Split(' '))
                    {
                        double value = double.Parse(pH, CultureInfo.InvariantCulture);
                        text.AppendFormat(CultureInfo.InvariantCulture, "{0:0.00};25\n", (value - 7) * -59.16);
                    }

                    File.WriteAllText(Path.Combine(folder, string.Format(CultureInfo.InvariantCulture, "CH{0}_{1}.csv", channel, file + 1)), text.ToString());
                }
            }
        }
    }
}
