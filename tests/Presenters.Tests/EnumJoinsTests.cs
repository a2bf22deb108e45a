/*
 * Tests in which the middle soft key (F2) of a screen has to reach that screen's printing. Each
 * test first deletes the printer output file. It then presses F2 and pumps messages until the file
 * exists and holds the expected text. Both programs use a new database, with the SQL repositories
 * wrapped by their caches.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using Ninject;
using Xunit;

namespace Presenters.Tests
{
    /// <summary>Keys whose sender and reader named one step differently.</summary>
    public class EnumJoinsTests
    {
        [Fact]
        public void TheApplicationEditorPrintsTheApplicationOnItsMiddleKey()
        {
            // Deleting the file first keeps output left by an earlier test from satisfying the
            // wait. File.Delete does not throw if the file is missing.
            string printer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterOutput.txt");
            File.Delete(printer);
            var application = new ToutatisApplication { Name = "Acidity" };
            application.Methods.Add(new AgitationMethod { Name = "Stir", ActiveOnSampleAnalysis = true, Time = new Duration(5, DurationUnit.s) });
            // WithApplication rebuilds the database so that it holds only this application.
            using (var program = InstrumentProgram.WithApplication(application))
            {
                ScreensTests.OpenTheEditor(program);

                program.Press(Keys.F2);
                // The print must contain the method's name "Stir", not just create the file.
                Assert.True(InstrumentProgram.PumpUntil(() => File.Exists(printer) && File.ReadAllText(printer).Contains("Stir")));
            }
        }

        [Fact]
        public void TheInformationAndOperatorsScreensPrintOnTheMiddleKey()
        {
            string printer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterOutput.txt");
            File.Delete(printer);
            // The users repository is rebound to the cache over the SQL access, so the user saved
            // below goes into the new database.
            InstrumentProgram.NewDatabase();
            using (var program = new InstrumentProgram(kernel => kernel.Rebind<IUsersRepository>().To<UsersCacheAccess>()
                .InSingletonScope().WithConstructorArgument("repository", kernel.Get<UsersSqlDataAccess>())))
            {
                program.Kernel.Get<IUsersRepository>().Save(new User("Alice"));
                program.Tap("tileSettings");
                program.Tap("tileInfo");
                Assert.IsType<SystemInformationPresenter>(program.Current);
                program.Press(Keys.F2);
                Assert.True(InstrumentProgram.PumpUntil(() => File.Exists(printer)));

                // F1 leaves the information screen for a menu where the settings tile can be
                // tapped again.
                program.Press(Keys.F1);
                program.Tap("tileSettings");
                program.Tap("tileOperatorList");
                Assert.IsType<SystemOperatorsPresenter>(program.Current);
                program.Press(Keys.F2);
                // The file still holds the information print, so this wait checks for the
                // operator's name instead of the file's existence.
                Assert.True(InstrumentProgram.PumpUntil(() => File.ReadAllText(printer).Contains("Alice")));
            }
        }
    }
}
