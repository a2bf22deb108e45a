using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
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
        public void PowerKeyShowsTheByeScreen()
        {
            string powerKey = Path.GetTempFileName();
            File.Delete(powerKey);
            Environment.SetEnvironmentVariable("COREDLL_POWER_KEY", powerKey);
            try
            {
                using (var program = new InstrumentProgram())
                {
                    Type supervisor = Assembly.Load("Toutatis").GetType("ElriLix.Geneva.Toutatis.WinCE.Supervisor", true);
                    supervisor.GetMethod("Launch").Invoke(null, new object[]
                    {
                        program.Kernel.Get<ILogger>(), program.Kernel.Get<RunContext>(), program.Kernel.Get<ToutatisInstrument>(),
                        program.Kernel.Get<ISystemSettingsProvider>().CurrentSettings, program.Navigation
                    });

                    // The shut-down shows its screens through the user interface's thread, then powers off.
                    File.WriteAllText(powerKey, string.Empty);
                    var thread = (Thread)supervisor.GetField("_supervisingThread", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                    Assert.True(InstrumentProgram.PumpUntil(() => !thread.IsAlive), "no power off");

                    Assert.Equal(PresentableId.SystemTurnOff, program.Current.Id);
                    Assert.False(File.Exists(powerKey));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("COREDLL_POWER_KEY", null);
                File.Delete(powerKey);
            }
        }
    }
}
