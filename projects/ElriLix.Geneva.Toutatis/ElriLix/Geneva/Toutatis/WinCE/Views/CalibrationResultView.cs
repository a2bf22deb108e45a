/*
 * Shows the outcome of a calibration across up to three screens that share one area: a result list
 * with an alarm line, an optional curve chart, and a grid with one row per buffer. The screens are
 * panels that are shown or hidden by the selected bullet of virtualScreenIndicators. The shared
 * flag _graphPresent, set only by GraphCalibrationCurve, decides whether bullet 1 means the chart
 * or the grid. GraphCalibrationCurve therefore has to run before the user changes screens.
 * ConfigureColumnTitles sets the six grid columns that the data arrays passed to AddBufferRow
 * fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Data.Properties;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Views.Properties;
using ElriLix.Geneva.WinCE.Tools;
using ResultStatus = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultStatus;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public class CalibrationResultView : View, ICalibrationResultView
	{
		private System.Windows.Forms.Panel panResults;
		private System.Windows.Forms.Panel panGraph;
        private Panel panBuffersGrid;
		private XYChart chart;
        private System.ComponentModel.IContainer components;
        private Pairs pairLinearRegressionCoefficient;
	    private VirtualScreenIndicators virtualScreenIndicators;
        private GraphicLibrary.Label labelProbe;
        private GraphicLibrary.Label labelBuffersID;
        private GraphicLibrary.Label labelValidation;
	    private ResultBox resultBox;
        /// <summary>
        /// False until GraphCalibrationCurve gets a non-null curve. While false, only two bullets
        /// exist and the chart panel can never be shown.
        /// </summary>
        private bool _graphPresent;
	    private GraphicLibrary.Label labelResults;
        private Pairs pairsNumberOfPoints;
        private Grid gridCalibrationResults;
        private AnimatedLabel lblAlarm;
		public CalibrationResultView(ILogger logger, ISoundsPlayer player)
            :base(logger, player)
		{
			InitializeComponent();

	        // The alarm label stays hidden until Alarm is set to a non-empty text.
	        lblAlarm.Visible = false;
	        panResults.Visible = true;
		    panGraph.Visible = false;
            panBuffersGrid.Visible = false;
            SendKeyDownToCurrentSelectableControl = true;
		    // Bullet 0 matches the panel state above, where panResults is the only visible panel.
		    virtualScreenIndicators.SelectedBullet = 0;
		}

        public override void DefineControlNavigation()
	    {
            DefineControlNavigation(0, 0, virtualScreenIndicators);
	    }

	    public string ProbeIdentification
	    {
            set { labelProbe.Text = value; }
	    }

	    public string  BuffersType
	    {
            set { labelBuffersID.Text = value; }
	    }

        public void DisplayResults(IEnumerable<string> lines, WinCE.StatusIndicator status)
	    {
	        // Reuses the input if it is already an array, so the sequence is enumerated only once
	        // for both uses below.
	        var linesArray = lines as string[] ?? lines.ToArray();
	        // Every line added by this call gets the same status.
	        var resultStatus = Helpers.ToResultStatus(status);
            foreach (var line in linesArray)
            {
                resultBox.Items.Add(new ResultItem { MainResultText = line, Status = resultStatus });
            }
	        resultBox.StartAnimation();
            // The chart panel's header repeats the same lines as one CSV string.
            labelResults.Text = linesArray.ToCsvText();
        }

	    public void Terminate()
	    {
            // Hiding and clearing leaves the box empty, so a later DisplayResults starts without
            // the earlier lines.
            resultBox.Hide();
	        resultBox.Items.Clear();
	    }

        public string Alarm
	    {
	        set
	        {
	            lblAlarm.Text = value;
	            // A null or empty value hides the label instead of showing an empty line.
	            lblAlarm.Visible = !string.IsNullOrEmpty(value);
	        }
	    }

	    public string NumberOfBuffers
        {
            set { pairsNumberOfPoints.NormalText = value; }
        }

        public string LinearRegressionCoefficient
	    {
            set { pairLinearRegressionCoefficient.NormalText = value; }
	    }

        public void AddBufferRow(IEnumerable<string> lines)
        {
            // Each call appends one row. Its cells follow the column order set by
            // ConfigureColumnTitles.
            gridCalibrationResults.Rows.Add(new RowElement { Data = lines.ToArray() });
            // Once a second row exists, the active row is reset to index 1 on every call. For
            // example, the first call gives Count 1 and nothing changes; the second and third
            // calls both set ActiveRowIndex to 1.
            if (gridCalibrationResults.Rows.Count > 1)
            {
                gridCalibrationResults.ActiveRowIndex = 1;
            }
        }

        public void ConfigureColumnTitles(string columnBufferType, string columnBufferValue)
        {
            // Clearing first lets the method be called again without duplicating columns. The
            // widths share space by FillWeight: "#" gets 20, duration gets 75, and the other four
            // get 100 each.
            gridCalibrationResults.Columns.Clear();
            gridCalibrationResults.Columns.Add(new ColumnElement { HeaderText = "#", FillWeight = 20F, MinimumWidth = 10 });
            gridCalibrationResults.Columns.Add(new ColumnElement { HeaderText = columnBufferType, FillWeight = 100F, MinimumWidth = 10 });
            gridCalibrationResults.Columns.Add(new ColumnElement { HeaderText = Resources.CalibrationResultViewColumnTitleMeasurement, FillWeight = 100F, MinimumWidth = 10 });
            gridCalibrationResults.Columns.Add(new ColumnElement { HeaderText = columnBufferValue, FillWeight = 100F, MinimumWidth = 10 });
            gridCalibrationResults.Columns.Add(new ColumnElement { HeaderText = Resources.CalibrationResultViewColumnTitleTemperature, FillWeight = 100F, MinimumWidth = 10 });
            gridCalibrationResults.Columns.Add(new ColumnElement { HeaderText = Resources.CalibrationResultViewColumnTitleDuration, FillWeight = 75F, MinimumWidth = 10 });
            //AutoSizeColumns.Header and AutoSizeColumns.Data work well but it is a little bit slower than AutoSizeColumns.DisplayedCells
            gridCalibrationResults.AutoResizeColumns(AutoSizeColumns.DisplayedCells);
            // Making the selection colours equal to the normal colours overrides the blue and
            // white set in InitializeComponent, so the selected cell looks like any other.
            gridCalibrationResults.SelectionBackColor = gridCalibrationResults.BackColor;
            gridCalibrationResults.SelectionForeColor = gridCalibrationResults.ForeColor;
            gridCalibrationResults.FullRowSelect = false;
        }

        public void GraphCalibrationCurve(CalibrationCurve calibrationCurve)
	    {
            // With no curve, the view keeps two bullets: 0 is the results and 1 is the grid.
            if (calibrationCurve == null)
            {
                return;
            }

            _graphPresent = true;
            // With the chart added, the bullets map as 0 results, 1 chart, 2 grid.
            virtualScreenIndicators.NumberOfBullets = 3;
            chart.XAxis.Name = CommonDataResources.pH;
            chart.PrimaryAxis.Name = calibrationCurve.OrdinateType.GetDescription();
            // The X values come from Volumes, and the single Y series comes from Ordinates.
            chart.AddXValues(calibrationCurve.Volumes);
            chart.YSeries.Add(new XYSerie("Y", System.Drawing.Color.DarkBlue, calibrationCurve.Ordinates));
            // Each marker's colour is derived from the colour of the one before it, starting from
            // Color.Empty.
            var previousColor = System.Drawing.Color.Empty;
            foreach (var calibrationMark in calibrationCurve.CalibrationMarks)
            {
                previousColor = Helpers.GetNextColorToUse(previousColor);
                chart.AddMarker(new XYMarker(calibrationMark.X, calibrationMark.Y, calibrationMark.XLabel, calibrationMark.YLabel, calibrationMark.Name, previousColor));
            }
        }

	    /// <summary>
	    /// Shows the panel that matches the selected bullet. For example, with no graph, bullet 1
	    /// shows panBuffersGrid, while panGraph keeps the hidden state set in the constructor.
	    /// </summary>
	    private void virtualScreenIndicators_SelectionChanged(object sender, EventArgs e)
	    {
	        panResults.Visible = virtualScreenIndicators.SelectedBullet == 0;
	        if (_graphPresent)
            {
                panGraph.Visible = virtualScreenIndicators.SelectedBullet == 1;
                panBuffersGrid.Visible = virtualScreenIndicators.SelectedBullet == 2;
            }
            else
            {
                panBuffersGrid.Visible = virtualScreenIndicators.SelectedBullet == 1;
            }
	    }

		/// <summary> 
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container only on an explicit dispose, then lets the base view
			// release its own resources.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur de composants

		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElriLix.Geneva.Toutatis.WinCE.Views.CalibrationResultView));
            this.panResults = new System.Windows.Forms.Panel();
            this.pairsNumberOfPoints = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.resultBox = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultBox();
            this.lblAlarm = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.AnimatedLabel();
            this.panGraph = new System.Windows.Forms.Panel();
            this.labelResults = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.chart = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.XYChart();
            this.pairLinearRegressionCoefficient = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.panBuffersGrid = new System.Windows.Forms.Panel();
            this.gridCalibrationResults = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Grid();
            this.virtualScreenIndicators = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.VirtualScreenIndicators();
            this.labelProbe = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelBuffersID = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelValidation = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.panResults.SuspendLayout();
            this.panGraph.SuspendLayout();
            this.panBuffersGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // panResults
            // 
            this.panResults.BackColor = System.Drawing.Color.Transparent;
            this.panResults.Controls.Add(this.pairsNumberOfPoints);
            this.panResults.Controls.Add(this.resultBox);
            this.panResults.Controls.Add(this.lblAlarm);
            resources.ApplyResources(this.panResults, "panResults");
            this.panResults.Location = new System.Drawing.Point(10, 132);
            this.panResults.Size = new System.Drawing.Size(620, 272);
            this.panResults.Name = "panResults";
            // 
            // pairsNumberOfPoints
            // 
            this.pairsNumberOfPoints.BackColor = System.Drawing.Color.Transparent;
            this.pairsNumberOfPoints.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsNumberOfPoints.BoldText = "Number of points:";
            this.pairsNumberOfPoints.BoldTextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            resources.ApplyResources(this.pairsNumberOfPoints, "pairsNumberOfPoints");
            this.pairsNumberOfPoints.Size = new System.Drawing.Size(620, 28);
            this.pairsNumberOfPoints.Name = "pairsNumberOfPoints";
            this.pairsNumberOfPoints.NormalLabelColor = System.Drawing.Color.Black;
            // 
            // resultBox
            // 
            this.resultBox.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.resultBox, "resultBox");
            this.resultBox.Location = new System.Drawing.Point(0, 32);
            this.resultBox.Size = new System.Drawing.Size(620, 200);
            this.resultBox.Name = "resultBox";
            // 
            // lblAlarm
            // 
            this.lblAlarm.BackColor = System.Drawing.Color.Transparent;
            this.lblAlarm.ForeColor = System.Drawing.Color.Coral;
            resources.ApplyResources(this.lblAlarm, "lblAlarm");
            this.lblAlarm.Location = new System.Drawing.Point(0, 236);
            this.lblAlarm.Size = new System.Drawing.Size(620, 30);
            this.lblAlarm.Name = "lblAlarm";
            this.lblAlarm.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            // 
            // panGraph
            // 
            this.panGraph.BackColor = System.Drawing.Color.Transparent;
            this.panGraph.Controls.Add(this.labelResults);
            this.panGraph.Controls.Add(this.chart);
            this.panGraph.Controls.Add(this.pairLinearRegressionCoefficient);
            resources.ApplyResources(this.panGraph, "panGraph");
            this.panGraph.Location = new System.Drawing.Point(10, 132);
            this.panGraph.Size = new System.Drawing.Size(620, 272);
            this.panGraph.Name = "panGraph";
            // 
            // labelResults
            // 
            this.labelResults.AutoSize = false;
            this.labelResults.BackColor = System.Drawing.Color.Transparent;
            this.labelResults.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelResults.BorderThickness = -1;
            this.labelResults.CornerRadius = 0;
            resources.ApplyResources(this.labelResults, "labelResults");
            this.labelResults.Size = new System.Drawing.Size(620, 25);
            this.labelResults.Name = "labelResults";
            this.labelResults.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.labelResults.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MediumNormalBlack;
            this.labelResults.WordWrap = true;
            // 
            // chart
            // 
            resources.ApplyResources(this.chart, "chart");
            this.chart.Location = new System.Drawing.Point(0, 27);
            this.chart.Size = new System.Drawing.Size(620, 215);
            this.chart.Name = "chart";
            // 
            // pairLinearRegressionCoefficient
            // 
            this.pairLinearRegressionCoefficient.BackColor = System.Drawing.Color.Transparent;
            this.pairLinearRegressionCoefficient.BoldLabelColor = System.Drawing.Color.Black;
            this.pairLinearRegressionCoefficient.BoldSplitPercent = 65;
            this.pairLinearRegressionCoefficient.BoldText = "Linear regression coefficient:";
            this.pairLinearRegressionCoefficient.BoldTextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            resources.ApplyResources(this.pairLinearRegressionCoefficient, "pairLinearRegressionCoefficient");
            this.pairLinearRegressionCoefficient.Location = new System.Drawing.Point(0, 244);
            this.pairLinearRegressionCoefficient.Size = new System.Drawing.Size(620, 28);
            this.pairLinearRegressionCoefficient.Name = "pairLinearRegressionCoefficient";
            this.pairLinearRegressionCoefficient.NormalLabelColor = System.Drawing.Color.Black;
            this.pairLinearRegressionCoefficient.NormalText = "!12.12!";
            // 
            // panBuffersGrid
            // 
            this.panBuffersGrid.BackColor = System.Drawing.Color.Transparent;
            this.panBuffersGrid.Controls.Add(this.gridCalibrationResults);
            resources.ApplyResources(this.panBuffersGrid, "panBuffersGrid");
            this.panBuffersGrid.Location = new System.Drawing.Point(10, 132);
            this.panBuffersGrid.Size = new System.Drawing.Size(620, 272);
            this.panBuffersGrid.Name = "panBuffersGrid";
            // 
            // gridCalibrationResults
            // 
            this.gridCalibrationResults.ActiveColumnIndex = -1;
            this.gridCalibrationResults.BackColor = System.Drawing.Color.Transparent;
            this.gridCalibrationResults.GridBorderColor = System.Drawing.Color.Black;
            this.gridCalibrationResults.HeaderFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MediumBoldBlack;
            resources.ApplyResources(this.gridCalibrationResults, "gridCalibrationResults");
            this.gridCalibrationResults.Size = new System.Drawing.Size(620, 272);
            this.gridCalibrationResults.Name = "gridCalibrationResults";
            this.gridCalibrationResults.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.gridCalibrationResults.SelectionForeColor = System.Drawing.Color.White;
            this.gridCalibrationResults.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.SmallNormalBlack;
            this.gridCalibrationResults.TopmostRowIndex = -1;
            // 
            // virtualScreenIndicators
            // 
            this.virtualScreenIndicators.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.virtualScreenIndicators, "virtualScreenIndicators");
            this.virtualScreenIndicators.Location = new System.Drawing.Point(270, 410);
            this.virtualScreenIndicators.Size = new System.Drawing.Size(100, 20);
            this.virtualScreenIndicators.Name = "virtualScreenIndicators";
            this.virtualScreenIndicators.NumberOfBullets = 2;
            this.virtualScreenIndicators.SelectedBullet = 0;
            this.virtualScreenIndicators.SelectionChanged += new System.EventHandler(this.virtualScreenIndicators_SelectionChanged);
            // 
            // labelProbe
            // 
            this.labelProbe.AutoSize = false;
            this.labelProbe.BackColor = System.Drawing.Color.Transparent;
            this.labelProbe.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelProbe.BorderThickness = -1;
            this.labelProbe.CornerRadius = 0;
            resources.ApplyResources(this.labelProbe, "labelProbe");
            this.labelProbe.Location = new System.Drawing.Point(10, 45);
            this.labelProbe.Size = new System.Drawing.Size(620, 28);
            this.labelProbe.Name = "labelProbe";
            this.labelProbe.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.labelProbe.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MediumNormalBlack;
            this.labelProbe.WordWrap = true;
            // 
            // labelBuffersID
            // 
            this.labelBuffersID.AutoSize = false;
            this.labelBuffersID.BackColor = System.Drawing.Color.Transparent;
            this.labelBuffersID.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelBuffersID.BorderThickness = -1;
            this.labelBuffersID.CornerRadius = 0;
            resources.ApplyResources(this.labelBuffersID, "labelBuffersID");
            this.labelBuffersID.Location = new System.Drawing.Point(10, 101);
            this.labelBuffersID.Size = new System.Drawing.Size(620, 28);
            this.labelBuffersID.Name = "labelBuffersID";
            this.labelBuffersID.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.labelBuffersID.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MediumNormalBlack;
            this.labelBuffersID.WordWrap = true;
            // 
            // labelValidation
            // 
            this.labelValidation.AutoSize = false;
            this.labelValidation.BackColor = System.Drawing.Color.Transparent;
            this.labelValidation.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelValidation.BorderThickness = -1;
            this.labelValidation.CornerRadius = 0;
            resources.ApplyResources(this.labelValidation, "labelValidation");
            this.labelValidation.Location = new System.Drawing.Point(10, 73);
            this.labelValidation.Size = new System.Drawing.Size(620, 28);
            this.labelValidation.Name = "labelValidation";
            this.labelValidation.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.labelValidation.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.SmallBoldBlack;
            this.labelValidation.WordWrap = true;
            // 
            // CalibrationResultView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panResults);
            this.Controls.Add(this.panGraph);
            this.Controls.Add(this.panBuffersGrid);
            this.Controls.Add(this.labelBuffersID);
            this.Controls.Add(this.labelValidation);
            this.Controls.Add(this.labelProbe);
            this.Controls.Add(this.virtualScreenIndicators);
            this.Name = "CalibrationResultView";
            this.Controls.SetChildIndex(this.virtualScreenIndicators, 0);
            this.Controls.SetChildIndex(this.labelProbe, 0);
            this.Controls.SetChildIndex(this.labelValidation, 0);
            this.Controls.SetChildIndex(this.labelBuffersID, 0);
            this.Controls.SetChildIndex(this.panBuffersGrid, 0);
            this.Controls.SetChildIndex(this.panGraph, 0);
            this.Controls.SetChildIndex(this.panResults, 0);
            this.panResults.ResumeLayout(false);
            this.panGraph.ResumeLayout(false);
            this.panBuffersGrid.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
