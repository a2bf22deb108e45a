/*
 * Drives the screen shown while a titration runs. It fills a strip of information cells, feeds a
 * live chart and shows either a warning or a stability bar under the chart. The presenter's
 * setters write text into the strip at cell indices that depend on whether cell drift is shown, so
 * CellDriftVisible should be set before the value setters. InitializeGraph picks which fields of
 * each curve point go on each axis, and it must run before AddGraphData with an array, which
 * writes to the chart's first series.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.WinCE.Tools;
using Constants = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Constants;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public class RunTitrationView : RunMethodBaseView, IRunTitrationView
    {
        #region Builder

        public RunTitrationView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            InitializeComponent();
            // The volume starts at 0 mL. Its unit also names the X axis whenever the curve is not
            // plotted against time.
            _volume = new Volume(0.0, VolumeUnit.mL);
            resultBoxInformation.Visible = false;
            lblWarning.Text = string.Empty;
            lblWarning.ForeColor = GraphicLibrary.Constants.ColorWarning;
            DefineControlNavigation(0, 0, clStirring);
            _ySerie = new XYSerie("Y1", Color.DarkBlue);
        }
        #endregion

        #region Fields

        private bool _isCellDriftVisible;
        private CurveAbscisseType _xAxisType;
        private CurveOrdinateType _yAxisType;
        private double _temperatureValue;
        private string _temperatureUnit;
        private readonly Volume _volume;
        private readonly XYSerie _ySerie;

        #endregion

        #region Implementation of IRunTitrationView

        public string MainMeasureValue
        {
            set { boxInformation[0] = value; }
        }

        public double VolumeValue
        {
            set
            {
                _volume.Value = value;
                DisplayVolume();
            }
        }

        private void DisplayVolume()
        {
            // With drift shown, cell 1 holds the drift and every later cell moves up by one. With
            // drift hidden, the cells are 0 measure, 1 volume, 2 duration and 3 temperature.
            int cellIndex = _isCellDriftVisible
                                ? 2
                                : 1;
            boxInformation[cellIndex] = _volume.ToString();
        }

        public string DurationValue
        {
            set
            {
                int cellIndex = _isCellDriftVisible
                                    ? 3
                                    : 2;
                boxInformation[cellIndex] = value;
            }
        }

        public double TemperatureValue
        {
            set
            {
                _temperatureValue = value;
                DisplayTemperature();
            }
        }

        public string TemperatureUnit
        {
            set
            {
                _temperatureUnit = value;
                DisplayTemperature();
            }
        }

        private void DisplayTemperature()
        {
            int cellIndex = _isCellDriftVisible
                               ? 4
                               : 3;
            // Both temperature setters redraw this cell, so it always joins the latest value with
            // the latest unit. For example, 23.456 becomes "23.5" followed by a space and the
            // unit, using the current culture's decimal separator.
            boxInformation[cellIndex] = _temperatureValue.ToString("00.0", CultureInfo.CurrentCulture) + " " + _temperatureUnit;
        }

        public string PrimaryAxisFormatString
        {
            set { chart.PrimaryAxis.LabelsFormat = value; }
        }

        public string Warning
        {
            set
            {
                lblWarning.Text = value;
                lblWarning.Visible = !String.IsNullOrEmpty(value);
                // With drift hidden, the stability bar and its header stay hidden. Otherwise the
                // warning and the bar take turns in the same row below the chart.
                if (!_isCellDriftVisible)
                {
                    return;
                }
                pgbCellStandby.Visible = !lblWarning.Visible;
                lblKFStabilityHeader.Visible = pgbCellStandby.Visible;
            }
        }

        public string CellDriftValue
        {
            set { boxInformation[1] = value; }
        }

        public bool CellDriftVisible
        {
            set
            {
                _isCellDriftVisible = value;
                // Text already in the cells is not moved, so only values written after this call
                // land at the new indices.
                boxInformation.CellCount = _isCellDriftVisible
                                               ? 5
                                               : 4;
                pgbCellStandby.Visible = value;
                lblKFStabilityHeader.Visible = value;
            }
        }
        public int CellDriftStability
        {
            set { pgbCellStandby.Value = value; }
        }

        public void InitializeGraph(CurveAbscisseType abscisseType, CurveOrdinateType ordinateType, double ordinateMinimumRange)
        {
            chart.PrimaryAxis.Name = EnumHelper.GetDescription(ordinateType);
            _xAxisType = abscisseType;
            _yAxisType = ordinateType;
            switch (_xAxisType)
            {
                case CurveAbscisseType.Time:
                    // A time axis is labelled in seconds, and any other abscissa takes the
                    // description of the volume unit.
                    chart.XAxis.Name = "s";
                    break;
                default:
                    chart.XAxis.Name = EnumHelper.GetDescription(_volume.Unit);
                    break;
            }
            // The array overload of AddGraphData writes to the first series, so a series must
            // exist here before points arrive.
            chart.YSeries.Add(_ySerie);
            chart.PrimaryAxis.MinimumRange = ordinateMinimumRange;
        }

        /// <summary>
        /// The values go into the chart unchanged, so the caller must pass them already in the axis
        /// terms chosen by InitializeGraph.
        /// </summary>
        public void AddGraphData(double abscissa, double ordinate)
        {
            chart.AddXValue(abscissa);
            _ySerie.AddValue(ordinate);
        }

        public void AddGraphData(ResultCurvePoint[] points)
        {
            // A single point uses the one-value calls, while any other count, including an empty
            // array, goes through the bulk calls.
            if (points.Length == 1)
            {
                ResultCurvePoint point = points[0];
                chart.AddXValue(_xAxisType == CurveAbscisseType.Time
                                    ? point.Time
                                    : point.Volume);
                // The ordinate is the point's volume only for a Volume ordinate type, and the
                // point's Ordinate value for every other type.
                chart.YSeries.First().AddValue(_yAxisType == CurveOrdinateType.Volume
                                                   ? point.Volume
                                                   : point.Ordinate);
            }
            else
            {
                chart.AddXValues(points.Select(point => _xAxisType == CurveAbscisseType.Time
                                                            ? point.Time
                                                            : point.Volume));
                chart.YSeries.First().AddValues(points.Select(point => _yAxisType == CurveOrdinateType.Volume
                                                                           ? point.Volume
                                                                           : point.Ordinate));
            }
        }

        #endregion

        #region Standard Methods

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so the base disposal does the real work.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the chart, the information strip, the warning label and the stability bar over
        /// the controls inherited from the base view. The SetChildIndex(…, 0) calls each move a
        /// control to the front, so the warning label, placed last, ends up frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            chart = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.XYChart();
            lblWarning = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.AnimatedLabel();
            boxInformation = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.RabbitBox();
            pgbCellStandby = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ThreeColorsProgressBar();
            lblKFStabilityHeader = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            SuspendLayout();
            // 
            // clStirring
            // 
            clStirring.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MonospaceStandard;
            // 
            // labelAction, pairsOperator, pairsSolution, pairsBlank, clStirring: above the chart, as on the other run steps
            // 
            PlaceRunLines();
            // 
            // chart
            // 
            this.chart.Dynamic = true;
            this.chart.Location = new System.Drawing.Point(10, 176);
            this.chart.Name = "chart";
            this.chart.Size = new System.Drawing.Size(610, 210);
            this.chart.TabIndex = 46;
            // 
            // lblWarning
            // 
            this.lblWarning.BackColor = System.Drawing.Color.Transparent;
            this.lblWarning.ForeColor = System.Drawing.Color.Coral;
            this.lblWarning.Location = new System.Drawing.Point(20, 412);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(411, 25);
            this.lblWarning.TabIndex = 41;
            this.lblWarning.Text = "!warning!";
            // 
            // boxInformation
            // 
            this.boxInformation.BackColor = System.Drawing.Color.Transparent;
            this.boxInformation.CellCount = 4;
            this.boxInformation.CellText = new string[] {
        "",
        "",
        "",
        ""};
            this.boxInformation.Location = new System.Drawing.Point(20, 386);
            this.boxInformation.Name = "boxInformation";
            this.boxInformation.Size = new System.Drawing.Size(600, 24);
            this.boxInformation.TabIndex = 51;
            this.boxInformation.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MonospaceSmall;
            // 
            // pgbCellStandby
            // 
            this.pgbCellStandby.BackColor = System.Drawing.Color.Transparent;
            this.pgbCellStandby.Location = new System.Drawing.Point(128, 412);
            this.pgbCellStandby.Name = "pgbCellStandby";
            this.pgbCellStandby.ProgressCornerRadius = 11;
            this.pgbCellStandby.RoundedCornerRadius = 13;
            this.pgbCellStandby.Size = new System.Drawing.Size(158, 25);
            this.pgbCellStandby.TabIndex = 52;
            this.pgbCellStandby.Visible = false;
            // 
            // lblKFStabilityHeader
            // 
            this.lblKFStabilityHeader.AutoSize = false;
            this.lblKFStabilityHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblKFStabilityHeader.BorderThickness = -1;
            this.lblKFStabilityHeader.CornerRadius = 0;
            this.lblKFStabilityHeader.Location = new System.Drawing.Point(20, 412);
            this.lblKFStabilityHeader.Name = "lblKFStabilityHeader";
            this.lblKFStabilityHeader.Size = new System.Drawing.Size(102, 25);
            this.lblKFStabilityHeader.TabIndex = 59;
            this.lblKFStabilityHeader.Text = "Stability:";
            this.lblKFStabilityHeader.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.MiddleLeft;
            this.lblKFStabilityHeader.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MonospaceSmall;
            this.lblKFStabilityHeader.Visible = false;
            this.lblKFStabilityHeader.WordWrap = true;
            // 
            // RunTitrationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Controls.Add(this.lblWarning);
            this.Controls.Add(this.lblKFStabilityHeader);
            this.Controls.Add(this.pgbCellStandby);
            this.Controls.Add(this.chart);
            this.Controls.Add(this.boxInformation);
            this.Name = "RunTitrationView";
            this.Text = "AnalysisInProgress";
            this.Controls.SetChildIndex(this.boxInformation, 0);
            this.Controls.SetChildIndex(labelAction, 0);
            this.Controls.SetChildIndex(pairsOperator, 0);
            this.Controls.SetChildIndex(pairsSolution, 0);
            this.Controls.SetChildIndex(clStirring, 0);
            this.Controls.SetChildIndex(pairsBlank, 0);
            this.Controls.SetChildIndex(resultBoxInformation, 0);
            this.Controls.SetChildIndex(this.chart, 0);
            this.Controls.SetChildIndex(this.pgbCellStandby, 0);
            this.Controls.SetChildIndex(this.lblKFStabilityHeader, 0);
            this.Controls.SetChildIndex(this.lblWarning, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// These controls are created in InitializeComponent, which the constructor calls before it
        /// touches any of them.
        /// </summary>
        private XYChart chart;
        private AnimatedLabel lblWarning;
        private RabbitBox boxInformation;
        private IContainer components;
        private ThreeColorsProgressBar pgbCellStandby;
        private GraphicLibrary.Label lblKFStabilityHeader;
        #endregion
    }
}
