namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
    using ElriLix.Geneva.Toutatis.WinCE.Presenters;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// The data log results MVP view: the grid of the results that the filter keeps (first screen) and,
    /// one screen each, the curve of every result along the analyses with its acceptance limits.
    /// Up and Down select a row of the grid, Left and Right change the screen.
    /// </summary>
    public class DataLogResultsView : View, IDataLogResultsView
    {
        private const int RowHeight = 18;

        private System.ComponentModel.IContainer components = null;
        private Pairs pairsFilter;
        private Grid smartGridResult;
        private XYChart chart;
        private VirtualScreenIndicators virtualScreenIndicators;

        private readonly List<int> _resultIds = new List<int>();
        private List<AcceptanceLimit> _acceptanceLimits = new List<AcceptanceLimit>();
        private IEnumerable<ToutatisResult> _toutatisResults;
        private IEnumerable<List<string>> _dataLogResult;
        private int _numberOfScreens = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataLogResultsView"/> class.
        /// </summary>
        /// <param name="logger">Global logger</param>
        /// <param name="player">Default sounds player</param>
        public DataLogResultsView(ILogger logger, ISoundsPlayer player) : base(logger, player)
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// General Dispose call
        /// </summary>
        /// <param name="disposing">Release managed components</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method initialize all children custom components
        /// </summary>
        private void InitializeComponent()
        {
            this.pairsFilter = new Pairs();
            this.smartGridResult = new Grid();
            this.chart = new XYChart();
            this.virtualScreenIndicators = new VirtualScreenIndicators();
            this.SuspendLayout();
            // 
            // pairsFilter
            // 
            this.pairsFilter.BackColor = System.Drawing.Color.Transparent;
            this.pairsFilter.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsFilter.BoldSplitPercent = 30;
            this.pairsFilter.Location = new Point(10, 55);
            this.pairsFilter.Name = "pairsFilter";
            this.pairsFilter.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsFilter.Size = new Size(620, 30);
            // 
            // smartGridResult
            // 
            this.smartGridResult.Location = new Point(10, 90);
            this.smartGridResult.Name = "smartGridResult";
            this.smartGridResult.Size = new Size(620, 300);
            this.smartGridResult.FullRowSelect = true;
            // 
            // chart
            // 
            this.chart.Location = new Point(10, 90);
            this.chart.Name = "chart";
            this.chart.Size = new Size(620, 300);
            this.chart.Visible = false;
            this.chart.ChartType = ChartType.Point;
            // 
            // virtualScreenIndicators
            // 
            this.virtualScreenIndicators.Location = new Point(270, 395);
            this.virtualScreenIndicators.Name = "virtualScreenIndicators";
            this.virtualScreenIndicators.NumberOfBullets = 1;
            this.virtualScreenIndicators.Size = new Size(100, 20);
            // 
            // DataLogResultsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.virtualScreenIndicators);
            this.Controls.Add(this.chart);
            this.Controls.Add(this.smartGridResult);
            this.Controls.Add(this.pairsFilter);
            this.Name = "DataLogResultsView";
            this.ResumeLayout(false);
        }

        #endregion

        #region IDataLogResultsView

        /// <summary>
        /// Grid behaviour asked by the presenter
        /// </summary>
        public DataLogResultsGridType GridType { private get; set; }

        /// <summary>
        /// Syringe test results (the grid shows them through DataLogResult)
        /// </summary>
        public IEnumerable<SyringeTestResults> SyringeResults { private get; set; }

        /// <summary>
        /// Analysis results kept by the filter
        /// </summary>
        public IEnumerable<ToutatisResult> ToutatisResults
        {
            set
            {
                _toutatisResults = value;
                _dataLogResult = null;
            }
        }

        /// <summary>
        /// Syringe test results kept by the filter, one line each: id, date, syringe, number of volumes, status
        /// </summary>
        public IEnumerable<List<string>> DataLogResult
        {
            set
            {
                _dataLogResult = value;
                _toutatisResults = null;
            }
        }

        /// <summary>
        /// Filter of the results, shown above the grid
        /// </summary>
        public FilterInformation Filter
        {
            set
            {
                this.pairsFilter.BoldText = value.ResultType.GetDescription();
                this.pairsFilter.NormalText = value.DateFilterType.GetDescription();
            }
        }

        /// <summary>
        /// Temperature unit of the instrument
        /// </summary>
        public TemperatureUnit TemperatureUnit { private get; set; }

        /// <summary>
        /// Database id of the selected row
        /// </summary>
        public int SelectedResultId
        {
            get
            {
                int row = this.smartGridResult.ActiveRowIndex;
                return row >= 0 && row < _resultIds.Count ? _resultIds[row] : -1;
            }
        }

        /// <summary>
        /// Shows or hides the screens indicator (no curve screens when hidden)
        /// </summary>
        public bool IsVirtualScreenIndicatorVisible
        {
            set { this.virtualScreenIndicators.Visible = value; }
        }

        /// <summary>
        /// Grid screen plus one screen a result curve
        /// </summary>
        public int NumberOfScreens
        {
            get { return _numberOfScreens; }
        }

        /// <summary>
        /// Shown screen: 0 for the grid, n for the curve of the n-th result
        /// </summary>
        public int ActiveScreen
        {
            get { return this.virtualScreenIndicators.SelectedBullet; }
        }

        /// <summary>
        /// Acceptance limits of the results, in the order of the curves
        /// </summary>
        public void SetAcceptanceLimits(List<AcceptanceLimit> acceptanceLimits)
        {
            _acceptanceLimits = acceptanceLimits ?? new List<AcceptanceLimit>();
        }

        /// <summary>
        /// Fills the grid with the results
        /// </summary>
        public void DisplayGrid()
        {
            this.smartGridResult.Rows.Clear();
            this.smartGridResult.Columns.Clear();
            _resultIds.Clear();

            if (_dataLogResult != null)
            {
                AddColumns(Properties.Resources.DataLogViewDate, Properties.Resources.DataLogViewSyringeType, Properties.Resources.DataLogViewVolumes, Properties.Resources.DataLogViewStatus);
                foreach (List<string> line in _dataLogResult)
                {
                    _resultIds.Add(int.Parse(line[0], CultureInfo.InvariantCulture));
                    this.smartGridResult.Rows.Add(new RowElement(RowHeight, line.Skip(1).ToArray()));
                }
            }
            else if (_toutatisResults != null)
            {
                AddColumns(Properties.Resources.ResultViewDate, Properties.Resources.ResultViewApplicationName, Properties.Resources.ResultViewSampleName, Properties.Resources.ResultViewResultValue);
                foreach (ToutatisResult result in _toutatisResults)
                {
                    SampleAnalysisResults final = result.AnalysisResults != null ? result.AnalysisResults.Final : null;
                    OperationResult first = final != null ? final.SelectMany(operation => operation).FirstOrDefault() : null;
                    _resultIds.Add(result.DatabaseId);
                    this.smartGridResult.Rows.Add(new RowElement(RowHeight, new[]
                    {
                        string.Format(CultureInfo.CurrentCulture, "{0} {1}", result.Date.ToShortDateString(), result.Date.ToShortTimeString()),
                        result.ApplicationName,
                        final != null && final.Solution != null ? final.Solution.Name : string.Empty,
                        first != null && first.Result != null ? first.Result.ToString() : string.Empty
                    }));
                }
            }

            this.smartGridResult.AutoResizeColumns(AutoSizeColumns.Both);
            this.smartGridResult.AutoResizeRows(AutoSizeRows.HeaderAndAllCells);
            if (this.smartGridResult.Rows.Count > 0)
            {
                this.smartGridResult.ActiveRowIndex = 0;
            }

            ShowScreen(0);
        }

        /// <summary>
        /// Counts the curve screens: one a result of the analyses
        /// </summary>
        public void CreateGraphs()
        {
            int curves = _toutatisResults == null ? 0 : _toutatisResults
                .Where(result => result.AnalysisResults != null && result.AnalysisResults.Final != null)
                .Select(result => result.AnalysisResults.Final.Sum(operation => operation.Count))
                .DefaultIfEmpty(0)
                .Max();
            _numberOfScreens = 1 + curves;
            this.virtualScreenIndicators.NumberOfBullets = _numberOfScreens;
            ShowScreen(0);
        }

        #endregion

        /// <summary>
        /// Up and Down select a row, Left and Right change the screen
        /// </summary>
        protected override void ProcessKeyDown(Keys key)
        {
            switch (key)
            {
                case Keys.Up:
                    if (ActiveScreen == 0 && this.smartGridResult.ActiveRowIndex > 0)
                    {
                        this.smartGridResult.ActiveRowIndex--;
                    }
                    break;

                case Keys.Down:
                    if (ActiveScreen == 0 && this.smartGridResult.ActiveRowIndex < this.smartGridResult.Rows.Count - 1)
                    {
                        this.smartGridResult.ActiveRowIndex++;
                    }
                    break;

                case Keys.Left:
                case Keys.Right:
                    if (this.virtualScreenIndicators.Visible && _numberOfScreens > 1)
                    {
                        int step = key == Keys.Right ? 1 : _numberOfScreens - 1;
                        ShowScreen((ActiveScreen + step) % _numberOfScreens);

                        // The soft keys depend on the screen shown
                        OnControlItemSelected(NavigationProfile.None, ActiveScreen);
                    }
                    break;

                default:
                    base.ProcessKeyDown(key);
                    break;
            }
        }

        private void AddColumns(params string[] headers)
        {
            foreach (string header in headers)
            {
                this.smartGridResult.Columns.Add(new ColumnElement { HeaderText = header, FillWeight = 80, MinimumWidth = 10 });
            }
        }

        private void ShowScreen(int screen)
        {
            this.virtualScreenIndicators.SelectedBullet = screen;
            this.smartGridResult.Visible = screen == 0;
            this.chart.Visible = screen != 0;
            if (screen != 0)
            {
                DrawCurve(screen - 1);
            }
        }

        /// <summary>
        /// Draws the values of the result at a position along the analyses, the latest first as in the grid
        /// </summary>
        private void DrawCurve(int position)
        {
            var values = new List<double>();
            string resultName = string.Empty;
            string unit = string.Empty;
            foreach (ToutatisResult result in _toutatisResults ?? Enumerable.Empty<ToutatisResult>())
            {
                OperationResult operationResult = result.AnalysisResults == null || result.AnalysisResults.Final == null
                    ? null
                    : result.AnalysisResults.Final.SelectMany(operation => operation).ElementAtOrDefault(position);
                if (operationResult != null && operationResult.Result != null)
                {
                    resultName = operationResult.Name;
                    unit = operationResult.Result.UnitDescription;
                    values.Add(operationResult.Result.Value);
                }
            }

            values.Reverse();
            this.chart.Reset();
            this.chart.XAxis.Name = Properties.Resources.ResultViewId;
            this.chart.PrimaryAxis.Name = unit;
            this.chart.AddXValues(Enumerable.Range(1, values.Count).Select(index => (double)index).ToList());
            this.chart.YSeries.Add(new XYSerie(resultName, Color.DarkBlue, values));
            if (position < _acceptanceLimits.Count && _acceptanceLimits[position].Active)
            {
                this.chart.PrimaryAxis.AcceptanceLimit.Show(_acceptanceLimits[position].Minimum, _acceptanceLimits[position].Maximum);
            }
        }
    }
}
