using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using Ninject;
using Xunit;

namespace Presenters.Tests
{
    /// <summary>
    /// The jobs of the data log, the settings check lists and applications actions, and the maintenance steps, driven
    /// by the keys of the instrument on the program's own screens.
    /// </summary>
    public class SettingsMaintenanceJobsTests
    {
        [Fact]
        public void DataLogDetailsShowTheSelectedResult()
        {
            NewDatabase();
            using (var program = new InstrumentProgram(DatabaseRepositories))
            {
                program.SaveSampleResult("S1", 7.01);
                program.Tap("tileDataLog");
                program.Press(Keys.F3);
                program.Press(Keys.F3);
                Assert.IsType<DataLogResultsViewPresenter>(program.Current);

                // Details, once the results are read.
                Assert.True(InstrumentProgram.PumpUntil(() =>
                {
                    program.Press(Keys.F3);
                    return program.Current is DataLogDetailPresenter;
                }));
            }
        }

        [Fact]
        public void SoundsTickedAreSaved()
        {
            using (var program = new InstrumentProgram())
            {
                var settings = program.Kernel.Get<ISystemSettingsProvider>();
                bool keyPress = settings.CurrentSettings.SoundKeyPress, information = settings.CurrentSettings.SoundInformation;
                program.Tap("tileSettings");
                program.Tap("tileSounds");

                program.Press(Keys.Right);
                program.Press(Keys.Down);
                program.Press(Keys.Down);
                program.Press(Keys.Down);
                program.Press(Keys.Left);
                program.Press(Keys.F3);

                Assert.IsType<SettingsPresenter>(program.Current);
                settings.Load();
                Assert.Equal(!keyPress, settings.CurrentSettings.SoundKeyPress);
                Assert.Equal(!information, settings.CurrentSettings.SoundInformation);
            }
        }

        [Fact]
        public void ApplicationTickedOnTheDeleteScreenIsDeleted()
        {
            NewDatabase();
            new ApplicationsSqlDataAccess(new NullLogger()).Save(new ToutatisApplication { Name = "Acidity" });

            using (var program = new InstrumentProgram(DatabaseRepositories))
            {
                // The main menu tells that the application was brought to the current data model.
                program.Press(Keys.F3);
                program.Tap("tileSettings");
                program.Tap("tileApplications");
                program.Press(Keys.Down);
                program.Press(Keys.Down);
                program.Press(Keys.Down);
                program.Press(Keys.F3);
                Assert.IsType<ApplicationSettingsDeletePresenter>(program.Current);

                program.Press(Keys.Right);
                program.Press(Keys.F3);
                Assert.True(InstrumentProgram.PumpUntil(() => program.View.IsBlockingMessageBoxDisplayed));
                program.Press(Keys.F3);

                Assert.IsType<ApplicationSettingsActionPresenter>(program.Current);
            }

            Assert.Null(new ApplicationsSqlDataAccess(new NullLogger()).GetApplicationByName("Acidity"));
        }

        [Fact]
        public void SyringeFilledByHandStopsOnStop()
        {
            using (var program = new InstrumentProgram())
            {
                // The first filling of the burette, as Program starts it.
                var burette = program.Kernel.Get<IBurette>();
                burette.Fill();
                Assert.True(InstrumentProgram.PumpUntil(() => burette.State == BuretteState.Idle));
                program.Tap("tileMaintenance");
                program.Tap("tileSyringeActivation");
                Assert.IsType<SyringeManualActivationPresenter>(program.Current);

                // The fill by hand starts (the simulated motor tells at its next status poll, 200 ms on, that it has stopped).
                var operations = new List<BuretteMessageOperation>();
                Action<BuretteMessage> record = message => operations.Add(message.Operation);
                Messenger.Default.Register(operations, record);
                program.Press(Keys.Down);
                Assert.Contains(BuretteMessageOperation.ManualFillStarted, operations);
                GC.KeepAlive(record);

                program.Press(Keys.Up);
                Assert.True(InstrumentProgram.PumpUntil(() => burette.State == BuretteState.Idle));
            }
        }

