/*
 * Starts the instrument program on a new database, with the simulated probes and a filled burette,
 * and runs whole jobs through the main menu. It waits with CalibrationJobsTests.WaitFor and
 * InstrumentProgram.PumpUntil. StartWith prepares the program. RunToItsResult walks an analysis
 * from the run start screen through its result and continue screens back to the main menu, then
 * waits for the sequencer to stop. The USB tests create the stick folder under the device's Hard
 * Disk path, call USBDetector.UpdateConnectionState after each change to it, and delete it in
 * finally.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Network.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using Ninject;
using SharedTests;
using Xunit;

namespace Presenters.Tests
{
    /// <summary>
    /// The run jobs of the main menu on the normal start (database, PC link, the simulated probes on COM3 and COM4):
    /// applications imported from the USB stick, a sample titration from its tile to its result, the PC's RunMethod.
    /// </summary>
    public class RunJobsTests
    {
        [Fact]
        public void ApplicationsExportedToTheStickAreImportedFromTheMainMenu()
        {
            var stick = PathHelper.DevicePath(@"\Hard Disk");
            Directory.CreateDirectory(stick);
            USBDetector.UpdateConnectionState();
            // The export runs while the stick is present and must report no error. The folder is
            // then renamed so that the program starts without a stick.
            Assert.True(string.IsNullOrEmpty(new ApplicationExportManager(new NullLogger()).Export(new[] { Application() }).Error));
            Directory.Move(stick, stick + " (out)");
            USBDetector.UpdateConnectionState();
            try
            {
                using (var program = StartWith())
                {
                    // Moving the folder back after start makes the stick appear while the program
                    // runs, and the import screen is then awaited.
                    Directory.Move(stick + " (out)", stick);
                    USBDetector.UpdateConnectionState();
                    CalibrationJobsTests.WaitFor<ApplicationImportPresenter>(program);
                    program.Press(Keys.Right);
                    program.Press(Keys.F3);
                    // F3 after Right must bring up the import's blocking report, and the second F3
                    // answers it.
                    Assert.True(InstrumentProgram.PumpUntil(() => program.View.IsBlockingMessageBoxDisplayed), "the import's report");
                    program.Press(Keys.F3);

                    CalibrationJobsTests.WaitFor<MainPresenter>(program);
                    // The database started with no applications, so Acidity must be the only one
                    // after the import.
                    Assert.Equal(new[] { "Acidity" }, program.Kernel.Get<IApplicationsRepository>().AllItems.Select(a => a.Name));
                }
            }
            finally
            {
                // Whichever name the folder has at the end is deleted, so a failure before the
                // move back still removes it.
                Directory.Delete(Directory.Exists(stick) ? stick : stick + " (out)", true);
                USBDetector.UpdateConnectionState();
            }
        }

        [Fact]
        public void SampleTitrationStartedFromItsTileReachesItsResult()
        {
            // A stick in, the raw data of earlier runs dropped: the run's raw data files go to the stick, named by their first lines.
            var stick = PathHelper.DevicePath(@"\Hard Disk");
            Directory.CreateDirectory(stick);
            USBDetector.UpdateConnectionState();
            if (Directory.Exists("TempRawData"))
            {
                Directory.Delete("TempRawData", true);
            }

            try
            {
                using (var program = StartWith(Application()))
                {
                    var results = program.Kernel.Get<IResultsRepository>();
                    results.Filter = new FilterInformation { ResultType = ResultType.SampleAnalysis, ApplicationName = "Acidity", DateFilterType = DateFilterType.Today };
                    // Today's saved sample results are counted first, so the check expects one
                    // more rather than exactly one.
                    int saved = results.GetToutatisResultsAccordingFilter(true).Count();

                    program.Tap("tileApplication0");
                    RunToItsResult(program);
                    Assert.Equal(saved + 1, results.GetToutatisResultsAccordingFilter(true).Count());
                    // The wait looks for files starting with "log2 " anywhere below the raw data
                    // folder.
                    Assert.True(InstrumentProgram.PumpUntil(() => Directory.Exists(PathParameters.HardDiskRawDataFolder) && Directory.GetFiles(PathParameters.HardDiskRawDataFolder, "log2 *", SearchOption.AllDirectories).Any()));
                    // No file name may contain a carriage return, which a name taken from a file's
                    // first line could carry.
                    Assert.All(Directory.GetFiles(PathParameters.HardDiskRawDataFolder, "*", SearchOption.AllDirectories), file => Assert.DoesNotContain("\r", Path.GetFileName(file)));
                }
            }
            finally
            {
                Directory.Delete(stick, true);
                USBDetector.UpdateConnectionState();
            }
        }

        [Fact]
        public void HomeOnTheRunStartScreenEndsTheRunOnTheMainMenu()
        {
            using (var program = StartWith(Application()))
            {
                program.Tap("tileApplication0");
                CalibrationJobsTests.WaitFor<RunStartPresenter>(program);
                // The sequencer is read before Home and polled afterwards until it stops.
                var sequencer = program.Kernel.Get<RunContext>().AnalysisSequencer;
                program.Press(Keys.Home);
                CalibrationJobsTests.WaitFor<MainPresenter>(program);
                Assert.True(InstrumentProgram.PumpUntil(() => !sequencer.IsRunning));
            }
        }

        [Fact]
        public void WeighedSampleIsWeighedAfterItsTitration()
        {
            var application = Application();
            // A sample amount of 1 g sets up the weight input screen that the callback expects and
            // answers with 1.5.
            application.Sample.Amount = new Amount(1, AmountUnit.g, Resolution.TwoDecimals);
            using (var program = StartWith(application))
            {
                program.Tap("tileApplication0");
                RunToItsResult(program, () =>
                {
                    CalibrationJobsTests.WaitFor<RunSampleWeightInputPresenter>(program);
                    ((INumericalInputView)program.View).Value = 1.5;
                    program.Press(Keys.F3);
                });
                var results = program.Kernel.Get<IResultsRepository>();
                results.Filter = new FilterInformation { ResultType = ResultType.SampleAnalysis, ApplicationName = "Acidity", DateFilterType = DateFilterType.Today };
                // Single holds because the new database has only this run's result for today.
                Assert.Equal(1.5, results.GetToutatisResultsAccordingFilter(true).Single().AnalysisResults.Final.Solution.Amount.Value);
            }
        }

        [Fact]
        public void SampleInMilligramsWeighedByDifferenceOnABalanceInGramsTakesThePositiveWeight()
        {
            var application = Application();
            application.Sample.Amount = new Amount(500, AmountUnit.mg, Resolution.TwoDecimals);
            using (var program = StartWith(application))
            {
                // The balance is switched on in the current settings before the tile is tapped.
                program.Kernel.Get<ISystemSettingsProvider>().CurrentSettings.Balance = true;
                program.Tap("tileApplication0");
                RunToItsResult(program, () =>
                {
                    CalibrationJobsTests.WaitFor<RunSampleWeightInputPresenter>(program);
                    // The balance's reading once the sample is taken off it: -0.512 g.
                    var balance = program.Kernel.Get<IWeightProvider>();
                    // The event's private backing delegate is read and invoked directly, as if the
                    // balance had sent a reading. Invoking it throws if no handler is attached.
                    var weightReceived = (System.EventHandler<WeightReceivedEventArgs>)balance.GetType().GetField("WeightReceived", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(balance);
                    weightReceived(balance, new WeightReceivedEventArgs { BalanceConnectionStatus = BalanceStatus.Connected, WeightMagnitude = new Weight(-0.512, WeightUnit.g) });
                    // A reading of -0.512 g for a sample in mg is expected as 512: the sign is
                    // dropped and the value scaled by 1000.
                    Assert.True(InstrumentProgram.PumpUntil(() => ((INumericalInputView)program.View).Value == 512), ((INumericalInputView)program.View).Value + " mg");
                    program.Press(Keys.F3);
                });
            }
        }

        [Fact]
        public void AnalysisWhoseElectrodeIsNotConnectedNamesIt()
        {
            var application = Application();
            // The test expects that no connected electrode offers measurement type Current, so the
            // run stops on ErrorPresenter.
            application.Electrodes[0].Selection.MeasurementType = MeasureId.Current;
            using (var program = StartWith(application))
            {
                program.Tap("tileApplication0");
                CalibrationJobsTests.WaitFor<ErrorPresenter>(program);
                string message = program.Kernel.Get<RunContext>().ErrorMessage;
                Assert.StartsWith("Electrode Current needed", message);
                // The message must contain no "{", so no format brace is left unfilled.
                Assert.DoesNotContain("{", message);
            }
        }

        [Fact]
        public void RunMethodFromAPcClientStartsTheAnalysis()
        {
            using (var program = StartWith(Application()))
            {
                var client = new MessageClient();
                var answers = new System.Collections.Generic.List<string>();
                client.MessageReceived += (s, e) => answers.Add(e.MessageString);
                // The client connects to the program's own message server at its listening address
                // and port.
                Assert.True(client.Connect(MessageServer.ListeningAddress, MessageServer.ListeningPort));
                try
                {
                    Assert.True(client.Send(ExternalCommandParser.BuildMessage<string>(ExternalCommandType.RunMethod, "Acidity")));
                    RunToItsResult(program);
                    // First throws if no CommandExecuteSucceed answer arrived during the run.
                    string reply = answers.First(a => ExternalCommandParser.GetCommandType(a) == ExternalCommandType.CommandExecuteSucceed);
                    Assert.True(ExternalCommandParser.GetObject<bool>(reply));
                }
                finally
                {
                    client.DisConnect();
                }
            }
        }

        /// <summary>The titration application "Acidity" as a PC makes it.</summary>
        private static ToutatisApplication Application()
        {
            var application = SimulatedTitration.CreateTitrationApplication();
            // The PC-made application is stamped with the current data model version before it
            // goes into the database.
            application.DataModelVersion = ToutatisApplication.CurrentDataModelVersion;
            return application;
        }

        /// <summary>The program on the main menu of its normal start (burette filled, probes detected), on a new database holding the given applications.</summary>
        internal static InstrumentProgram StartWith(params ToutatisApplication[] applications)
        {
            return StartWith(SimulatedTitration.Probes.Value, null, applications);
        }

        /// <summary>The same with the probes given, as the model given (null: the program's own).</summary>
        internal static InstrumentProgram StartWith(ISmartProbeConnector probes, string model, params ToutatisApplication[] applications)
        {
            // The database is written before the program is made, so the program opens it already
            // holding these applications.
            InstrumentProgram.NewDatabase(applications);
            var program = new InstrumentProgram(kernel =>
            {
                // The rebinding runs in the callback given to InstrumentProgram, and
                // IModelParameters is replaced only when a model is given.
                kernel.Rebind<ISmartProbeConnector>().ToConstant(probes);
                if (model != null)
                {
                    kernel.Rebind<IModelParameters>().ToConstant(ModelParameters.CreateFromModel(model));
                }
            }, false);
            program.Kernel.Get<IBurette>().Fill();
            return program;
        }

        /// <summary>Starts the analysis from the run start screen (right soft key), answers the screens before its result (if given), then leaves its result (Home) and waits for its thread's end (one run at a time).</summary>
        private static void RunToItsResult(InstrumentProgram program, System.Action beforeResult = null)
        {
            CalibrationJobsTests.WaitFor<RunStartPresenter>(program);
            program.Press(Keys.F3);
            if (beforeResult != null)
            {
                beforeResult();
            }

            // If beforeResult does not carry the run to its result, this wait is where the run
            // stalls.
            CalibrationJobsTests.WaitFor<RunApplicationResultPresenter>(program);
            // The sequencer is taken while the run still holds it, so the final wait watches this
            // run's thread.
            var sequencer = program.Kernel.Get<RunContext>().AnalysisSequencer;
            program.Press(Keys.F3);
            CalibrationJobsTests.WaitFor<RunContinuePresenter>(program);
            program.Press(Keys.Home);
            CalibrationJobsTests.WaitFor<MainPresenter>(program);
            // Waiting until the sequencer stops keeps a following run from starting while this one
            // is still running.
            Assert.True(InstrumentProgram.PumpUntil(() => !sequencer.IsRunning));
        }
    }
}
