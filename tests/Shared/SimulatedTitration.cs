namespace SharedTests
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.WinCE.Tools;
    using Xunit;

    /// <summary>
    /// The titration application and the simulated pH probe that the sequencer tests (Business.Tests) and the screen
    /// tests (Presenters.Tests) run: a pH titration with NaOH, its electrode and titrant calibrations, and the curves
    /// the simulated probe plays.
    /// </summary>
    internal static class SimulatedTitration
    {
        /// <summary>
        /// The simulated probes as the program detects them, once a process (the connector is one for all, and each detection
        /// adds its channels): a pH probe on COM3 and a conductivity probe on COM4, playing <see cref="WriteCurves"/>. The
        /// simulated masters number their channels once a process, so the two detected here take the two after those that
        /// tests detected before (<see cref="DetectAlone"/>), the second of them the conductivity one.
        /// </summary>
        public static readonly Lazy<ISmartProbeConnector> Probes = new Lazy<ISmartProbeConnector>(() =>
        {
            WriteCurves((int)typeof(CommonServicesProvider).Assembly.GetType("ElriLix.Geneva.Modbus.SimulatedModbusMasterSerial", true)
                .GetField("_channelIndex", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) + 2);
            var probes = new CommonServicesProvider(new NullLogger()).GetSmartProbeConnector();
            probes.StartElectrodeDetection(new[] { "COM3", "COM4" });
            for (int i = 0; i < 300 && probes.Count() < 2; i++)
                Thread.Sleep(100);
            Assert.True(probes.Count() == 2, "the simulated probes are not detected");
            return probes;
        });

        /// <summary>A probe connector of its own (the program's, <see cref="Probes"/>, is one a process), detecting nothing yet.</summary>
        public static ISmartProbeConnector NewConnector()
        {
            return (ISmartProbeConnector)Activator.CreateInstance(typeof(CommonServicesProvider).Assembly.GetType("ElriLix.Geneva.Common.Services.ElectrodeConnectionManager", true),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { new NullLogger() }, null);
        }

        /// <summary>
        /// The given connector (or a new one) with the one simulated probe that the given simulation file presents (header line, then
        /// value;temperature lines), detected on COM5; the curves are written back after.
        /// </summary>
        public static ISmartProbeConnector DetectAlone(string file, ISmartProbeConnector connector = null)
        {
            var folder = NewFolder();
            for (int channel = 1; channel <= 20; channel++)
                File.WriteAllText(Path.Combine(folder, "CH" + channel + "_1.csv"), file);
            connector = connector ?? NewConnector();
            connector.StartElectrodeDetection(new[] { "COM5" });
            for (int i = 0; i < 300 && !connector.Any(); i++)
                Thread.Sleep(100);
            WriteCurves(2);
            Assert.True(connector.Any(), "the simulated probe is not detected");
            return connector;
        }

        public static ToutatisApplication CreateTitrationApplication()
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

        /// <summary>The application whose pH electrode is calibrated from two color-coded buffers.</summary>
        public static ToutatisApplication CreateElectrodeCalibrationApplication()
        {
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
            return application;
        }

        /// <summary>
        /// The Pt-Pt probe's file for <see cref="CreateKFApplication"/> (mV under the imposed current, one value each 0.5 s, looped): the
        /// dry cell at 80 mV, under the 100-mV end point, through the cell conditioning (23 s at least), then 4 s of water at 150 mV
        /// from 34 s, while the titration runs, then dry again.
        /// </summary>
        public static readonly string KFCurve = "PtPt;Simulated Pt-Pt\n" + string.Concat(Enumerable.Range(0, 120).Select(i => i >= 68 && i < 76 ? "150;22.4\n" : "80;22.4\n"));

        /// <summary>
        /// The KF application "Water" of the KF model (KF1121's 5-mL syringe): the water of a 1-g sample, in ppm, titrated with a
        /// 5-mg/mL reagent regulated at 100 mV on a Pt-Pt electrode under an imposed current.
        /// </summary>
        public static ToutatisApplication CreateKFApplication()
        {
            var application = new ToutatisApplication
            {
                Name = "Water",
                SyringeName = "5mL (Hamilton)",
                DataModelVersion = ToutatisApplication.CurrentDataModelVersion,
                Sample = new Sample { Name = "Oil", Amount = new Amount(1, AmountUnit.g) }
            };
            application.Titrants.Add(new Titrant { UsageId = "T1", SolutionName = "KF", SyringeId = SyringeId.One, NominalConcentration = new TitrantConcentration(5, TitrantUnit.mgPermL) });
            application.Electrodes.Add(new ElectrodeRequirement
            {
                UsageId = "E1",
                Selection = new ElectrodeSelectionParameters { MeasurementType = MeasureId.Current },
                Measurement = new PtPtMeasurementParameters { WorkingMode = PtPtWorkingMode.AlternatingImposedCurrent, ImposedCurrentValue = 1 }
            });
            var titration = new AnalysisTitrationMethod
            {
                Name = "KF titration",
                ActiveOnSampleAnalysis = true,
                TitrantUsageId = "T1",
                ElectrodeUsageId = "E1",
                StirrerSpeed = 20,
                MeasurementType = TitrationMeasurementType.mV,
                Addition = new KFAdditionParameters
                {
                    EndPoint = 100,
                    ProportionalBand = 100,
                    ProportionnalAction = 1,
                    IntegralAction = 1,
                    DriftThreshold = 20,
                    MaximumSpeedAddition = 5,
                    TitrationDuration = new Range { Minimum = 10, Maximum = 300 }
                },
                Detection = new KFDetectionParameters(),
                Calculation = new TitrationCalculationParameters()
            };
            titration.Calculation.Results.Add(new TitrationResultParameters { Name = "Water", EQPIndex = 0, Unit = ResultConcentrationUnit.ppm });
            application.Methods.Add(titration);
            return application;
        }

        /// <summary>The application whose titrant (0.1 mol/L) is calibrated against 10 mg of a 100 % standard (molar weight 204.2).</summary>
        public static ToutatisApplication CreateTitrantCalibrationApplication()
        {
            var application = CreateTitrationApplication();
            var standard = new StandardSolution("Standard", new Amount(10, AmountUnit.mg), new StandardConcentration(100, StandardConcentrationUnit.percent))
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
            application.Titrants[0].CalibrationMethod = calibration;
            return application;
        }

        /// <summary>
        /// The curves of the simulated pH probe: each worker that measures plays the next of two files, a titration curve
        /// from pH 3 through 7 to 11 ending on a buffer plateau, pH 10.01 in one file and 4.01 in the other (so that a
        /// titration finds its end point and two buffer measurements recognize two buffers, in whatever order); the channel
        /// given (0: none) is a conductivity probe.
        /// </summary>
        public static void WriteCurves(int conductivityChannel)
        {
            const string Curve = "3.0 3.1 3.2 3.3 3.5 3.7 4.0 4.4 5.0 6.0 7.5 9.0 10.0 10.5 10.8 11.0 11.1 11.2 11.3";
            WriteSimulation(conductivityChannel, Curve + Plateau("10.01"), Curve + Plateau("4.01"));
        }

        private static string Plateau(string pH)
        {
            return string.Concat(Enumerable.Repeat(" " + pH, 40));
        }

        /// <summary>
        /// Writes the simulation files that the simulated master of a new channel reads (CH{n}_*.csv): a pH probe
        /// (slope -59.16 mV/pH, offset 0 mV, pH iso 7) whose potential, at 25 °C, follows each file's pH values; on the
        /// conductivity channel a conductivity probe (cell constant 0.4 /cm).
        /// </summary>
        private static void WriteSimulation(int conductivityChannel, params string[] files)
        {
            var folder = NewFolder();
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
                    File.WriteAllText(Path.Combine(folder, string.Format(CultureInfo.InvariantCulture, "CH{0}_{1}.csv", channel, file + 1)),
                        channel == conductivityChannel ? "Conductivity;Simulated conductivity;0.4\n0.001413;25\n" : text.ToString());
                }
            }
        }

        /// <summary>The simulated probes' folder beside the program, emptied.</summary>
        private static string NewFolder()
        {
            var folder = Path.Combine(PathHelper.GetApplicationPath(), "Simulated data");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