        [Fact]
        public void PumpCassetteReplacementGoesThroughItsSteps()
        {
            using (var program = new InstrumentProgram())
            {
                program.Tap("tileMaintenance");
                program.Tap("tilePumpCassetteReplace");
                var first = program.Current;
                Assert.IsType<PumpCassetteReplacementPresenter>(first);

                program.Press(Keys.F3);
                Assert.IsType<PumpCassetteReplacementPresenter>(program.Current);
                Assert.NotSame(first, program.Current);
                Assert.True(program.View.IsBlockingMessageBoxDisplayed);

                program.Press(Keys.F3);
                Assert.IsType<PumpCassetteReplacementPresenter>(program.Current);
                Assert.True(program.View.IsBlockingMessageBoxDisplayed);

                // Cancelled, the replacement starts anew the next time.
                program.Press(Keys.F1);
                Assert.True(program.View.IsBlockingMessageBoxDisplayed);
                program.Press(Keys.F3);
                Assert.IsType<MaintenancePresenter>(program.Current);
                program.Tap("tilePumpCassetteReplace");
                Assert.False(program.View.IsBlockingMessageBoxDisplayed);
            }
        }

        [Fact]
        public void MaintenanceTaskPeriodEditedComesBackToTheSchedule()
        {
            using (var program = new InstrumentProgram())
            {
                program.Kernel.Get<IMaintenanceScheduleProvider>().Load();
                var context = program.Kernel.Get<MaintenanceTaskEditorContext>();
                program.Tap("tileMaintenance");
                program.Tap("tileMaintenanceSchedule");
                Assert.IsType<MaintenanceSchedulePresenter>(program.Current);
                var tasks = (ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.EditProperty)program.Field("taskControl");
                int first = tasks.SelectedIndex;
                program.Press(Keys.Down);
                Assert.NotEqual(first, tasks.SelectedIndex);

                program.Press(Keys.F3);
                Assert.IsType<MaintenanceTaskEditorInputPresenter>(program.Current);
                int period = context.SelectedTask.Periodicity.Value + 1;
                ((INumericalInputView)program.View).Value = period;
                program.Press(Keys.F3);

                Assert.IsType<MaintenanceSchedulePresenter>(program.Current);
                Assert.Equal(period, context.SelectedTask.Periodicity.Value);
            }
        }

        [Fact]
        public void MaintenanceScheduleAndSummaryPrintOnThePrintKey()
        {
            string printer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterOutput.txt");
            using (var program = new InstrumentProgram())
            {
                program.Kernel.Get<IMaintenanceScheduleProvider>().Load();
                program.Tap("tileMaintenance");
                foreach (string tile in new[] { "tileMaintenanceSchedule", "tileMaintenanceSummary" })
                {
                    File.Delete(printer);
                    program.Tap(tile);
                    program.Press(Keys.F2);
                    Assert.True(InstrumentProgram.PumpUntil(() => File.Exists(printer) && File.ReadAllText(printer).Contains("NextMaintenance")), tile);
                    program.Press(Keys.F1);
                }
            }
        }

        [Fact]
        public void MaintenanceScheduleGuardedByThePasswordOpensOnTheRightOne()
        {
            using (var program = new InstrumentProgram())
            {
                var settings = program.Kernel.Get<ISystemSettingsProvider>().CurrentSettings;
                settings.SecurityMaintenanceScheduleAndSummary = true;
                settings.SecurityPassword = 1234;
                program.Kernel.Get<IMaintenanceScheduleProvider>().Load();
                program.Tap("tileMaintenance");
                program.Tap("tileMaintenanceSchedule");
                Assert.IsType<SystemSecurityPasswordCheckerPresenter>(program.Current);

                ((IPasswordInputView)program.View).Value = 1234;
                program.Press(Keys.F3);
                Assert.IsType<MaintenanceSchedulePresenter>(program.Current);
            }
        }

        [Fact]
        public void SyringeVerificationUntickedOnTheSecurityItemsAsksNoPassword()
        {
            using (var program = new InstrumentProgram())
            {
                var settings = program.Kernel.Get<ISystemSettingsProvider>();
                settings.CurrentSettings.SecuritySyringeVerification = true;
                program.Tap("tileSettings");
                program.Tap("tileSecurity");
                ((IPasswordInputView)program.View).Value = settings.CurrentSettings.SecurityPassword;
                program.Press(Keys.F3);
                program.Press(Keys.Down);
                program.Press(Keys.F3);
                Assert.IsType<SystemSecurityItemsListPresenter>(program.Current);

                // The eighth line, the syringe verification, unticked and saved.
                for (int line = 1; line < 8; line++)
                {
                    program.Press(Keys.Down);
                }

                program.Press(Keys.Right);
                program.Press(Keys.F3);
                settings.Load();
                Assert.False(settings.CurrentSettings.SecuritySyringeVerification);

                program.Press(Keys.Home);
                program.Tap("tileMaintenance");
                program.Tap("tileSyringeVerification");
                Assert.IsType<SyringeTestLicensePresenter>(program.Current);
            }
        }

