using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using Ninject;
using Xunit;

namespace Business.Tests
{
    /// <summary>
    /// Analyses whose data the program got wrong: a curve without an end point, the probe offered for a requirement.
    /// </summary>
    public class AnalysisFaultsTests
    {
        [Fact]
        public void TitrationWithoutEndPointReachesItsResultWithTheEndPointNotFound()
        {
            var kernel = Instruments.Compose();
            var application = SequencerTests.CreateTitrationApplication();
            var titration = (AnalysisTitrationMethod)application.Methods[0];
            ((EPDetectionParameters)titration.Detection).EPOrdinates = new List<double> { 13.0 };
            titration.Addition.StopMode.MaximumVolume = 0.5;
            kernel.Get<IApplicationsRepository>().Save(application);
            kernel.Get<RunContext>().Application = application;
            var sequencer = kernel.Get<SampleAnalysisSequencer>();
            TitrationResult result = null;

            Instruments.Run(kernel, sequencer, () => sequencer.StartAnalysis(application), state =>
            {
                switch (state)
                {
                    case AnalysisState.Start:
                        return UserChoice.Select;
                    case AnalysisState.SampleAnalysisResult:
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
        public void ElectrodeCalibrationOffersOnlyTheProbeOfTheRequiredKind()
        {
            var kernel = Instruments.Compose();
            var application = SequencerTests.CreateTitrationApplication();
            application.Electrodes[0].Calibration = new pHCalibrationParameters { BufferSet = pHBufferSet.Colored };

            var offered = ElectrodeResolver.SelectElectrodesToCalibrate(new[] { application }, kernel.Get<ISmartProbeConnector>());

            Assert.Equal(ParameterId.pH, offered.Single().CalibrableSmartProbe.ParameterId);
        }
    }
}
