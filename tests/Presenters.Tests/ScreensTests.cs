/*
 * Drives the instrument's presenters through InstrumentProgram by tapping tiles and pressing keys,
 * then checks which presenter is current and what the settings or the database hold afterwards.
 * Each test opens its own InstrumentProgram in a using block, so the run ends before the next
 * test. Settings written by a screen are read back through the kernel's ISystemSettingsProvider
 * after Load. The application-editor tests reach the editor through OpenTheEditor and pick a row
 * with SelectProperty. SelectProperty reads the presenter's private property groups by reflection
 * and selects the match on the view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using Ninject;
using Xunit;

namespace Presenters.Tests
{
    /// <summary>
    /// The jobs of the main menu, the data log and the settings, done on the program's own screens.
    /// </summary>
    public class ScreensTests
    {
        [Fact]
        public void MainMenuOpensTheDataLogFilterAndHomeComesBack()
        {
            using (var program = new InstrumentProgram())
            {
                // A new program starts on the main menu, so every navigation below starts from
                // there.
                Assert.IsType<MainPresenter>(program.Current);

                program.Tap("tileDataLog");
                Assert.IsType<DataLogPresenter>(program.Current);

                // F3 on the data log opens its filter, and Home goes straight back to the main
                // menu from two screens deep.
                program.Press(Keys.F3);
                Assert.IsType<DataLogFilterViewPresenter>(program.Current);

                program.Press(Keys.Home);
                Assert.IsType<MainPresenter>(program.Current);
            }
        }

        [Fact]
        public void AutoShutoffTimeChangedIsSavedAndTheSettingsMenuComesBack()
        {
            using (var program = new InstrumentProgram())
            {
                program.Tap("tileSettings");
                program.Tap("tileAutoShutoff");
                // 21:45 is written into the view as a TimeSpan, and the check compares its Ticks
                // with the stored AutoShutoffTimeTicks.
                var time = new TimeSpan(21, 45, 0);
                ((ISystemAutoShutoffView)program.View).TimeOfDay = time;

                program.Press(Keys.F3);

                Assert.IsType<SettingsPresenter>(program.Current);
                var settings = program.Kernel.Get<ISystemSettingsProvider>();
                // Load comes before the check so the value is the one the provider loads, not only
                // the object the screen edited.
                settings.Load();
                Assert.Equal(time.Ticks, settings.CurrentSettings.AutoShutoffTimeTicks);
            }
        }

        [Fact]
        public void SecurityAsksThePasswordRefusesAWrongOneAndOpensOnTheRightOne()
        {
            using (var program = new InstrumentProgram())
            {
                program.Tap("tileSettings");
                program.Tap("tileSecurity");
                Assert.IsType<SystemSecurityPasswordCheckerPresenter>(program.Current);
                // The right password is taken from the current settings, and password + 1 always
                // differs from it, so the first entry is refused.
                int password = program.Kernel.Get<ISystemSettingsProvider>().CurrentSettings.SecurityPassword;

                ((IPasswordInputView)program.View).Value = password + 1;
                program.Press(Keys.F3);
                Assert.IsType<SystemSecurityPasswordCheckerPresenter>(program.Current);
                Assert.True(program.View.IsBlockingMessageBoxDisplayed);

                // This F3 answers the message box shown for the wrong password, which lets the
                // input screen take the retyped value.
                program.Press(Keys.F3);
                ((IPasswordInputView)program.View).Value = password;
                program.Press(Keys.F3);
                Assert.IsType<SystemSecurityPresenter>(program.Current);
            }
        }

        [Fact]
        public void ApplicationEditedIsSavedInTheDatabase()
        {
            var application = new ToutatisApplication { Name = "Acidity" };
            application.Methods.Add(new AgitationMethod { Name = "Stir", ActiveOnSampleAnalysis = true, Time = new Duration(5, DurationUnit.s) });

            // The applications repository of the instrument, as Program binds it on the device.
            using (var program = InstrumentProgram.WithApplication(application))
            {
                // The main menu tells that the application was brought to the current data model.
                Assert.True(program.View.IsBlockingMessageBoxDisplayed);
                // F3 answers the data model message before the settings tile can be reached.
                program.Press(Keys.F3);
                program.Tap("tileSettings");
                program.Tap("tileApplications");
                Assert.IsType<ApplicationSettingsActionPresenter>(program.Current);

                ((IListBoxSelectionView)program.View).ChoiceSelected = 0;
                program.Press(Keys.F3);
                Assert.IsType<ApplicationEditorPresenter>(program.Current);

                // IsStirringDuration finds the row whose text is "5", the 5 s stirring time of the
                // application built above.
                SelectProperty(program, IsStirringDuration);
                program.Press(Keys.F3);
                Assert.IsType<ApplicationEditorNumericInputPresenter>(program.Current);
                ((INumericalInputView)program.View).Value = 12;
                program.Press(Keys.F3);
                Assert.IsType<ApplicationEditorPresenter>(program.Current);

                // F1 leaves the editor, and the edit of 12 must be stored by then, as the database
                // read after disposal checks.
                program.Press(Keys.F1);
                Assert.IsType<ApplicationSettingsActionPresenter>(program.Current);
            }

            // Read after the program is disposed, through a new SQL access, so the value comes
            // from the database and not from the program's objects.
            var saved = new ApplicationsSqlDataAccess(new NullLogger()).GetApplicationByName("Acidity");
            Assert.Equal(12, saved.Methods.OfType<AgitationMethod>().Single().Time.Value);
        }

        [Fact]
        public void ExpertEditorOpensAnApplicationWhoseElectrodeHasNoPreferredName()
        {
            using (var program = RunJobsTests.StartWith(SharedTests.SimulatedTitration.CreateTitrationApplication()))
            {
                // Expert mode is switched on before the editor opens, so the editor is built with
                // its expert rows.
                program.Kernel.Get<ISystemSettingsProvider>().CurrentSettings.OptionsExpertMode = true;
                OpenTheEditor(program);
            }
        }

        [Fact]
        public void TiterTypedOnTheTitrantsRowIsTheConcentrationOfTheNextAnalysis()
        {
            using (var program = RunJobsTests.StartWith(SharedTests.SimulatedTitration.CreateTitrationApplication()))
            {
                OpenTheEditor(program);
                // The titer row is found by the resource text the editor shows for it, so the test
                // follows that text wherever it is defined.
                string titer = new ResourceManager("ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources",
                    typeof(ApplicationEditorPresenter).Assembly).GetString("ApplicationEdit_TitrantTiter");
                SelectProperty(program, property => property.Name == titer);
                program.Press(Keys.F3);
                ((INumericalInputView)program.View).Value = 6.125;
                program.Press(Keys.F3);

                // Reopened, the number screen shows the titer with its three decimals, and OK keeps it.
                program.Press(Keys.F3);
                Assert.Equal(6.125, ((INumericalInputView)program.View).Value);
                program.Press(Keys.F3);
                program.Press(Keys.F1);
                Assert.IsType<ApplicationSettingsActionPresenter>(program.Current);

                // Read as the next analysis's titration reads its titrant's concentration (the titrant as first imported).
                var titrants = SharedTests.SimulatedTitration.CreateTitrationApplication().Titrants;
                Assert.Equal(6.125, new TitrantConcentrationManager(program.Kernel.Get<IResultsRepository>(), titrants).GetConcentration("T1").Value);
            }
        }

        /// <summary>Answers the main menu's data model message, then opens the application editor on the first application.</summary>
        internal static void OpenTheEditor(InstrumentProgram program)
        {
            program.Press(Keys.F3);
            program.Tap("tileSettings");
            program.Tap("tileApplications");
            ((IListBoxSelectionView)program.View).ChoiceSelected = 0;
            program.Press(Keys.F3);
            Assert.IsType<ApplicationEditorPresenter>(program.Current);
        }

        /// <summary>Selects, in the application editor on screen, the first property that matches.</summary>
        private static void SelectProperty(InstrumentProgram program, Predicate<EditableProperty> match)
        {
            // The editor's private _applicationProperties field holds the groups shown on screen,
            // read by reflection because the presenter does not expose them.
            var properties = (List<PropertiesGroup>)typeof(ApplicationEditorPresenter)
                .GetField("_applicationProperties", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(program.Current);
            // The first group containing a match gives the section. If no group matches, section
            // is -1 and properties[section] throws.
            int section = properties.FindIndex(group => group.Exists(match));
            ((IApplicationEditorView)program.View).SelectItem(section, properties[section].FindIndex(match));
            // Pump lets the view's selection take effect before the caller presses a key.
            InstrumentProgram.Pump();
        }

        private static bool IsStirringDuration(EditableProperty property)
        {
            // A matching row must be a double editor that can be edited and that shows the text
            // "5".
            return property.Modifier is DoublePropertyModifier && !property.Modifier.IsReadOnly && property.Modifier.TextValue == "5";
        }
    }
}
