using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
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
        public void APtPtProbeShowsThePtPtCleaningTile()
        {
            ISmartProbeConnector probes = SimulatedTitration.DetectAlone("PtPt;Simulated Pt-Pt\n250;25\n");
            try
            {
                using (var program = InstrumentProgram.WithApplication())
                {
                    program.Kernel.Rebind<ISmartProbeConnector>().ToConstant(probes);
                    program.Tap("tileMaintenance");
                    Assert.True(((Control)program.Field("tilePtPtElectrode")).Visible);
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
                Assert.Empty(choice.Parent.Controls.Cast<Control>().Where(other => other != choice && other.Bounds.IntersectsWith(choice.Bounds)).Select(other => other.Name));
            }
        }
    }
}
