/*
 * Runs the instrument program with its probe connector rebound to a simulated connector, detects a
 * legacy adapter on it and drives the adapter's screens with keys. The first test sets up a new
 * adapter and then resets it. The second edits the pH iso of an adapter already set up. Every
 * change of presenter or probe state is awaited with InstrumentProgram.PumpUntil. Each test stops
 * the connector's detection in finally, whether or not its assertions pass.
 */
using System.Linq;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using Ninject;
using SharedTests;
using Xunit;

namespace Presenters.Tests
{
    /// <summary>
    /// The legacy probe adapter (a simulated probe whose serial number carries the adapter's device id, 262): the screens that the
    /// main menu opens when it connects, and Settings > Legacy settings; what they save the probe keeps (read back at its next detection).
    /// </summary>
    public class LegacyAdapterTests
    {
        [Fact]
        public void ANewAdapterIsSetUpFromTheScreensTheMainMenuOpensComesBackAsTheProbeEnteredAndOnceResetAsANewAdapter()
        {
            // NewConnector gives the connector bound into the kernel below, and the adapter is
            // detected on it only after the program exists.
            var probes = SimulatedTitration.NewConnector();
            try
            {
                using (var program = new InstrumentProgram(kernel => kernel.Rebind<ISmartProbeConnector>().ToConstant(probes)))
                {
                    SimulatedTitration.DetectAlone("Generic;Legacy adapter;;;;;262\n150;25\n", probes);
                    Assert.True(InstrumentProgram.PumpUntil(() => program.Current is LegacyParameterSelectionPresenter));
                    program.Press(Keys.F3); // pH
                    ((IAlphaInputView)program.View).Value = "LEG1";
                    // Each press moves one step through the set-up, so adding or removing a step
                    // shifts every later key.
                    foreach (var key in new[] { Keys.F3, Keys.Right, Keys.Right, Keys.Right, Keys.Down, Keys.Down, Keys.F3, Keys.F3 })
                    {
                        program.Press(key); // name, manual temperature 25.0 -> 23.0 °C, pH iso
                    }

                    // The wait ends only once the main menu is current and some probe reports
                    // IsLegacyAdapterAsIntelliCAL.
                    Assert.True(InstrumentProgram.PumpUntil(() => program.Current is MainPresenter && probes.Any(probe => probe.IsLegacyAdapterAsIntelliCAL)), "the adapter is not back as a probe");
                    // Single fails if the connector holds anything but one probe.
                    ISmartProbe adapter = probes.Single();
                    // Name, parameter and manual temperature are compared as one array, so a
                    // failure shows all three.
                    Assert.Equal(new object[] { "LEG1", ParameterId.pH, 23.0 }, new object[] { adapter.Name, adapter.ParameterId, adapter.ManualTemperature });

                    // Settings > Legacy settings > Reset settings: the adapter forgets its set-up, and the main menu opens its screens again.
                    program.Tap("tileSettings");
                    program.Tap("tileLegacySettings");
                    Assert.True(InstrumentProgram.PumpUntil(() => program.Current is LegacySettingsPresenter));
                    // Three Downs and F3 pick the reset, as the comment above describes.
                    foreach (var key in new[] { Keys.Down, Keys.Down, Keys.Down, Keys.F3 })
                    {
                        program.Press(key);
                    }

                    // The reset's blocking message must show first. The adapter must then reappear
                    // with IsLegacyAdapter before F3 closes the message.
                    Assert.True(InstrumentProgram.PumpUntil(() => program.View.IsBlockingMessageBoxDisplayed), "the reset's message");
                    Assert.True(InstrumentProgram.PumpUntil(() => probes.Any(probe => probe.IsLegacyAdapter)), "the reset adapter is not back as a new adapter");
                    program.Press(Keys.F3);
                    Assert.True(InstrumentProgram.PumpUntil(() => program.Current is LegacyParameterSelectionPresenter), "the reset adapter's screens are not back");
                }
            }
            finally
            {
                // Detection is stopped even when an assertion fails, so this test's connector does
                // not keep detecting into the next one.
                probes.StopElectrodeDetection();
            }
        }

        [Fact]
        public void LegacySettingsSaveThePhIsoThatTheAdapterKeeps()
        {
            // This adapter is detected before the program exists, already set up, so no set-up
            // screens are awaited.
            var probes = SimulatedTitration.DetectAlone("pH;LEG1;-59.16;0;7;;;;;262\n150;25\n");
            try
            {
                using (var program = new InstrumentProgram(kernel => kernel.Rebind<ISmartProbeConnector>().ToConstant(probes)))
                {
                    program.Tap("tileSettings");
                    program.Tap("tileLegacySettings");
                    Assert.True(InstrumentProgram.PumpUntil(() => program.Current is LegacySettingsPresenter));
                    foreach (var key in new[] { Keys.Down, Keys.Down, Keys.F3, Keys.Right, Keys.Down, Keys.F3, Keys.F1 })
                    {
                        program.Press(key); // pH iso 7.0 -> 6.0, back: saved
                    }

                    Assert.True(InstrumentProgram.PumpUntil(() => program.Current is SettingsPresenter));
                    // Disconnecting makes the connector detect the adapter again, and
                    // GetLegacyParameters then reads from that new detection.
                    probes.Single().LegacyAdapterDisconnect();
                    Assert.True(InstrumentProgram.PumpUntil(() => probes.Any()), "the adapter is not detected again");
                    // The value is compared with 6.0 to 3 decimal places.
                    Assert.Equal(6.0, probes.Single().GetLegacyParameters(), 3);
                }
            }
            finally
            {
                probes.StopElectrodeDetection();
            }
        }
    }
}
