/*
 * Replays the program's start by reflection on the Toutatis assembly's Program type. It deletes
 * the database, resets Messenger and builds the kernel through the private
 * ConfigureDependencyInjectionContainer. It then sets the private static _logger, updates the
 * database, loads settings and expects navigation to open MainPresenter.
 */
using System;
using System.IO;
using System.Reflection;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.WinCE.Tools;
using Ninject;
using Xunit;

namespace Presenters.Tests
{
    /// <summary>
    /// The normal start of the instrument program, in the order of its Main: kernel, database, settings, first presenter.
    /// </summary>
    public class ProgramStartTests
    {
        [Fact]
        public void FirstStartCreatesTheDatabaseAndOpensTheMainMenu()
        {
            Type program = Assembly.Load("Toutatis").GetType("ElriLix.Geneva.Toutatis.WinCE.Program", true);
            string database = Path.Combine(PathParameters.ToutatisDatabaseFolder, PathParameters.ToutatisDatabaseFileName);
            File.Delete(database);
            Messenger.Reset();
            var kernel = (IKernel)program.GetMethod("ConfigureDependencyInjectionContainer", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { false });
            // _logger is static, so it is set with a null target.
            program.GetField("_logger", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, kernel.Get<ILogger>());

            // With the file deleted beforehand, the update must create it, as the next assertion
            // checks.
            Assert.True(kernel.Get<IDatabaseVersionManager>().UpdateDatabaseToLastVersion());
            Assert.True(File.Exists(database));
            kernel.Get<ISystemSettingsProvider>().Load();
            var navigation = kernel.Get<NavigationManager>();

            Assert.IsType<MainPresenter>(navigation.Initialize(false));
            navigation.Terminate();
            InstrumentProgram.Pump();
            kernel.Dispose();
        }
    }
}
