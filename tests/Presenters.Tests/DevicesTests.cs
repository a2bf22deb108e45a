using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using Xunit;

namespace Presenters.Tests
{
    /// <summary>
    /// The jobs that reach the device: the syringe test licence checked against the adapter's MAC address, and the
    /// power key and the auto shut-off time that shut the instrument down.
    /// </summary>
    public class DevicesTests
    {
        [Fact]
        public void SyringeTestLicenceFileWithAWrongKeyAndAWrongKeyTypedAreRefused()
        {
            string licence = Path.Combine(PathHelper.DevicePath(@"\IFLASH\Toutatis"), "Syringe Test License.txt");
            File.WriteAllText(licence, "ABCDEFGHIJKL\n");
            try
            {
                using (var program = new InstrumentProgram())
                {
                    program.Tap("tileMaintenance");
                    program.Tap("tileSyringeVerification");
                    Assert.IsType<SyringeTestLicensePresenter>(program.Current);

                    ((ISyringeTestLicense)program.View).SpinButtonValue = "ABCDEFGHIJKL";
                    program.Press(Keys.F3);
                    Assert.IsType<SyringeTestLicensePresenter>(program.Current);
                    Assert.True(program.View.IsBlockingMessageBoxDisplayed);
                    var message = (Control)typeof(ElriLix.Geneva.Toutatis.WinCE.Views.View).GetField("_messageBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(program.View);
                    var resources = new ResourceManager("ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources", typeof(SyringeTestLicensePresenter).Assembly);
                    Assert.Equal(resources.GetString("InvalidLicenseKeyMessage"), message.Text);

                    program.Press(Keys.F3);
                    Assert.IsType<SyringeTestLicensePresenter>(program.Current);
                    Assert.False(program.View.IsBlockingMessageBoxDisplayed);
                }
            }
            finally
            {
                File.Delete(licence);
            }
        }

        [Fact]
        public void PowerKeyShowsTheByeScreenAndEndsTheProgram()
        {
            // The key is pressed before the start: its watcher takes the press, the supervisor acts on it once the main menu shows.
            string folder = ProgramFolder();
            string powerKey = Path.Combine(folder, "power");
            File.WriteAllText(powerKey, string.Empty);
            RunUntilPowerOff(folder, powerKey, 120);
            Assert.False(File.Exists(powerKey));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AutoShutoffTimeShowsTheByeScreenAndEndsTheProgram()
        {
            // Settings > Auto Shutoff saved a time of day that the clock reaches once the main menu shows (the key is never pressed).
            string folder = ProgramFolder();
            var settings = new SystemSettings();
            settings.RestoreDefaults(true);
            settings.AutoShutoffTimeTicks = DateTime.Now.AddSeconds(45).TimeOfDay.Ticks;
            using (var file = File.Create(Path.Combine(folder, "System Settings.xml")))
            {
                new XmlSerializer(typeof(SystemSettings)).Serialize(file, settings);
            }

            RunUntilPowerOff(folder, Path.Combine(folder, "power"), 150);
            Directory.Delete(folder, true);
        }

        /// <summary>The program as README starts it, in a folder of its own: the power off ends its process.</summary>
        private static string ProgramFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string programFolder = PathHelper.GetApplicationPath();
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(programFolder).Where(f => Regex.IsMatch(f, @"\.(exe|dll|config|so)$|Model\.txt$")))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }

            foreach (string data in new[] { "Simulated data", "Sounds" })
            {
                Directory.CreateDirectory(Path.Combine(folder, data));
                foreach (string file in Directory.GetFiles(Path.Combine(programFolder, data)))
                {
                    File.Copy(file, Path.Combine(folder, data, Path.GetFileName(file)));
                }
            }

            return folder;
        }

        /// <summary>Starts the program in the folder with its power key, waits for it to power off (the given seconds at most) and sees the bye screen in its traces.</summary>
        private static void RunUntilPowerOff(string folder, string powerKey, int seconds)
        {
            var start = new ProcessStartInfo("mono", "Toutatis.exe") { WorkingDirectory = folder, UseShellExecute = false };
            start.EnvironmentVariables["COREDLL_POWER_KEY"] = powerKey;
            start.EnvironmentVariables["TOUTATIS_PCLINK_PORT"] = "0";
            using (Process program = Process.Start(start))
            {
                bool ended = program.WaitForExit(seconds * 1000);
                if (!ended)
                {
                    program.Kill();
                }

                Assert.True(ended, "no power off");
                Assert.Equal(0, program.ExitCode);
            }

            string traces = string.Join("\n", Directory.GetFiles(Path.Combine(folder, "Traces")).Select(File.ReadAllText));
            Assert.Contains("Presenter<TurnOffPresenter>.InitializePresentation", traces);
        }
    }
}
