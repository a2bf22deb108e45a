/*
 * Shows one burette's syringe calibration results as either a grid of per-volume rows or a line
 * chart of percent errors against their limit bands. Load decides whether a second syringe can be
 * chosen and draws syringe one. DisplaySyringeData rebuilds the grid and then calls ShowChart for
 * the same syringe, so grid and chart always agree. The toggle button flips _syringeOneFlag and
 * redraws, while the Chart / Grid button only swaps which control is visible and never reloads
 * data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Data;
using Renvaren.Controls.SmartGrid;
using Renvaren.Controls.CompactChart;
using System.Linq;

namespace Embedded_FinalTest
{
    public partial class BuretteTestResultsForm : Form
    {
        /// <summary>
        /// Holds everything displayed; its SyringeTestResults list holds one entry per syringe,
        /// read with First for syringe one and Last for syringe two.
        /// </summary>
        private BuretteTestResults _buretteTestResults;
        private BuretteTestParameters _buretteManualTestParameters;
        /// <summary>
        /// True while syringe one is on screen; it decides which syringe the next toggle shows.
        /// </summary>
        private bool _syringeOneFlag;

        public BuretteTestParameters buretteManualTestParameters
        {
            get { return _buretteManualTestParameters; }
        }

        public BuretteTestResultsForm(BuretteTestResults buretteTestResults)
        {
            InitializeComponent();
            _buretteTestResults = new BuretteTestResults();
            _buretteManualTestParameters = new BuretteTestParameters();
            _buretteTestResults = buretteTestResults;
            _syringeOneFlag = true;
        }

        private void BuretteTestResultsForm_Load(object sender, EventArgs e)
        {
                        
            // Any count other than one offers the toggle; with a single syringe the button stays
            // hidden and the header keeps its designer text. An empty list also passes this test,
            // but DisplaySyringeData then throws because First has no element, so at least one
            // syringe result is required.
            if (_buretteTestResults.SyringeTestResults.Count != 1)
            {
                btnSyringeToggle.Visible = true;
                lblHeader.Text = "Burette test results - Syringe One";
            }

            DisplaySyringeData(SyringeId.One);
        }

        private void DisplaySyringeData(SyringeId SyringeId)
        {
            List<String> rowsToAdd = new List<String>();

            SyringeTestResults syringeTestResult;

            // With two entries First and Last are the two syringes; with only one, both pick the
            // same entry.
            if (SyringeId == SyringeId.One)
            {
                syringeTestResult = _buretteTestResults.SyringeTestResults.First();
            }
            else
            {
                syringeTestResult = _buretteTestResults.SyringeTestResults.Last();
            }

            // Clearing first keeps rows from stacking when a toggle redraws the grid.
            smartGrid1.Rows.Clear();
            Row headerRow = new Row();
            // The first row gives units under the designer's column headers: volumes in mL, then
            // systematic and random error each in uL and percent; Status gets no unit because only
            // six values fill seven columns.
            rowsToAdd.Add("mL");
            rowsToAdd.Add("mL");
            rowsToAdd.Add("uL");
            rowsToAdd.Add("%");
            rowsToAdd.Add("uL");
            rowsToAdd.Add("%");
            
            headerRow.Height = 25;
            headerRow.StringData = rowsToAdd.ToArray();
            smartGrid1.Rows.Add(headerRow);
            rowsToAdd.Clear();

            // RandomErrorInuL sets the row count, so every other per-volume list needs at least
            // that many elements or ElementAt throws; values are rounded to four decimals, e.g.
            // 0.123456 becomes 0.1235.
            for (int i = 0; i < syringeTestResult.RandomErrorInuL.Count; i++)
            {
                Row Row = new Row();

                rowsToAdd.Add(Math.Round(syringeTestResult.VolumeTargetInmL.ElementAt(i),4).ToString());
                rowsToAdd.Add(Math.Round(syringeTestResult.AverageVolumeInmL.ElementAt(i),4).ToString());
                rowsToAdd.Add(Math.Round((Double)syringeTestResult.AverageSystErrorInuL.ElementAt(i),4).ToString());
                rowsToAdd.Add(Math.Round((Double)syringeTestResult.AverageSystErrorInPer.ElementAt(i),4).ToString());
                rowsToAdd.Add(Math.Round(syringeTestResult.RandomErrorInuL.ElementAt(i), 4).ToString());
                rowsToAdd.Add(Math.Round(syringeTestResult.RandomErrorInPer.ElementAt(i), 4).ToString());
                rowsToAdd.Add(syringeTestResult.Status.ElementAt(i).ToString());

                Row.Height = 25;
                Row.StringData = rowsToAdd.ToArray();
                smartGrid1.Rows.Add(Row);
                rowsToAdd.Clear();
            }

            // The limit row puts each single limit under the errors it bounds, leaves measured
            // volume blank and omits Status.
            Row LimitRow = new Row();
            rowsToAdd.Add("Limit");
            rowsToAdd.Add("");
            rowsToAdd.Add(Math.Round(syringeTestResult.LimitSystematicErrorInuL,4).ToString());
            rowsToAdd.Add(Math.Round(syringeTestResult.LimitSystematicErrorInPer, 4).ToString());
            rowsToAdd.Add(Math.Round(syringeTestResult.LimitRandomErrorInuL, 4).ToString());
            rowsToAdd.Add(Math.Round(syringeTestResult.LimitRandomErrorInPer, 4).ToString());


            LimitRow.Height = 25;
            LimitRow.StringData = rowsToAdd.ToArray();
            smartGrid1.Rows.Add(LimitRow);
            rowsToAdd.Clear();

            // Only percent values reach the chart; the grid's row count gives the limit lines one
            // point per volume.
            ShowChart(syringeTestResult.AverageSystErrorInPer, syringeTestResult.RandomErrorInPer, syringeTestResult.LimitSystematicErrorInPer,
                                                                syringeTestResult.LimitRandomErrorInPer, syringeTestResult.RandomErrorInuL.Count, syringeTestResult.VolumeTargetInmL);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Target volumes become X labels, the two error curves are drawn in percent, and each
        /// limit becomes a pair of flat lines at plus and minus its value, colored like its curve.
        /// </summary>
        private void ShowChart(List<double> averageSystErrorInPer, List<double> randomErrorInPer, double maxSystematicErrorInPer, double maxRandomErrorInPer, int NumberDifferentVolume, List<double> VolumeTargetInmL)
        {
            syringeChart.Visible = true;
            // Clearing lets a toggle replace the previous syringe's curves instead of adding to
            // them.
            syringeChart.Series.Clear();

            // The volumes are turned into text for the labels series, which XSeriesName below ties
            // to the X axis by the name Labels; the two names must match.
            List<string> VolumeTarget = new List<string>();
            foreach (var volume in VolumeTargetInmL)
            {
                VolumeTarget.Add(volume.ToString());
            }

            //Alway add labels series to X CategorySeries
            Series chartSeriesLabels = new SeriesLabels(Color.Empty, "Labels", VolumeTarget.ToArray());
            Series chartSeriesSystematicError = new SeriesByData(Color.Coral, "Systematic Error", averageSystErrorInPer.ToArray()) { DisplayType = SeriesDisplay.Primary };
            Series chartSeriesRandomError = new SeriesByData(Color.MediumPurple, "Random Error", randomErrorInPer.ToArray()) { DisplayType = SeriesDisplay.Primary };

            List<double> SystematicErrorMax = new List<double>();
            List<double> SystematicErrorMin = new List<double>();
            // Repeating a limit once per volume draws a horizontal line: limit 0.2 with three
            // volumes gives {0.2, 0.2, 0.2} and {-0.2, -0.2, -0.2}.
            for (int i = 0; i < NumberDifferentVolume; i++)
            {
                SystematicErrorMax.Add(maxSystematicErrorInPer);
                SystematicErrorMin.Add(-1 * maxSystematicErrorInPer);
            }

            Series chartSeriesSystematicErrorLimitMax = new SeriesByData(Color.Coral, "Systematic Error Limit Max", SystematicErrorMax.ToArray()) { DisplayType = SeriesDisplay.Primary };
            Series chartSeriesSystematicErrorLimitMin = new SeriesByData(Color.Coral, "Systematic Error Limit Min", SystematicErrorMin.ToArray()) { DisplayType = SeriesDisplay.Primary };

            List<double> RandomErrorMax = new List<double>();
            List<double> RandomErrorMin = new List<double>();
            for (int i = 0; i < NumberDifferentVolume; i++)
            {
                RandomErrorMax.Add(maxRandomErrorInPer);
                RandomErrorMin.Add(-1 * maxRandomErrorInPer);
            }

            Series chartSeriesRandomErrorLimitMax = new SeriesByData(Color.MediumPurple, "Random Error Limit Max", RandomErrorMax.ToArray()) { DisplayType = SeriesDisplay.Primary };
            Series chartSeriesRandomErrorLimitMin = new SeriesByData(Color.MediumPurple, "Random Error Limit Min", RandomErrorMin.ToArray()) { DisplayType = SeriesDisplay.Primary };


            syringeChart.Series.Add(chartSeriesLabels);
            syringeChart.Series.Add(chartSeriesSystematicError);
            syringeChart.Series.Add(chartSeriesRandomError);
            syringeChart.Series.Add(chartSeriesSystematicErrorLimitMax);
            syringeChart.Series.Add(chartSeriesSystematicErrorLimitMin);
            syringeChart.Series.Add(chartSeriesRandomErrorLimitMax);
            syringeChart.Series.Add(chartSeriesRandomErrorLimitMin);

            syringeChart.BackColor = Color.White;
            syringeChart.Margin = new MarginPadding(40, 16, 20, 16);
            syringeChart.ChartType = ChartType.Line;
            syringeChart.LineChart.XSeriesName = "Labels";
            syringeChart.LineChart.MarkerStyle = MarkerStyle.Dot;
            syringeChart.LineChart.LineSize = 3;
            syringeChart.LineChart.PrimaryAxis.FormatString = "{0:F1}%";
            // The value axis is fixed at -0.3 to 0.3 in steps of 0.1 rather than computed from the
            // data, labelled like -0.3%.
            syringeChart.LineChart.PrimaryAxis.AxisComputation = AxisComputation.Manual;
            syringeChart.LineChart.PrimaryAxis.Minimum = -0.3;
            syringeChart.LineChart.PrimaryAxis.Maximum = 0.3;
            syringeChart.LineChart.PrimaryAxis.Unit = 0.1;
            syringeChart.LineChart.Vertical = true;
        }


        private void btnBuretteDetails_Click(object sender, EventArgs e)
        {
            
        }

        private void btnChartGrid_Click(object sender, EventArgs e)
        {
            // Only the grid's visibility decides the swap; both controls already hold the current
            // syringe's data.
            if (smartGrid1.Visible)
            {
                smartGrid1.Visible = false;
                syringeChart.Visible = true;
            }
            else
            {
                smartGrid1.Visible = true;
                syringeChart.Visible = false;
            }
        }

        private void btnSyringeToggle_Click(object sender, EventArgs e)
        {
            // Header and flag change before the redraw so the label always names the syringe
            // drawn.
            if (_syringeOneFlag)
            {
                lblHeader.Text = "Burette test results - Syringe Two";
                _syringeOneFlag = false;
                DisplaySyringeData(SyringeId.Two);
            }
            else
            {
                lblHeader.Text = "Burette test results - Syringe One";
                _syringeOneFlag = true;
                DisplaySyringeData(SyringeId.One);
            }
        }

        private void smartGrid1_CellClick(object sender, CellEventArgs e)
        {

        }

    }
}
