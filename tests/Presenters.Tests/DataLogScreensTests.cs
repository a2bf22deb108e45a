using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using Ninject;
using SharedTests;
using Xunit;

namespace Presenters.Tests
{
    /// <summary>
    /// The data log's filter and results screens as the user sees them on the instrument's 640x480 screen.
    /// </summary>
    public class DataLogScreensTests
    {
        [Fact]
        public void TheChartPageOfASingleResultDrawsItsPoint()
        {
            using (var program = ViewInputTests.WithTheDatabase())
            {
                program.SaveSampleResult("Vinegar", 4.2);
                var chart = ShowTheChartPage(program);

                // The point, amid the value axis' range (not on the axis line of an empty range).
                Control host = chart.Controls[0];
                using (var bitmap = new Bitmap(host.Width, host.Height))
                {
                    host.DrawToBitmap(bitmap, new Rectangle(Point.Empty, host.Size));
                    var rows = new List<int>();
                    for (int x = 0; x < bitmap.Width; x++)
                        for (int y = 0; y < bitmap.Height; y++)
                            if (bitmap.GetPixel(x, y).ToArgb() == Color.DarkBlue.ToArgb()) rows.Add(y);
                    Assert.True(rows.Count > 10 && Math.Abs(rows.Average() - host.Height / 2) < host.Height / 4, rows.Count + " pixels of the point");
                }
            }
        }

        [Fact]
        public void TheChartPagePrintsOnTheZeroKeyUnderTheResultsNameScaledToItsValues()
        {
            string printer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterOutput.txt");
            File.Delete(printer);
            // A measurement without acceptance limit: its result's limit as the application holds it (active, double.MinValue to MaxValue).
            var application = new ToutatisApplication { Name = "Acidity", DataModelVersion = ToutatisApplication.CurrentDataModelVersion };
            application.Methods.Add(new MeasurementMethod { Name = "Measure", ActiveOnSampleAnalysis = true, Result = new MeasurementResultParameters() });
            InstrumentProgram.NewDatabase(application);
            using (var program = new InstrumentProgram(SettingsMaintenanceJobsTests.DatabaseRepositories))
            {
                foreach (double pH in new[] { 4.0, 4.5, 5.0 })
                {
                    program.SaveSampleResult("Vinegar", pH, resultName: "Acid");
                }

                program.Kernel.Get<IResultsRepository>().Filter.ApplicationName = "Acidity";
                ShowTheChartPage(program);
                program.Press(Keys.D0);
                Assert.True(InstrumentProgram.PumpUntil(() => File.Exists(printer) && File.ReadAllText(printer).Contains("BM")));
                Assert.Contains("\u001BEAcid\u001BF", File.ReadAllText(printer));

                // The middle result's cross amid the plot area (830x400, its axes 40 dots in), not on the x axis with the others.
                using (var graph = new Bitmap("DataLogCurve.bmp"))
                {
                    Assert.True(Enumerable.Range(100, 200).Any(y => graph.GetPixel(425, y).ToArgb() == Color.Black.ToArgb()));
                }
            }
        }

        /// <summary>Opens the data log's results from the main menu and pages on to the chart page, once the results are read.</summary>
        private static Control ShowTheChartPage(InstrumentProgram program)
        {
            program.Tap("tileDataLog");
            program.Press(Keys.F3);
            program.Press(Keys.F3);
            var chart = (Control)program.Field("chart");
            Assert.True(InstrumentProgram.PumpUntil(() =>
            {
                if (!chart.Visible)
                {
                    program.Press(Keys.Right);
                }

                return chart.Visible;
            }));
            return chart;
        }

        [Fact]
        public void TheElectrodeCalibrationHistoryPagesItsChartPrintsAndLeavesWithKeys()
        {
            string printer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterOutput.txt");
            File.Delete(printer);
            using (var program = OpenTheElectrodeCalibrations())
            {
                Assert.IsType<DataLogElectrodeCalibrationsPresenter>(program.Current);

                // Down to the calibrations, Right to the chart of the first electrode's history, printed, Right to the next page.
                var chart = (Control)program.Field("panelGraph1");
                program.Press(Keys.Down);
                program.Press(Keys.Right);
                Assert.True(chart.Visible);
                program.Press(Keys.F2);
                Assert.True(InstrumentProgram.PumpUntil(() => File.Exists(printer)));
                program.Press(Keys.Right);
                Assert.False(chart.Visible);
                program.Press(Keys.F1);
                Assert.IsType<MainPresenter>(program.Current);
            }
        }

        [Fact]
        public void TheElectrodeCalibrationExportChoosesTheElectrodeWithLeftAndRight()
        {
            using (var program = OpenTheElectrodeCalibrations(Keys.Down))
            {
                Assert.IsType<DataLogElectrodeCalibrationResultsExportPresenter>(program.Current);
                var export = (IDataLogElectrodeCalibrationsView)program.View;
                program.Press(Keys.Right);
                Assert.Equal(1, export.ElectrodeSelectedIndex);
                program.Press(Keys.Left);
                Assert.Equal(0, export.ElectrodeSelectedIndex);
            }
        }

        /// <summary>
        /// Starts the program with the simulated probes and opens the electrode calibrations of the data log's choice that the
        /// given keys select (none: View, Down: Export) from the main menu.
        /// </summary>
        private static InstrumentProgram OpenTheElectrodeCalibrations(params Keys[] choice)
        {
            var program = new InstrumentProgram(kernel => kernel.Rebind<ISmartProbeConnector>().ToConstant(SimulatedTitration.Probes.Value));
            program.Tap("tileDataLog");
            foreach (Keys key in choice)
            {
                program.Press(key);
            }

            program.Press(Keys.F3);
            var filter = (IDataLogFilterView)program.View;
            for (int i = 0; i < 10 && filter.ResultType != ResultType.ElectrodeCalibration; i++)
            {
                program.Press(Keys.Right);
            }

            program.Press(Keys.F3);
            return program;
        }

        [Fact]
        public void TheWaitingBoxOfTheFilterLiesOnTheScreenAndItsHiddenKeyShowsNoText()
        {
            using (var program = ViewInputTests.WithTheDatabase())
            {
                program.Tap("tileDataLog");
                program.Press(Keys.F3);
                program.Press(Keys.Right);

                var box = (Form)program.Field("_waitingMessageView");
                Assert.True(box.Visible && new Rectangle(0, 0, 640, 480).Contains(box.Bounds), box.Bounds.ToString());

                // The filter hides its left soft key (ButtonState.Hidden): no text on it.
                Assert.Equal("", ((ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Footer)program.Field("_footer")).LeftText);
            }
        }
    }
}
