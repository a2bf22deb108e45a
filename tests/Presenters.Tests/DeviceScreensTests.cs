/*
 * Tests that drive the instrument program through InstrumentProgram the way a user would: tap
 * tiles, press soft keys, then pump the interface's messages until work done on other threads
 * shows on screen. Each test builds its own program inside a using block, so Dispose ends any run,
 * navigation and PC link before the next test starts. The device-name test writes the name through
 * one program and then reads it back in a second one. Before the second program starts, it clears
 * the name cached in a static field, so the value must come back from the registry.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using Microsoft.Win32;
using Ninject;
using SharedTests;
using Xunit;

namespace Presenters.Tests
{
    /// <summary>
    /// The jobs of the maintenance and settings screens that reach the instrument's devices: probes, balance, registry.
    /// </summary>
    public class DeviceScreensTests
    {
        [Fact]
        public void LiveMeasurementShowsTheProbeValues()
        {
            // The constructor already runs the home navigation, so the main menu's tiles can be
            // tapped right away.
            using (var program = new InstrumentProgram())
            {
                // The probe that Main's detection finds at a normal start.
                Assert.NotEmpty(SimulatedTitration.Probes.Value);
                program.Tap("tileMaintenance");
                program.Tap("tileLiveMeasurement");
                Assert.IsType<LiveMeasurePresenter>(program.Current);

                var channel = (ResultBox)program.Field("resultBoxChannel1");
                // The probe's value arrives after detection, on another thread. PumpUntil keeps
                // pumping until the first item's text is not blank, and returns false after 20 s
                // if it stays blank.
                Assert.True(InstrumentProgram.PumpUntil(() => channel.Items[0].MainResultText.Trim().Length > 0));
            }
        }

        [Fact]
        public void BalanceTestWithoutABalanceSaysItIsDisconnected()
        {
            using (var program = new InstrumentProgram())
            {
                // The flag is set on the settings the constructor already loaded, before the
                // maintenance menu opens.
                program.Kernel.Get<ISystemSettingsProvider>().CurrentSettings.Balance = true;
                program.Tap("tileMaintenance");
                program.Tap("tileBalanceManagement");
                Assert.IsType<BalancePresenter>(program.Current);

                var status = (Control)program.Field("labelStatus");
                // The expected text comes from the presenters' own resources, so the check does
                // not depend on a literal string.
                string disconnected = new ResourceManager("ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources",
                    typeof(BalancePresenter).Assembly).GetString("BalanceIsDisconnected");
                Assert.True(InstrumentProgram.PumpUntil(() => status.Text == disconnected));
                // F1, the left soft key, leaves the balance screen and goes back to the
                // maintenance menu.
                program.Press(Keys.F1);
                Assert.IsType<MaintenancePresenter>(program.Current);
            }
        }

        [Fact]
        public void DeviceNameSavedIsShownAfterARestart()
        {
            // Off the device the instrument's key is absent until the program creates it.
            Registry.LocalMachine.DeleteSubKeyTree("Ident", false);
            // A name that is new on most runs. For example, a TickCount of 123456789 gives
            // "Lab-6789", so a value left in the registry by an earlier run is unlikely to match.
            string name = "Lab-" + Environment.TickCount % 10000;
            using (var program = new InstrumentProgram())
            {
                program.Tap("tileSettings");
                program.Tap("tileDataIO");
                Assert.IsType<SystemDeviceNamePresenter>(program.Current);
                ((IAlphaInputView)program.View).Value = name;

                // F3, the right soft key, stores the typed name and returns to the settings menu.
                program.Press(Keys.F3);
                Assert.IsType<SettingsPresenter>(program.Current);
            }

            // A restart forgets the name the program kept in memory: it is read from the registry again.
            typeof(RegistryHelper).GetField("_deviceName", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            using (var program = new InstrumentProgram())
            {
                program.Tap("tileSettings");
                program.Tap("tileDataIO");
                // The second program only passes if the name was written out by the first one and
                // not just held in memory.
                Assert.Equal(name, ((IAlphaInputView)program.View).Value);
            }
        }
    }
}