        [Fact]
        public void SyringeTestBegunBehindTheLicenceLeadsFromTheSelectionToItsConfigurationRows()
        {
            using (var program = new InstrumentProgram(kernel => kernel.Rebind<ISmartProbeConnector>().ToConstant(SharedTests.SimulatedTitration.Probes.Value)))
            {
                // The syringe test configuration, loaded as Program.Main loads it.
                var configuration = program.Kernel.Get<ISyringeTestConfigurationProvider>();
                configuration.Load();
                program.Tap("tileMaintenance");
                // Behind the licence: the route that a valid licence takes to the syringe selection.
                typeof(NavigationManager).GetMethod("Navigate", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(program.Navigation, new object[] { new NavigationEventArgs(NavigationMode.Continue, NavigationProfile.SyringeVerificationSelection) });
                InstrumentProgram.Pump();
                Assert.IsType<SyringeSelectionPresenter>(program.Current);
                ((IListBoxSelectionView)program.View).ChoiceSelected = 0;
                program.Press(Keys.F3);
                Assert.IsType<SyringeTestStartPresenter>(program.Current);
                Assert.Equal(SyringeId.One, configuration.CurrentSettings.SyringeSelected);

                // The probe measures (the simulated one plays its values once a measuring step began): the start's checks
                // pass, the beaker's volume is shown, then the configuration.
                int measures = 0;
                ISmartProbe probe = SharedTests.SimulatedTitration.Probes.Value.First();
                probe.MeasureReceived += (sender, args) => measures++;
                probe.UseNextSimulationData();
                Assert.True(InstrumentProgram.PumpUntil(() => measures > 1));
                program.Press(Keys.F3);
                Assert.True(InstrumentProgram.PumpUntil(() => program.View.IsBlockingMessageBoxDisplayed));
                program.Press(Keys.F3);
                Assert.True(InstrumentProgram.PumpUntil(() => program.Current is BuretteTestConfigurationPresenter), program.Current.ToString());
                // Each kind of row opens its editor and returns with its value: a list, a whole number, a number of two decimals.
                SelectRow(program, row => row.Modifier is EnumPropertyModifier);
                program.Press(Keys.F3);
                Assert.IsType<SyringeConfigurationEditorEnumInputPresenter>(program.Current);
                program.Press(Keys.F3);
                Assert.IsType<BuretteTestConfigurationPresenter>(program.Current);
                Assert.Equal(SyringeTestMode.PartiallyAutomated, configuration.CurrentSettings.TestMode);
                SelectRow(program, row => row.Modifier is IntegerPropertyModifier);
                program.Press(Keys.F3);
                ((INumericalInputView)program.View).Value = 2;
                program.Press(Keys.F3);
                Assert.IsType<BuretteTestConfigurationPresenter>(program.Current);
                Assert.Equal(2, configuration.CurrentSettings.NoOfVolumes);
                SelectRow(program, row => row.Modifier.TextValue == "0.07");
                program.Press(Keys.F3);
                Assert.Equal(0.07, ((INumericalInputView)program.View).Value);
                program.Press(Keys.F3);
                Assert.Equal(0.07, configuration.CurrentSettings.RandonErrorLimitInPercent);
            }
        }

        private static void SelectRow(InstrumentProgram program, Predicate<EditableProperty> match)
        {
            var rows = (List<PropertiesGroup>)typeof(BuretteTestConfigurationPresenter)
                .GetField("_syringeTestProperties", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(program.Current);
            ((IConfigureSyringeTestParametersView)program.View).SelectItem(0, rows[0].FindIndex(match));
            InstrumentProgram.Pump();
        }

        private static void NewDatabase()
        {
            string database = Path.Combine(PathParameters.ToutatisDatabaseFolder, PathParameters.ToutatisDatabaseFileName);
            if (File.Exists(database))
            {
                File.Delete(database);
            }

            Assert.True(new DatabaseVersionManager(new NullLogger()).UpdateDatabaseToLastVersion());
        }

        /// <summary>The applications and results of the database, as Program binds them on the device.</summary>
        internal static void DatabaseRepositories(IKernel kernel)
        {
            kernel.Rebind<IApplicationsRepository>().To<ApplicationsCacheAccess>().InSingletonScope()
                .WithConstructorArgument("repository", kernel.Get<ApplicationsSqlDataAccess>());
            kernel.Rebind<IResultsRepository>().To<ResultsCacheAccess>().InSingletonScope()
                .WithConstructorArgument("repository", kernel.Get<ResultsSqlDataAccess>());
        }
    }
}
