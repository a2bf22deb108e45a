/*
 * Runs whole analyses through the sequencer on the instruments from Instruments.Compose, with a
 * handler that answers each AnalysisState the run stops at, and checks the outcome: an end point
 * not found, the start volume of a sample after a cut fill, and the probe offered for calibration.
 * The last two tests reach the result and equation computing classes by reflection, through their
 * full type names in the sequencer's assembly, to check each result unit with worked numbers and
 * an equation with doubled brackets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;
using Ninject;
using Xunit;

namespace Business.Tests
{
    /// <summary>
    /// Analyses whose data the program got wrong: a curve without an end point, the probe offered for a requirement, the
    /// result's unit.
    /// </summary>
    public class AnalysisFaultsTests
    {
        [Fact]
        public void TitrationWithoutEndPointReachesItsResultWithTheEndPointNotFound()
        {
            // The application is saved in the kernel's repository and set as the run's application
            // before the sequencer is taken from the same kernel.
            var kernel = Instruments.Compose();
            var application = SequencerTests.CreateTitrationApplication();
            var titration = (AnalysisTitrationMethod)application.Methods[0];
            ((EPDetectionParameters)titration.Detection).EPOrdinates = new List<double> { 13.0 };
            // With the single end-point ordinate at 13.0 and the added volume capped at 0.5, the
            // titration is expected to stop on its maximum volume without meeting an end point.
            titration.Addition.StopMode.MaximumVolume = 0.5;
            kernel.Get<IApplicationsRepository>().Save(application);
            kernel.Get<RunContext>().Application = application;
            var sequencer = kernel.Get<SampleAnalysisSequencer>();
            TitrationResult result = null;

            Instruments.Run(kernel, sequencer, () => sequencer.StartAnalysis(application), state =>
            {
                // Start is answered with Select, the result with Exit and every other state with
                // null; Run goes on until Terminate.
                switch (state)
                {
                    case AnalysisState.Start:
                        return UserChoice.Select;
                    case AnalysisState.SampleAnalysisResult:
                        // The two Single calls require exactly one result set holding exactly one
                        // result.
                        result = (TitrationResult)sequencer.Result.AnalysisResults.Final.Single().Single();
                        return UserChoice.Exit;
                    default:
                        return null;
                }
            }, AnalysisState.Terminate);

            Assert.Equal(EquivalencePoint.States.NotDetected, result.EquivalencePoint.Status);
            Assert.True(result.Alarms.HasFlag(ResultAlarms.EquivalencePointNotFound));
        }

        [Fact]
        public void NextSampleAfterAFillCutByAStopCountsItsVolumeFromZero()
        {
            var kernel = Instruments.Compose();
            var burette = kernel.Get<IBurette>();
            var application = SequencerTests.CreateTitrationApplication();
            kernel.Get<IApplicationsRepository>().Save(application);
            kernel.Get<RunContext>().Application = application;
            var sequencer = kernel.Get<SampleAnalysisSequencer>();
            var curves = new List<ResultCurve>();
            // The fill at the first titration's end is stopped: the next sample's preparation finds the syringe idle but not filled.
            Action<BuretteMessage> stop = m => { if (m.Operation == BuretteMessageOperation.FillStarted) burette.StopOperation(); };
            Messenger.Default.Register(burette, stop);

            Instruments.Run(kernel, sequencer, () => sequencer.StartAnalysis(application), state =>
            {
                switch (state)
                {
                    case AnalysisState.Start:
                        return UserChoice.Select;
                    case AnalysisState.SampleAnalysisResult:
                        // Unregistered at the first result so no later fill is stopped.
                        Messenger.Default.Unregister(burette, stop);
                        curves.Add(sequencer.Result.AnalysisResults.Final.Single().Curve);
                        return UserChoice.Next;
                    case AnalysisState.Continue:
                        // NewSample is chosen until two curves are collected, then Exit ends the
                        // run.
                        return curves.Count < 2 ? UserChoice.NewSample : UserChoice.Exit;
                    default:
                        return null;
                }
            }, AnalysisState.Terminate);

            Assert.Equal(2, curves.Count);
            // The second curve must start at volume 0, not carry on from what the cut fill left.
            Assert.Equal(0, curves[1].Volumes.First(), 6);
        }

        [Fact]
        public void ElectrodeCalibrationOffersOnlyTheProbeOfTheRequiredKind()
        {
            var kernel = Instruments.Compose();
            var application = SequencerTests.CreateTitrationApplication();
            // A pH buffer set gives the first electrode a pH calibration, so only the probe whose
            // ParameterId is pH may be offered.
            application.Electrodes[0].Calibration = new pHCalibrationParameters { BufferSet = pHBufferSet.Colored };

            var offered = ElectrodeResolver.SelectElectrodesToCalibrate(new[] { application }, kernel.Get<ISmartProbeConnector>());

            Assert.Equal(ParameterId.pH, offered.Single().CalibrableSmartProbe.ParameterId);
        }

        /// <summary>
        /// The results of a titration as the titration worker computes them (TitrationResultComputer), end point at V mL: 0.1 mol/L
        /// titrant into a 10 mL or 1 g sample (molar weight 60.05), and KF, 5 mg/mL of water into 1 g.
        /// </summary>
        [Theory]
        [InlineData(ResultConcentrationUnit.molPerL, 10, AmountUnit.mL, 0.01)]
        [InlineData(ResultConcentrationUnit.mmolPerL, 10, AmountUnit.mL, 10)]
        [InlineData(ResultConcentrationUnit.eqPerL, 10, AmountUnit.mL, 0.01)]
        [InlineData(ResultConcentrationUnit.gPerL, 10, AmountUnit.mL, 0.6005)]
        [InlineData(ResultConcentrationUnit.mmol, 10, AmountUnit.mL, 0.1)]
        [InlineData(ResultConcentrationUnit.mg, 10, AmountUnit.mL, 6.005)]
        [InlineData(ResultConcentrationUnit.mgPerKg, 1, AmountUnit.g, 6005)]
        [InlineData(ResultConcentrationUnit.percent, 1, AmountUnit.g, 0.6005)]
        [InlineData(ResultConcentrationUnit.ppm, 1, AmountUnit.g, 240 / 0.048, true)]
        public void ResultIsComputedInItsUnit(ResultConcentrationUnit unit, double amount, AmountUnit amountUnit, double perEndPointVolume, bool kf = false)
        {
            // End-point volume 0.5 mL, or 0.048 mL for the KF row; the expected value is the row's
            // per-mL figure times it. For example mg: 0.1 mmol/mL × 60.05 mg/mmol = 6.005 mg per
            // mL, so 3.0025 mg; mgPerKg in 1 g: 6005 per mL, so 3002.5; ppm: 5 mg/mL × 0.048 mL =
            // 0.24 mg in 1 g, so 240.
            double volume = kf ? 0.048 : 0.5;
            var titrant = new Titrant { UsageId = "T1", NominalConcentration = kf ? new TitrantConcentration(5, TitrantUnit.mgPermL) : new TitrantConcentration(0.1, TitrantUnit.molPerL) };
            var titration = new AnalysisTitrationMethod { TitrantUsageId = "T1", Calculation = new TitrationCalculationParameters() };
            titration.Detection = kf ? (DetectionParameters)new KFDetectionParameters() : new EPDetectionParameters();
            // EQPIndex 0 ties the result to the accepted end point below, and TitrantUsageId T1
            // ties the method to the titrant above.
            titration.Calculation.Results.Add(new TitrationResultParameters { Name = "Result", EQPIndex = 0, Unit = unit, MolarWeight = 60.05 });
            var endPoint = new EquivalencePoint(new Volume(volume, VolumeUnit.mL), new Voltage(0), new Celsius(25), new Duration(1, DurationUnit.s)) { EQPIndex = 0, Status = EquivalencePoint.States.Accepted };

            // ComputeResults is found by name and invoked as a static method, hence the null
            // target; the argument array must match its parameters in order and type.
            var results = (IEnumerable<OperationResult>)typeof(SampleAnalysisSequencer).Assembly.GetType("ElriLix.Geneva.Toutatis.WinCE.Business.Processes.TitrationResultComputer", true)
                .GetMethod("ComputeResults").Invoke(null, new object[] { new Sample { Name = "Sample", Amount = new Amount(amount, amountUnit) }, titration, new List<EquivalencePoint> { endPoint },
                    ResultAlarms.None, new Duration(1, DurationUnit.s), new Celsius(25), new Volume(volume), new TitrantConcentrationManager(null, new[] { titrant }), SampleAnalysisType.Sample, null, new ElriLix.Geneva.WinCE.Tools.NullLogger() });

            var result = ((TitrationResult)results.Single()).Result;
            Assert.Equal(unit, result.Unit);
            Assert.Equal(perEndPointVolume * volume, result.Value, 6);
        }

        [Fact]
        public void EquationWithDoubledBracketsIsComputed()
        {
            var computerType = typeof(SampleAnalysisSequencer).Assembly.GetType("ElriLix.Geneva.Toutatis.WinCE.Business.Processes.EquationResultComputer", true);
            // The constructor arguments are passed by position; the empty result and end-point
            // lists leave only the literal expression to compute.
            var computer = Activator.CreateInstance(computerType, new List<TitrationResult>(), new List<EquivalencePoint>(), 0.1, new Amount(10, AmountUnit.mL));
            // Invoke writes by-reference arguments back into this array, so the computed value of
            // (2+3)*2 = 10 is read from slot 2 after the call.
            var arguments = new object[] { "((2+3))*2", 1.0, null, null };

            Assert.True((bool)computerType.GetMethod("Compute").Invoke(computer, arguments));
            Assert.Equal(10.0, (double)arguments[2], 6);
        }
    }
}
