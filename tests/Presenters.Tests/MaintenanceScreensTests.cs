/*
 * Opens maintenance screens from the main menu and checks what each key shows: the Pt-Pt cleaning
 * steps, the pump's running arrow, the stirring speed arrows and the live measurement's stirring
 * choice. The vertical limits 39 and 441 are the top and bottom of LayoutTests.Screen. The live
 * measurement test reuses LayoutTests.AssertStirringShownWhole. Only the cleaning test swaps in a
 * simulated Pt-Pt probe, and it stops that probe's detection in finally.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using Ninject;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using SharedTests;
using Xunit;

namespace Presenters.Tests
{
    /// <summary>
    /// The maintenance menu's screens as the user opens them from the main menu: what a key shows stays between header and footer.
    /// </summary>
    public class MaintenanceScreensTests
    {
        [Fact]
        public void APtPtProbeShowsTheCleaningTileWhoseStepsTakeTheKeysAndShowTheRemainingTime()
        {
            ISmartProbeConnector probes = SimulatedTitration.DetectAlone("PtPt;Simulated Pt-Pt\n250;25\n");
            try
            {
                using (var program = InstrumentProgram.WithApplication())
                {
                    // The connector is rebound after the program is built but before the
                    // maintenance menu opens, and the Pt-Pt tile's visibility is then checked.
                    program.Kernel.Rebind<ISmartProbeConnector>().ToConstant(probes);
                    program.Tap("tileMaintenance");
                    Assert.True(((Control)program.Field("tilePtPtElectrode")).Visible);
                    program.Tap("tilePtPtElectrode");
                    // "Put in acid", opened from the selection's thread with its stirring choice hidden, has the keys.
                    Assert.True(InstrumentProgram.PumpUntil(() => program.Current is CleanElectrodeWaitAcidPresenter));
                    Assert.True(((Form)program.View).ContainsFocus, "the keys stay with " + Form.ActiveForm);
                    program.Press(Keys.F3);
                    var box = (ResultBox)program.Field("resultBoxInformation");
                    // The wait lasts until the second item's main text contains a colon, which the
                    // test takes as the remaining time being shown.
                    Assert.True(InstrumentProgram.PumpUntil(() => box.Items[1].MainResultText.Contains(":")));
                    var items = (UIElementPanelControl)box.Controls[0];
                    // Items lie in box coordinates, so the bottom is compared with the box's
                    // height.
                    Assert.True(items.Children[0].Bounds.Bottom <= box.Height, "remaining time " + items.Children[0].Bounds + " in " + box.Bounds);
                    Assert.Equal("", ((Footer)program.Field("_footer")).RightText);
                    program.Press(Keys.F1);
                    program.Press(Keys.F3);
                }
            }
            finally
            {
                probes.StopElectrodeDetection();
            }
        }

        [Fact]
        public void PumpArrowShownByTheDownKeyStaysBelowTheTitle()
        {
            using (var program = InstrumentProgram.WithApplication())
            {
                program.Tap("tileMaintenance");
                program.Tap("tilePumpActivation");
                program.Press(Keys.Down);
                var running = (Control)program.Field("pctbArrowDownBlack");
                // 39 and 441 are Screen's top and bottom (39 + 402).
                Assert.True(running.Visible && running.Top >= 39 && running.Bottom <= 441, "running arrow at " + running.Bounds);
                program.Press(Keys.Up);
            }
        }

        [Fact]
        public void StirringSpeedArrowsStandRightOfTheSpeed()
        {
            using (var program = InstrumentProgram.WithApplication())
            {
                program.Tap("tileMaintenance");
                program.Tap("tileStirringActivation");
                var choice = (Control)program.Field("clStirring");
                // This follows the same path as AssertStirringShownWhole, but checks left edges.
                // Each arrow must start at or past the speed's right edge, which is stricter than
                // that helper's right-edge test.
                UIElement[] parts = ((UIPanel)((UIElementPanelControl)choice.Controls[0]).Children[0]).Children.Cast<UIElement>().ToArray();
                Assert.True(parts.Skip(1).All(arrow => arrow.Bounds.Left >= parts[0].Bounds.Right), string.Join(" ", parts.Select(part => part.Bounds)));
            }
        }

        [Fact]
        public void LiveMeasurementShowsTheStirringSpeedWholeAboveTheKeys()
        {
            using (var program = InstrumentProgram.WithApplication())
            {
                program.Tap("tileMaintenance");
                program.Tap("tileLiveMeasurement");
                var choice = (Control)program.Field("clStirring");
                LayoutTests.AssertStirringShownWhole((Form)program.View);
                Assert.True(choice.Bottom <= 441, choice.Bounds.ToString());
                // Unlike the overlap check in LayoutTests, hidden siblings count here too.
                Assert.Empty(choice.Parent.Controls.Cast<Control>().Where(other => other != choice && other.Bounds.IntersectsWith(choice.Bounds)).Select(other => other.Name));
            }
        }
    }
}
