using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using Xunit;

namespace Presenters.Tests
{
    /// <summary>
    /// The jobs that reach the device: the syringe test licence checked against the adapter's MAC address, and the
    /// power key that shuts the instrument down.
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
            // The program as README starts it, in a folder of its own: the power off ends its process.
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

            // The key is pressed before the start: its watcher takes the press, the supervisor acts on it once the main menu shows.
            string powerKey = Path.Combine(folder, "power");
            File.WriteAllText(powerKey, string.Empty);
            var start = new ProcessStartInfo("mono", "Toutatis.exe") { WorkingDirectory = folder, UseShellExecute = false };
            start.EnvironmentVariables["COREDLL_POWER_KEY"] = powerKey;
            start.EnvironmentVariables["TOUTATIS_PCLINK_PORT"] = "0";
            using (Process program = Process.Start(start))
            {
                bool ended = program.WaitForExit(120000);
                if (!ended)
                {
                    program.Kill();
                }

                Assert.True(ended, "no power off");
                Assert.Equal(0, program.ExitCode);
            }

            Assert.False(File.Exists(powerKey));
            string traces = string.Join("\n", Directory.GetFiles(Path.Combine(folder, "Traces")).Select(File.ReadAllText));
            Assert.Contains("Presenter<TurnOffPresenter>.InitializePresentation", traces);
            Directory.Delete(folder, true);
        }
    }
}
