/*
 * Drives the data log, settings, applications, maintenance and syringe-test screens of
 * InstrumentProgram with the instrument's keys, then checks the current presenter, reloaded
 * settings, the database, printer output, thread state or screen layout. Tests that need stored
 * data first rebuild the database with NewDatabase and bind cache-over-SQL repositories through
 * DatabaseRepositories or a similar kernel action. Private presenter and view fields are read by
 * reflection, either directly or through program.Field, to find rows, buttons and threads.
 * Asynchronous work is awaited with InstrumentProgram.PumpUntil, which polls a condition.
 * ContinueBehindTheLicence calls the navigation manager's private Navigate to open screens that
 * the licence would otherwise gate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using Ninject;
using Renvaren.UIElements.Controls;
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
            // The database file is deleted and rebuilt to its last version, so the program starts
            // from empty tables.
            NewDatabase();
            using (var program = new InstrumentProgram(DatabaseRepositories))
            {
                // The one stored result, which the results view lists and the details show.
                program.SaveSampleResult("S1", 7.01);
                program.Tap("tileDataLog");
                // The first F3 leaves the data log for its filter, and the second shows the
                // filtered results.
                program.Press(Keys.F3);
                program.Press(Keys.F3);
                Assert.IsType<DataLogResultsViewPresenter>(program.Current);

                // Details, once the results are read.
                Assert.True(InstrumentProgram.PumpUntil(() =>
                {
                    // F3 is pressed on each poll until the details presenter is current, so the
                    // test does not depend on when the results list is filled.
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
                // Both flags are remembered so the check can expect each one inverted, whatever
                // the starting settings are.
                bool keyPress = settings.CurrentSettings.SoundKeyPress, information = settings.CurrentSettings.SoundInformation;
                program.Tap("tileSettings");
                program.Tap("tileSounds");

                // Right on the first line and Left three lines down each flip one box, the two
                // that the assertions expect inverted. F3 then saves and returns to the settings
                // menu.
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
        public void OperatorSelectedStaysSelectedAtTheNextStart()
        {
            InstrumentProgram.NewDatabase();
            // Users go through a singleton cache over the SQL access, so a user saved here is
            // written to the database that the second program reads.
            Action<IKernel> users = kernel => kernel.Rebind<IUsersRepository>().To<UsersCacheAccess>()
                .InSingletonScope().WithConstructorArgument("repository", kernel.Get<UsersSqlDataAccess>());
            using (var program = new InstrumentProgram(users))
            {
                program.Kernel.Get<IUsersRepository>().Save(new User("Anna"));
                var settings = program.Kernel.Get<ISystemSettingsProvider>();
                // Single holds because the database was just rebuilt with no users before Anna was
                // saved.
                settings.CurrentSettings.SelectedUser = program.Kernel.Get<IUsersRepository>().AllItems.Single();
                settings.Save();
            }

            // A second program with a new kernel can only see Anna if the selection was stored by
            // settings.Save.
            using (var program = new InstrumentProgram(users))
            {
                Assert.Equal("Anna", program.Kernel.Get<ISystemSettingsProvider>().CurrentSettings.SelectedUser.Name);
            }
        }

        [Fact]
        public void ApplicationTickedOnTheDeleteScreenIsDeleted()
        {
            NewDatabase();
            // The application is written straight to the SQL access before the program starts, so
            // the program finds it in the database.
            new ApplicationsSqlDataAccess(new NullLogger()).Save(new ToutatisApplication { Name = "Acidity" });

            using (var program = new InstrumentProgram(DatabaseRepositories))
            {
                // The main menu tells that the application was brought to the current data model.
                program.Press(Keys.F3);
                program.Tap("tileSettings");
                program.Tap("tileApplications");
                // Three Downs move from the first action of the applications menu to the one that
                // opens the delete screen.
                program.Press(Keys.Down);
                program.Press(Keys.Down);
                program.Press(Keys.Down);
                program.Press(Keys.F3);
                Assert.IsType<ApplicationSettingsDeletePresenter>(program.Current);

                // Right ticks the one listed application, and F3 asks for the deletion.
                program.Press(Keys.Right);
                program.Press(Keys.F3);
                // The message box is waited for because it appears only after the deletion has
                // run.
                Assert.True(InstrumentProgram.PumpUntil(() => program.View.IsBlockingMessageBoxDisplayed));
                program.Press(Keys.F3);

                Assert.IsType<ApplicationSettingsActionPresenter>(program.Current);
            }

            // Once the program is disposed, a fresh SQL read must find no application by that
            // name.
            Assert.Null(new ApplicationsSqlDataAccess(new NullLogger()).GetApplicationByName("Acidity"));
        }

        [Fact]
        public void SyringeFilledByHandStopsOnStop()
        {
            using (var program = new InstrumentProgram())
            {
                // The first filling of the burette, as Program starts it.
                var burette = program.Kernel.Get<IBurette>();
                // The burette is filled and given time to return to Idle, as the manual activation
                // screen expects an idle burette.
                burette.Fill();
                Assert.True(InstrumentProgram.PumpUntil(() => burette.State == BuretteState.Idle));
                program.Tap("tileMaintenance");
                program.Tap("tileSyringeActivation");
                Assert.IsType<SyringeManualActivationPresenter>(program.Current);

                // The fill by hand starts (the simulated motor tells at its next status poll, 200 ms on, that it has stopped).
                var operations = new List<BuretteMessageOperation>();
                Action<BuretteMessage> record = message => operations.Add(message.Operation);
                // The operations list is the registration's recipient, and GC.KeepAlive keeps the
                // delegate reachable until after the assertion.
                Messenger.Default.Register(operations, record);
                // Down starts the fill by hand, which the recorded ManualFillStarted message
                // confirms.
                program.Press(Keys.Down);
                Assert.Contains(BuretteMessageOperation.ManualFillStarted, operations);
                GC.KeepAlive(record);

                // Up stops the motor, and the burette must come back to Idle.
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
                // The first presenter is kept so the check can tell that F3 moves to a new
                // replacement step and not the same instance.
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
                // No message box on reopening shows that the cancelled replacement starts again
                // from its first step.
                Assert.False(program.View.IsBlockingMessageBoxDisplayed);
            }
        }

        [Fact]
        public void MaintenanceTaskPeriodEditedComesBackToTheSchedule()
        {
            using (var program = new InstrumentProgram())
            {
                // The schedule is loaded before the screens open, as they read its tasks.
                program.Kernel.Get<IMaintenanceScheduleProvider>().Load();
                // The context is taken from the kernel before navigation, and the assertions read
                // SelectedTask from it. The test therefore relies on the screens using this same
                // instance.
                var context = program.Kernel.Get<MaintenanceTaskEditorContext>();
                program.Tap("tileMaintenance");
                program.Tap("tileMaintenanceSchedule");
                Assert.IsType<MaintenanceSchedulePresenter>(program.Current);
                // program.Field reads the view's task list control, whose SelectedIndex must move
                // on Down.
                var tasks = (ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.EditProperty)program.Field("taskControl");
                int first = tasks.SelectedIndex;
                program.Press(Keys.Down);
                Assert.NotEqual(first, tasks.SelectedIndex);

                program.Press(Keys.F3);
                Assert.IsType<MaintenanceTaskEditorInputPresenter>(program.Current);
                // Adding one to the current period guarantees a value that differs from the stored
                // one.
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
            // The printer's output is a text file in the test's base directory.
            string printer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterOutput.txt");
            using (var program = new InstrumentProgram())
            {
                program.Kernel.Get<IMaintenanceScheduleProvider>().Load();
                program.Tap("tileMaintenance");
                foreach (string tile in new[] { "tileMaintenanceSchedule", "tileMaintenanceSummary" })
                {
                    // The file is deleted before each tile, so the check sees only the print of
                    // that screen.
                    File.Delete(printer);
                    program.Tap(tile);
                    program.Press(Keys.F2);
                    // Polls until the print contains "NextMaintenance". The tile name is given as
                    // the failure message.
                    Assert.True(InstrumentProgram.PumpUntil(() => File.Exists(printer) && File.ReadAllText(printer).Contains("NextMaintenance")), tile);
                    // F1 returns to the maintenance menu for the next tile.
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
                // The schedule is guarded and the password set to 1234 in memory, so the checker
                // screen appears and accepts 1234.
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

                // Right unticks the line and F3 saves, and Load reads the saved setting back.
                program.Press(Keys.Right);
                program.Press(Keys.F3);
                settings.Load();
                Assert.False(settings.CurrentSettings.SecuritySyringeVerification);

                // With the item unticked, the syringe verification tile leads straight to the
                // licence screen, with no password checker before it.
                program.Press(Keys.Home);
                program.Tap("tileMaintenance");
                program.Tap("tileSyringeVerification");
                Assert.IsType<SyringeTestLicensePresenter>(program.Current);
            }
        }

        [Fact]
        public void SyringeTestBegunBehindTheLicenceRunsFromTheSelectionAndSavesTheResultOfTheTypedWeights()
        {
            InstrumentProgram.NewDatabase();
            // The smart probe connector is bound to the simulated probes.
            using (var program = new InstrumentProgram(kernel => kernel.Rebind<ISmartProbeConnector>().ToConstant(SharedTests.SimulatedTitration.Probes.Value), false))
            {
                // The syringe test configuration loaded and the burette filled, as Program.Main does: two replicates, the water temperature typed.
                var configuration = program.Kernel.Get<ISyringeTestConfigurationProvider>();
                configuration.Load();
                configuration.CurrentSettings.NoOfReplicates = 2;
                configuration.CurrentSettings.TempMode = SyringeTemperatureMode.Manual;
                program.Kernel.Get<IBurette>().Fill();
                program.Tap("tileMaintenance");
                // Behind the licence: the route that a valid licence takes to the syringe selection.
                ContinueBehindTheLicence(program, NavigationProfile.SyringeVerificationSelection);
                InstrumentProgram.Pump();
                Assert.IsType<SyringeSelectionPresenter>(program.Current);
                ((IListBoxSelectionView)program.View).ChoiceSelected = 0;
                program.Press(Keys.F3);
                Assert.IsType<SyringeTestStartPresenter>(program.Current);
                // Choice 0 selects syringe one in the test configuration.
                Assert.Equal(SyringeId.One, configuration.CurrentSettings.SyringeSelected);

                // The start asks the water temperature, shows the beaker's volume, then the configuration.
                program.Press(Keys.F3);
                Assert.IsType<SyringeWaterTempInputPresenter>(program.Current);
                // Typed on the keypad into the one entry shown (not the base input screen's).
                Assert.Single(((Control)program.View).Controls.OfType<SpinButton>().Where(entry => entry.Visible));
                // D2 then D0 build the value 20, the water temperature used in the results below.
                program.Press(Keys.D2);
                program.Press(Keys.D0);
                Assert.Equal(20, ((IMaintenanceInputValueView)program.View).Value);
                program.Press(Keys.F3);
                // F3 accepts the temperature and shows the beaker message, which the next F3
                // answers.
                Assert.True(program.View.IsBlockingMessageBoxDisplayed);
                program.Press(Keys.F3);
                // The configuration screen is waited for, and the current presenter is given as
                // the failure message.
                Assert.True(InstrumentProgram.PumpUntil(() => program.Current is BuretteTestConfigurationPresenter), program.Current.ToString());
                // Each kind of row opens its editor and returns with its value: a list, a whole number, a number of two decimals.
                SelectRow(program, row => row.Modifier is EnumPropertyModifier);
                program.Press(Keys.F3);
                Assert.IsType<SyringeConfigurationEditorEnumInputPresenter>(program.Current);
                program.Press(Keys.F3);
                Assert.IsType<BuretteTestConfigurationPresenter>(program.Current);
                // After the enum editor's OK, the mode is PartiallyAutomated, the mode in which
                // the run asks for the typed weights.
                Assert.Equal(SyringeTestMode.PartiallyAutomated, configuration.CurrentSettings.TestMode);
                SelectRow(program, row => row.Modifier is IntegerPropertyModifier);
                program.Press(Keys.F3);
                ((INumericalInputView)program.View).Value = 2;
                program.Press(Keys.F3);
                Assert.IsType<BuretteTestConfigurationPresenter>(program.Current);
                Assert.Equal(2, configuration.CurrentSettings.NoOfVolumes);
                // The random error limit row is found by its shown text, "0.07".
                SelectRow(program, row => row.Modifier.TextValue == "0.07");
                program.Press(Keys.F3);
                Assert.Equal(0.07, ((INumericalInputView)program.View).Value);
                program.Press(Keys.F3);
                Assert.Equal(0.07, configuration.CurrentSettings.RandonErrorLimitInPercent);

                // Start, the beaker's volume, the run: the tare, then the balance's weight after each of the 1 mL and 5 mL replicates.
                program.Press(Keys.F1);
                program.Press(Keys.F3);
                Assert.IsType<SyringeTestRunPresenter>(program.Current);
                // 50 is the tare. The 1 mL replicates weigh 0.995 g and 0.998 g, and the 5 mL
                // replicates weigh 4.987 g and 4.99 g.
                foreach (double weight in new[] { 50, 50.995, 51.993, 56.98, 61.97 })
                {
                    // Before each weight, the run is given up to 60 to set the third button to Ok,
                    // which is when it asks for a weight. The burette state is given as the
                    // failure message.
                    Assert.True(InstrumentProgram.PumpUntil(() => ((ElriLix.Geneva.Toutatis.WinCE.ButtonState[])program.Field("_buttons"))[2] == ElriLix.Geneva.Toutatis.WinCE.ButtonState.Ok, 60), "the weight asked; burette " + program.Kernel.Get<IBurette>().State);
                    ((IRunSyringeTestView)program.View).SpinButtonValue = weight;
                    program.Press(Keys.F3);
                }

                // Saved: each volume's mean of its masses times the water's Z at 20 °C (1.00286 mL/g), its random error their deviation.
                Assert.IsType<SyringeTestResultPresenters>(program.Current);
                // Results are loaded by the DAO's ResultIds, and their per-volume results are
                // flattened into one list.
                var saved = program.Kernel.Get<ISyringeVerificationResultsRepository>().LoadResult(SyringeVerificationResultsDao.ResultIds)
                    .SelectMany(result => result._syringeTestVolumeResults).ToList();
                Assert.Equal(new[] { 1.0, 5.0 }, saved.Select(volume => volume.CurrentVolume));
                // The 1 mL mean of 0.9965 g times 1.00286 gives 0.99935 mL.
                Assert.Equal(0.99935, saved[0].AverageVolume, 5);
                Assert.Equal(5.00276, saved[1].AverageVolume, 5);
                Assert.Equal(2.127, saved[1].RandomErrorInuL, 3);

                // The completion shows its verdict and tested volumes whole; its arrow opens the grid, whose seven columns share its width.
                var verdict = (UIElementPanelControl)((Control)program.Field("resultBox")).Controls[0];
                Assert.Empty(LayoutTests.ClippedTexts(verdict.Children, verdict.Width));
                // Right opens the grid of results.
                program.Press(Keys.Right);
                Assert.True(InstrumentProgram.PumpUntil(() => program.Current is SyringeTestGridResultsPresenter), program.Current.ToString());
                var results = (Grid)program.Field("gridResults");
                int[] widths;
                var grid = LayoutTests.ShownGrid(results, out widths);
                // The grid must show exactly seven columns whose widths sum to no more than its
                // client width.
                Assert.True(widths.Length == 7 && widths.Sum() <= grid.ClientSize.Width, string.Join(" ", widths) + " in " + grid.ClientSize.Width);
                // Each header whole: its words within its column, wrapped within the header row.
                var headerHeight = (int)grid.GetType().GetProperty("HeaderHeight", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid, null);
                using (var graphics = grid.CreateGraphics())
                {
                    var font = ((Renvaren.Controls.SmartGrid.SmartGrid)grid).Styles.Single().Font;
                    // Each word must fit its column less 6 pixels, and the whole header, wrapped
                    // to that width, must fit the header height.
                    Assert.All(Enumerable.Range(0, 7), c => Assert.True(results.Columns[c].HeaderText.Split(' ').All(word => graphics.MeasureString(word, font).Width <= widths[c] - 6)
                        && graphics.MeasureString(results.Columns[c].HeaderText, font, widths[c] - 6).Height <= headerHeight, results.Columns[c].HeaderText + " in " + widths[c] + " x " + headerHeight));
                }
            }
        }

        [Fact]
        public void SyringeDispenseTestBegunBehindTheLicenceEndsItsRunThreadWhenStoppedAndWhenDone()
        {
            InstrumentProgram.NewDatabase();
            using (var program = new InstrumentProgram(kernel => kernel.Rebind<ISmartProbeConnector>().ToConstant(SharedTests.SimulatedTitration.Probes.Value), false))
            {
                // A dispense only test of one volume, once, run behind the licence as the configuration's Start opens it:
                // after the priming Stop (answered Yes), then, run again, Next dispenses it and ends the test; each time the run's thread ends.
                var configuration = program.Kernel.Get<ISyringeTestConfigurationProvider>();
                configuration.Load();
                configuration.CurrentSettings.TestMode = SyringeTestMode.DispenseOnly;
                configuration.CurrentSettings.NoOfVolumes = 1;
                configuration.CurrentSettings.NoOfReplicates = 1;
                program.Kernel.Get<IBurette>().Fill();
                // The first round presses F1 then F3 (Stop, answered Yes) during priming. The
                // second presses F3 (Next) to dispense and end the test.
                foreach (var keys in new[] { new[] { Keys.F1, Keys.F3 }, new[] { Keys.F3 } })
                {
                    // Home at the start of each round brings the program back to the main menu
                    // before the maintenance tile.
                    program.Press(Keys.Home);
                    program.Tap("tileMaintenance");
                    ContinueBehindTheLicence(program, NavigationProfile.SyringeTestRun);
                    // Priming is done when the third button shows Next.
                    Assert.True(InstrumentProgram.PumpUntil(() => ((ElriLix.Geneva.Toutatis.WinCE.ButtonState[])program.Field("_buttons"))[2] == ElriLix.Geneva.Toutatis.WinCE.ButtonState.Next, 60), "primed");
                    // The run's thread is read before the keys, so the check still has it after
                    // the presenter changes.
                    var run = (System.Threading.Thread)typeof(SyringeTestRunPresenter).GetField("_volumeDispenseThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(program.Current);
                    foreach (Keys key in keys)
                    {
                        program.Press(key);
                    }

                    // Within 10, the run thread must have ended after both Stop and Next.
                    Assert.True(InstrumentProgram.PumpUntil(() => !run.IsAlive, 10), program.Current.ToString());
                }
            }
        }

        /// <summary>Opens the screen of the given profile as the navigation does once the licence is valid.</summary>
        private static void ContinueBehindTheLicence(InstrumentProgram program, NavigationProfile profile)
        {
            // Navigate is private, so it is invoked by reflection with a Continue event for the
            // profile.
            typeof(NavigationManager).GetMethod("Navigate", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(program.Navigation, new object[] { new NavigationEventArgs(NavigationMode.Continue, profile) });
        }

        private static void SelectRow(InstrumentProgram program, Predicate<EditableProperty> match)
        {
            // The configuration rows are in the first group of the presenter's private
            // _syringeTestProperties.
            var rows = (List<PropertiesGroup>)typeof(BuretteTestConfigurationPresenter)
                .GetField("_syringeTestProperties", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(program.Current);
            ((IConfigureSyringeTestParametersView)program.View).SelectItem(0, rows[0].FindIndex(match));
            InstrumentProgram.Pump();
        }

        private static void NewDatabase()
        {
            // The database file is deleted when present, and the version manager must rebuild it.
            // The assertion fails if the update returns false.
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
            // Applications and results go through singleton caches over the SQL accesses, so every
            // screen shares one cache, which writes to the database.
            kernel.Rebind<IApplicationsRepository>().To<ApplicationsCacheAccess>().InSingletonScope()
                .WithConstructorArgument("repository", kernel.Get<ApplicationsSqlDataAccess>());
            kernel.Rebind<IResultsRepository>().To<ResultsCacheAccess>().InSingletonScope()
                .WithConstructorArgument("repository", kernel.Get<ResultsSqlDataAccess>());
        }
    }
}
