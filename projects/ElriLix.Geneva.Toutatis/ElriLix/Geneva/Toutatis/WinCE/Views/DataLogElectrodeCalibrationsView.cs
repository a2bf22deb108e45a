/*
 * Shows one electrode's calibration history from a data log, either as a grid or as graph panels
 * chosen with the screen-indicator bullets. The caller sets ElectrodeNames, ElectrodeId,
 * ElectrodeCalibrationResults and GridType. It then calls DisplayGrid to fill the grid and
 * InitGraphs to draw the charts; both switch on the stored electrode id, so that id must be set
 * first. A pH history gives offset and slope columns and two graphs, and a conductivity history
 * gives a cell-constant column and one graph. In Calibration mode ProcessKeyDown moves focus
 * between the electrode choice list, the grid and the indicators, while in Export mode it only
 * scrolls the grid; a new electrode choice raises NewProbeSelected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// ElectrodeCalibrationsView
    /// </summary>
    public class DataLogElectrodeCalibrationsView : View, IDataLogElectrodeCalibrationsView
    {
        private IContainer components;
        private Grid smartGridResult;
        private Pairs pairsFilter;
        private ChoiceList choiceListElectrode;
        private VirtualScreenIndicators virtualScreenIndicators;
        private System.Windows.Forms.Panel panelGraph1;
        private System.Windows.Forms.Panel panelGraph2;
        private System.Windows.Forms.Panel panelGrid;
        private GraphicLibrary.Label lblElectrodeName1;
        private GraphicLibrary.Label lblElectrodeName2;
        private Pairs pairResult1;
        private Pairs pairResult2;
        private XYChart chart1;
        private XYChart chart2;

        /// <summary>
        /// Chooses the grid columns, the graph contents and the panel count; only pH and
        /// Conductivity produce data, and any other id leaves the grid with just the date column.
        /// </summary>
        private ParameterId _electrodeId;
        private List<string> _electrodeNames;
        /// <summary>
        /// Mirrors the choice list's index so ProbeSelectedHandler can tell a real change from a
        /// repeated selection.
        /// </summary>
        private int _selectedElectrodeIndex;
        /// <summary>
        /// Count of bullets and wrap limit for Left/Right: 3 for pH (grid plus two graphs), 2 for
        /// conductivity (grid plus one graph); it stays 0 until InitGraphs sets it.
        /// </summary>
        private int _numberOfPanels;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logger">logger</param>
        /// <param name="player">sounds player</param>
        public DataLogElectrodeCalibrationsView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            // InitializeComponent must run before the handler subscription below, because it
            // creates choiceListElectrode.
            InitializeComponent();
            _electrodeNames = new List<string>();
            SendKeyDownToCurrentSelectableControl = true;
            choiceListElectrode.SelectionChanged += ProbeSelectedHandler;
            ArrowKeyManager = new TilesOnlyArrowKeysManager(logger);
        }

        // Define navigation between controls
        public override void DefineControlNavigation()
        {
            DefineControlNavigation(0, 0, choiceListElectrode);
            DefineControlNavigation(1, 0, smartGridResult);
            DefineControlNavigation(1, 0, virtualScreenIndicators);
        }

        // Get or set list of Electrode Calibration Results
        public IEnumerable<ElectrodeCalibrationHistory> ElectrodeCalibrationResults { get; set; }

        // Get or set grid behavior
        public DataLogResultsGridType GridType
        {
            // Only this class reads the mode; it decides how DisplayGrid marks rows and how
            // ProcessKeyDown treats keys.
            private get;
            set;
        }

        #region Default Properties

        public FilterInformation Filter
        {
            set
            {
                // Only the date-filter kind of the FilterInformation is shown; the filter label
                // stays hidden until this setter runs.
                pairsFilter.NormalText = string.Format(CultureInfo.CurrentCulture, "{0}", value.DateFilterType.GetDescription());
                pairsFilter.Visible = true;
            }
        }

        /// <summary>
        /// Reads and writes the stored index directly, without moving the choice list.
        /// </summary>
        public int ElectrodeSelectedIndex
        {
            get { return _selectedElectrodeIndex; }
            set { _selectedElectrodeIndex = value; }
        }

        public ParameterId ElectrodeId
        {
            set { _electrodeId = value; }
        }

        public List<string> ElectrodeNames
        {
            get { return _electrodeNames; }
            set
            {
                // Replaces, not appends, the choice list items; a null list throws in the foreach
                // below, after the items are already cleared.
                choiceListElectrode.Items.Clear();

                _electrodeNames = value;

                // Add electrodes of current log to combo box item
                foreach (string name in _electrodeNames)
                {
                    choiceListElectrode.Items.Add(name);
                }
                
                // Arrows are only switched on here, never off, so a later shorter list keeps them
                // if an earlier one had two or more names.
                if (choiceListElectrode.Items.Count >= 2)
                {
                    choiceListElectrode.ShowArrows = true;
                }

                // The field is set before the choice list, so if SelectionChanged fires,
                // ProbeSelectedHandler sees equal indices and does not raise NewProbeSelected for
                // this reset.
                _selectedElectrodeIndex = 0;
                choiceListElectrode.SelectedIndex = _selectedElectrodeIndex;
            }
        }

        #endregion

        // Display Grid
        public void DisplayGrid()
        {
            // Both rows and columns are cleared, so each call rebuilds the grid from scratch; with
            // null results it stays empty but is still resized and shown.
            smartGridResult.Rows.Clear();
            smartGridResult.Columns.Clear();

            if (null != ElectrodeCalibrationResults)
            {
                // Create columns for grid
                smartGridResult.Columns.Add(new ColumnElement { HeaderText = Properties.Resources.ResultViewDate, FillWeight = 80, MinimumWidth = 10 });

                // Date is always the first column; the electrode type adds the value columns,
                // whose count must match each row's string array.
                switch (_electrodeId)
                {
                    case ParameterId.pH:
                        smartGridResult.Columns.Add(new ColumnElement { HeaderText = Properties.Resources.CalibrationHistorypHSlope, FillWeight = 80, MinimumWidth = 10 });
                        smartGridResult.Columns.Add(new ColumnElement { HeaderText = Properties.Resources.CalibrationHistorypHOffset, FillWeight = 80, MinimumWidth = 10 });
                        if (null == ElectrodeCalibrationResults)
                        {
                            return;
                        }

                        foreach (var history in ElectrodeCalibrationResults)
                        {
                            // The loop stops at the first history that is not a pHHistory, so rows
                            // after it are not shown.
                            var pHItem = history as pHHistory;

                            if (null == pHItem)
                            {
                                break;
                            }

                            // Fill grid with values
                            smartGridResult.Rows.Add(new RowElement(18, new[]
                            {
                                string.Format (CultureInfo.CurrentCulture, "{0} {1}", pHItem.CalibrationDate.ToShortDateString(), pHItem.CalibrationDate.ToShortTimeString()),
                                string.Format (CultureInfo.CurrentCulture, "{0} ({1})", pHItem.Slope, new pHSensibility(pHItem.Slope)),
                                pHItem.Offset.ToString()
                            }));
                        }

                        break;

                    case ParameterId.Conductivity:
                        smartGridResult.Columns.Add(new ColumnElement { HeaderText = Properties.Resources.CalibrationHistoryConductivityCell, FillWeight = 80, MinimumWidth = 10 });

                        if (null == ElectrodeCalibrationResults)
                        {
                            return;
                        }

                        foreach (var history in ElectrodeCalibrationResults)
                        {
                            var conductivityItem = history as ConductivityHistory;

                            // As with pH, filling stops at the first item of another history type.
                            if (null == conductivityItem)
                            {
                                break;
                            }

                            // Fill grid with values
                            smartGridResult.Rows.Add(new RowElement(18, new[]
                            {
                                string.Format (CultureInfo.CurrentCulture, "{0} {1}", conductivityItem.CalibrationDate.ToShortDateString(), conductivityItem.CalibrationDate.ToShortTimeString()),
                                conductivityItem.CellConstant.ToString()
                            }));
                        }
                        break;
                }
            }

            // Sizing runs after the rows are added so the widths and heights fit the filled cells.
            smartGridResult.AutoResizeColumns(AutoSizeColumns.Both);
            smartGridResult.AutoResizeRows(AutoSizeRows.HeaderAndAllCells);
            smartGridResult.Visible = true;

            switch (GridType)
            {
                case DataLogResultsGridType.Calibration:
                    // Calibration mode marks whole rows and puts the first row active when there
                    // is any data.
                    smartGridResult.FullRowSelect = true;
                    if (smartGridResult.Rows.Count > 0)
                    {
                        smartGridResult.ActiveRowIndex = 0;
                    }
                    break;

                case DataLogResultsGridType.Export:
                    // Setting the selection colours equal to the normal colours makes the active
                    // row look unselected in Export mode.
                    smartGridResult.SelectionBackColor = smartGridResult.BackColor;
                    smartGridResult.SelectionForeColor = smartGridResult.ForeColor;
                    smartGridResult.FullRowSelect = false;

                    //Select the Grid only gthe row containing data
                    if (smartGridResult.Rows.Count > 1)
                    {
                        // With two or more rows the second row (index 1) is made active; with one
                        // or none the active index is left as is.
                        smartGridResult.ActiveRowIndex = 1;
                    }

                    break;
            }
        }

        /// <summary>
        /// Changed value event handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">arguments</param>
        protected virtual void ProbeSelectedHandler(object sender, EventArgs args)
        {
            // Repeated notifications for the same index, including the reset done by the
            // ElectrodeNames setter, are ignored.
            if (_selectedElectrodeIndex == choiceListElectrode.SelectedIndex)
            {
                return;
            }

            _selectedElectrodeIndex = choiceListElectrode.SelectedIndex;

            // The event is invoked without a null check, so a handler has to be attached before
            // the user can change the electrode.
            NewProbeSelected(this, new EventArgs());
        }

        #region Protected Methods

        protected override void ProcessKeyDown(Keys key)
        {
            // Keys are handled only for the two grid modes; any other GridType value ignores every
            // key, including the base handling.
            switch (GridType)
            {
                case DataLogResultsGridType.Calibration:      // data log

                    switch (key)
                    {
                        case Keys.Left:
                        case Keys.Right:
                            // On the choice list, Left/Right leave the electrode choice to the
                            // list and only collapse the indicators to one hidden bullet, so
                            // UpdateSelection below shows the grid panel.
                            if (CurrentSelectableControl == choiceListElectrode)
                            {
                                virtualScreenIndicators.NumberOfBullets = 1;
                                virtualScreenIndicators.Visible = false;
                                virtualScreenIndicators.SelectedBullet = 0;
                            }
                            else if (CurrentSelectableControl == smartGridResult)
                            {
                                // From the grid, Left/Right move focus to the indicators and step
                                // the bullet with wrap-around; for pH (_numberOfPanels 3) Left
                                // from 0 gives 2 and Right from 2 gives 0.
                                CurrentSelectableControl = virtualScreenIndicators;
                                if (key == Keys.Left)
                                {
                                    virtualScreenIndicators.SelectedBullet = (virtualScreenIndicators.SelectedBullet <= 0)
                                        ? _numberOfPanels - 1
                                        : virtualScreenIndicators.SelectedBullet - 1;
                                }
                                else
                                {
                                    virtualScreenIndicators.SelectedBullet = (virtualScreenIndicators.SelectedBullet >= _numberOfPanels - 1)
                                        ? 0
                                        : virtualScreenIndicators.SelectedBullet + 1;
                                }
                            }
                            UpdateSelection();
                            break;

                        case Keys.Down:
                            // While a graph panel (bullet above 0) is shown, Down does nothing, so
                            // focus cannot slip back to the hidden grid.
                            if ((CurrentSelectableControl == virtualScreenIndicators) && (virtualScreenIndicators.SelectedBullet > 0))
                            {
                                break;
                            }
                            if (CurrentSelectableControl == choiceListElectrode)  // the electrode change combobox is the active one, then change the select / unselect state
                            {
                                // Leaving the choice list needs at least one row; it activates row
                                // 0 and shows every panel bullet, starting on the grid.
                                if (smartGridResult.Rows.Count > 0)
                                {
                                    smartGridResult.ActiveRowIndex = 0; // set the first row into a selected state
                                    CurrentSelectableControl = smartGridResult;
                                    virtualScreenIndicators.SelectedBullet = 0;
                                    virtualScreenIndicators.NumberOfBullets = _numberOfPanels;
                                    virtualScreenIndicators.Visible = true;
                                }
                            }
                            else     // the log is the active one : scroll down the log
                            {
                                // The row only advances when focus comes back from another
                                // control, such as the indicators; when the grid already has
                                // focus, the row index isn't changed here.
                                if (CurrentSelectableControl != smartGridResult)
                                {
                                    if (smartGridResult.ActiveRowIndex < smartGridResult.Rows.Count - 1)
                                    {
                                        smartGridResult.ActiveRowIndex++;
                                    }
                                }

                                CurrentSelectableControl = smartGridResult;
                            }
                            UpdateSelection();
                            break;

                        case Keys.Up:
                            // With an empty grid Up is ignored entirely, so focus stays where it
                            // is.
                            if (smartGridResult.Rows.Count > 0)
                            {
                                if ((CurrentSelectableControl == virtualScreenIndicators) && (virtualScreenIndicators.SelectedBullet > 0))
                                {
                                    break;
                                }
                                // From the first row, Up clears the grid selection (index -1) and
                                // returns focus to the choice list, hiding the indicators and
                                // cutting them to one bullet.
                                if (smartGridResult.ActiveRowIndex == 0) // the active element is one data, then change to the electrode change combouox
                                {
                                    smartGridResult.ActiveRowIndex = -1;
                                    CurrentSelectableControl = choiceListElectrode;
                                    virtualScreenIndicators.SelectedBullet = 0;
                                    virtualScreenIndicators.Visible = false;
                                    virtualScreenIndicators.NumberOfBullets = 1;
                                }
                                else if (smartGridResult.ActiveRowIndex > 0)  // the data are the Actibve element : scroll up etp row
                                {

                                    // As with Down, the row only moves back when focus arrives
                                    // from another control.
                                    if (CurrentSelectableControl != smartGridResult)
                                    {
                                        smartGridResult.ActiveRowIndex--;
                                    }
                                    CurrentSelectableControl = smartGridResult;
                                }
                                UpdateSelection();
                            }
                            break;

                        default:
                            base.ProcessKeyDown(key);
                            break;
                    }
                    break;
                case DataLogResultsGridType.Export:    // graph summury 

                    // Every key first puts the first column active in Export mode.
                    if (smartGridResult.Columns.Count > 0)
                    {
                        smartGridResult.ActiveColumnIndex = 0;
                    }

                    switch (key)
                    {
                        case Keys.Down:
                            // Down raises the top visible row without an upper bound check here;
                            // Up stops at 0.
                            smartGridResult.TopmostRowIndex++;
                            break;

                        case Keys.Up:
                            if (smartGridResult.TopmostRowIndex > 0)
                            {
                                smartGridResult.TopmostRowIndex--;
                            }
                            break;

                        case Keys.Left:
                        // Left/Right are swallowed here rather than passed to the base view.
                        case Keys.Right:    // the electrode choice takes them
                            break;

                        default:
                            base.ProcessKeyDown(key);
                            break;
                    }
                    break;
            }

        }

        #endregion

        /// <summary>
        /// Update screen display after a change of view (graph or grid)
        /// </summary>
        private void UpdateSelection()
        {
            // Bullet 0 shows the grid, 1 the first graph and 2 the second; any other value hides
            // all three panels.
            panelGrid.Visible = (virtualScreenIndicators.SelectedBullet == 0);
            panelGraph1.Visible = (virtualScreenIndicators.SelectedBullet == 1);
            panelGraph2.Visible = (virtualScreenIndicators.SelectedBullet == 2);

            if (CurrentSelectableControl == virtualScreenIndicators)
            {
                // The button bar is changed only when the indicators have focus; other focus
                // changes leave it as it was.
                SetButtonsState(ButtonState.ButtonHome, ButtonState.LeftRightPrint, ButtonState.None);
            }
        }

        /// <summary>
        /// Needs ElectrodeNames to hold electrodeIndex, since the indexer throws
        /// ArgumentOutOfRangeException otherwise; it always returns to the grid panel at bullet 0.
        /// </summary>
        public void InitGraphs(int electrodeIndex)
        {
            panelGrid.Visible = true;
            panelGraph1.Visible = false;
            panelGraph2.Visible = false;
            virtualScreenIndicators.SelectedBullet = 0;

            if (null != ElectrodeNames[electrodeIndex])
            {
                lblElectrodeName1.Text = lblElectrodeName2.Text = ElectrodeNames[electrodeIndex];
            }

            // Both charts are cleared and switched to point plots even when no results are set, so
            // stale curves never stay.
            chart1.YSeries.Clear();
            chart1.ChartType = ChartType.Point;
            chart2.YSeries.Clear();
            chart2.ChartType = ChartType.Point;

            if (null != ElectrodeCalibrationResults)
            {

                // _numberOfPanels is set only for pH or Conductivity with results present;
                // otherwise the bullet count below keeps its previous value.
                switch (_electrodeId)
                {
                    case ParameterId.pH:
                        _numberOfPanels = 3;
                        DrawGraphs(1, chart1, pairResult1);
                        DrawGraphs(2, chart2, pairResult2);
                        break;

                    case ParameterId.Conductivity:
                        _numberOfPanels = 2;
                        DrawGraphs(1, chart1, pairResult1);
                        break;
                }
            }
            virtualScreenIndicators.NumberOfBullets = _numberOfPanels;
        }

        // Load chart
        private void DrawGraphs(int pos, XYChart chart, Pairs resultPairs)
        {
            // These defaults stay when no history of the expected type exists: an empty series,
            // empty axis name and minimum range 0.
            double min = 0;
            var data = new List<double>();
            string resultUnit = string.Empty;
            string pName = string.Empty;

            switch (_electrodeId)
            {
                case ParameterId.pH:
                    // The pH caption is rebuilt for each history, so the label and unit come from
                    // the last pHHistory in the list.
                    resultPairs.BoldText = Properties.Resources.ResultViewResultName;

                    // pos 1 draws the offset, pos 2 the slope; the minimum axis range is 2 for
                    // offset and 1 for slope.
                    pName = pos == 1 ? "offset" : "slope";
                    foreach (var history in ElectrodeCalibrationResults.OfType<pHHistory>())
                    {
                        if (pos == 1)
                        {
                            resultPairs.NormalText = Properties.Resources.CalibrationHistorypHOffset;
                            resultUnit = history.Offset.UnitDescription;
                            data.Add(history.Offset.Value);
                            min = 2;
                        }
                        else if (pos == 2)
                        {
                            resultPairs.NormalText = history.Slope.TypeName;
                            resultUnit = "mV/pH";
                            data.Add(history.Slope.Value);
                            min = 1;
                        }
                    }
                    break;

                case ParameterId.Conductivity:
                    pName = "K";
                    resultPairs.BoldText = Properties.Resources.ResultViewResultName;

                    foreach (var history in ElectrodeCalibrationResults.OfType<ConductivityHistory>())
                    {
                        resultPairs.NormalText = history.CellConstant.TypeName;
                        // The unit and caption come from the last conductivity history; every cell
                        // constant is plotted with minimum range 1.
                        resultUnit = history.CellConstant.Unit.ToString();
                        data.Add(history.CellConstant.Value);
                        min = 1;
                    }
                    break;

            }
            // Existing curves are removed before the one new series is added, so repeated calls do
            // not stack curves.
            chart.ClearCurves();
            chart.PrimaryAxis.Name = resultUnit;
            chart.PrimaryAxis.MinimumRange = min; // Set minimum specified range
            chart.YSeries.Add(new XYSerie(pName, System.Drawing.Color.DarkBlue, data));
            chart.Visible = true;
        }

        /// <summary>
        /// Get plot data for data summary 
        /// </summary>
        /// <param name="x">X axis data</param>
        /// <param name="y">Y axis data</param>
        /// <param name="pos">1 : offset, 2 : slope</param>
        /// <param name="yUnit">Y axis Unit</param>
        /// <param name="xUnit">X axis Unit</param>
        /// <param name="resultName">Result Name</param>
        public void GetCurveData(ICollection<double> x, ICollection<double> y, int pos, out string yUnit, out string xUnit, out string resultName)
        {
            // The x values are a 1-based sample counter, not dates: three histories give x = 1, 2,
            // 3.
            int dataCounter = 1;
            resultName = string.Empty;
            // The outputs start empty, so an id other than pH or Conductivity returns empty
            // strings and adds no points.
            xUnit = yUnit = string.Empty;

            switch (_electrodeId)
            {
                case ParameterId.pH:
                    resultName = pos == 1 ? Properties.Resources.CalibrationHistorypHOffset : Properties.Resources.CalibrationHistorypHSlope;

                    // OfType skips histories of another type instead of stopping;
                    // ElectrodeCalibrationResults must not be null, since OfType throws
                    // ArgumentNullException then.
                    foreach (var history in ElectrodeCalibrationResults.OfType<pHHistory>())
                    {
                        // Points are appended to the caller's collections, which are not cleared
                        // here.
                        x.Add(dataCounter++);
                        if (pos == 1)
                        {
                            yUnit = history.Offset.UnitDescription;
                            y.Add(history.Offset.Value);
                        }
                        else if (pos == 2)
                        {
                            yUnit = "mV/pH";
                            y.Add(history.Slope.Value);
                        }
                    }
                    break;

                case ParameterId.Conductivity:
                    resultName = Properties.Resources.CalibrationHistoryConductivityCell;
                    foreach (var history in ElectrodeCalibrationResults.OfType<ConductivityHistory>())
                    {
                        // The y unit reported is that of the last conductivity history.
                        yUnit = history.CellConstant.Unit.ToString();
                        y.Add(history.CellConstant.Value);
                        x.Add(dataCounter++);
                    }
                    break;
            }
        }

        #region Events

        /// <summary>
        /// Raised by ProbeSelectedHandler whenever the choice list moves to a different index than
        /// the stored one.
        /// </summary>
        public event EventHandler NewProbeSelected;

        #endregion

        /// <summary>
        /// Follows the indicator bullet through virtualScreenIndicators_SelectionChanged; this
        /// class never reads it.
        /// </summary>
        public int ActiveScreen { get; set; }

        /// <summary>
        /// Handles screen indicator selection change
        /// </summary>
        /// <param name="sender">sender object reference</param>
        /// <param name="e"> event arguments</param>
        private void virtualScreenIndicators_SelectionChanged(object sender, EventArgs e)
        {
            // Panels are updated before ActiveScreen is stored, so ActiveScreen holds the bullet
            // now shown.
            UpdateSelection();
            ActiveScreen = virtualScreenIndicators.SelectedBullet;
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            // Only managed components are disposed, and only on an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid panel and both graph panels share location (10, 45) and size 620x360, so
        /// UpdateSelection shows just one at a time. Each SetChildIndex(…, 0) moves a control to
        /// the front, so the last call leaves panelGrid frontmost. Events are wired here as well:
        /// the indicators' SelectionChanged is subscribed in this method.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DataLogElectrodeCalibrationsView));
            this.smartGridResult = new Grid();
            this.pairsFilter = new Pairs();
            this.choiceListElectrode = new ChoiceList();
            this.virtualScreenIndicators = new VirtualScreenIndicators();
            this.panelGraph1 = new System.Windows.Forms.Panel();
            this.lblElectrodeName1 = new GraphicLibrary.Label();
            this.pairResult1 = new Pairs();
            this.chart1 = new XYChart();
            this.panelGraph2 = new System.Windows.Forms.Panel();
            this.lblElectrodeName2 = new GraphicLibrary.Label();
            this.pairResult2 = new Pairs();
            this.chart2 = new XYChart();
            this.panelGrid = new System.Windows.Forms.Panel();
            this.panelGraph1.SuspendLayout();
            this.panelGraph2.SuspendLayout();
            this.panelGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // smartGridResult
            // 
            this.smartGridResult.ActiveColumnIndex = -1;
            this.smartGridResult.BackColor = System.Drawing.Color.Transparent;
            this.smartGridResult.GridBorderColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.smartGridResult, "smartGridResult");
            this.smartGridResult.Location = new System.Drawing.Point(0, 35);
            this.smartGridResult.Size = new System.Drawing.Size(620, 325);
            this.smartGridResult.Name = "smartGridResult";
            this.smartGridResult.SelectionBackColor = System.Drawing.Color.FromArgb(0, 102, 204);
            this.smartGridResult.SelectionForeColor = System.Drawing.Color.White;
            this.smartGridResult.TextFont = ToutatisFont.Normal;
            this.smartGridResult.TopmostRowIndex = -1;
            // 
            // pairsFilter
            // 
            this.pairsFilter.BackColor = System.Drawing.Color.Transparent;
            this.pairsFilter.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsFilter.BoldSplitPercent = 15d;
            this.pairsFilter.BoldText = "Filter:";
            resources.ApplyResources(this.pairsFilter, "pairsFilter");
            this.pairsFilter.Location = new System.Drawing.Point(310, 0);
            this.pairsFilter.Size = new System.Drawing.Size(310, 30);
            this.pairsFilter.Name = "pairsFilter";
            this.pairsFilter.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsFilter.NormalText = "!Filter!";
            // 
            // choiceListElectrode
            // 
            this.choiceListElectrode.ArrowsForeColor = System.Drawing.Color.White;
            this.choiceListElectrode.BackColor = System.Drawing.Color.Transparent;
            this.choiceListElectrode.IsSpinChanged = false;
            resources.ApplyResources(this.choiceListElectrode, "choiceListElectrode");
            this.choiceListElectrode.Size = new System.Drawing.Size(300, 30);
            this.choiceListElectrode.Name = "choiceListElectrode";
            this.choiceListElectrode.SelectedBackColor = System.Drawing.Color.FromArgb(0, 102, 204);
            this.choiceListElectrode.SelectedTextFont = ToutatisFont.MediumBold;
            this.choiceListElectrode.TextAlignment = ToutatisTextAlignment.Left;
            this.choiceListElectrode.TextFont = ToutatisFont.Medium;
            this.choiceListElectrode.TextForeColor = System.Drawing.Color.Black;
            this.choiceListElectrode.UnSelectedBackColor = System.Drawing.Color.Empty;
            this.choiceListElectrode.Value = "ChoiceList";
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
            this.virtualScreenIndicators.SelectionChanged += new EventHandler(this.virtualScreenIndicators_SelectionChanged);
            // 
            // panelGraph1
            // 
            resources.ApplyResources(this.panelGraph1, "panelGraph1");
            this.panelGraph1.Location = new System.Drawing.Point(10, 45);
            this.panelGraph1.Size = new System.Drawing.Size(620, 360);
            this.panelGraph1.BackColor = System.Drawing.Color.Transparent;
            this.panelGraph1.Controls.Add(this.lblElectrodeName1);
            this.panelGraph1.Controls.Add(this.pairResult1);
            this.panelGraph1.Controls.Add(this.chart1);
            this.panelGraph1.Name = "panelGraph1";
            // 
            // lblElectrodeName1
            // 
            resources.ApplyResources(this.lblElectrodeName1, "lblElectrodeName1");
            this.lblElectrodeName1.Size = new System.Drawing.Size(620, 25);
            this.lblElectrodeName1.AutoSize = false;
            this.lblElectrodeName1.BackColor = System.Drawing.Color.Transparent;
            this.lblElectrodeName1.BorderColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.lblElectrodeName1.BorderThickness = -1;
            this.lblElectrodeName1.CornerRadius = 0;
            this.lblElectrodeName1.ForeColor = System.Drawing.Color.Transparent;
            this.lblElectrodeName1.Name = "lblElectrodeName1";
            this.lblElectrodeName1.TextAlignment = ToutatisTextAlignment.Center;
            this.lblElectrodeName1.TextFont = ToutatisFont.MediumBold;
            this.lblElectrodeName1.WordWrap = true;
            // 
            // pairResult1
            // 
            resources.ApplyResources(this.pairResult1, "pairResult1");
            this.pairResult1.Location = new System.Drawing.Point(0, 28);
            this.pairResult1.Size = new System.Drawing.Size(620, 28);
            this.pairResult1.BackColor = System.Drawing.Color.Transparent;
            this.pairResult1.BoldLabelColor = System.Drawing.Color.Black;
            this.pairResult1.BoldSplitPercent = 30d;
            this.pairResult1.BoldText = "Result:";
            this.pairResult1.Name = "pairResult1";
            this.pairResult1.NormalLabelColor = System.Drawing.Color.Black;
            // 
            // chart1
            // 
            resources.ApplyResources(this.chart1, "chart1");
            this.chart1.Location = new System.Drawing.Point(0, 60);
            this.chart1.Size = new System.Drawing.Size(620, 300);
            this.chart1.Name = "chart1";
            // 
            // panelGraph2
            // 
            this.panelGraph2.BackColor = System.Drawing.Color.Transparent;
            this.panelGraph2.Controls.Add(this.lblElectrodeName2);
            this.panelGraph2.Controls.Add(this.pairResult2);
            this.panelGraph2.Controls.Add(this.chart2);
            resources.ApplyResources(this.panelGraph2, "panelGraph2");
            this.panelGraph2.Location = new System.Drawing.Point(10, 45);
            this.panelGraph2.Size = new System.Drawing.Size(620, 360);
            this.panelGraph2.Name = "panelGraph2";
            // 
            // lblElectrodeName2
            // 
            resources.ApplyResources(this.lblElectrodeName2, "lblElectrodeName2");
            this.lblElectrodeName2.Size = new System.Drawing.Size(620, 25);
            this.lblElectrodeName2.AutoSize = false;
            this.lblElectrodeName2.BackColor = System.Drawing.Color.Transparent;
            this.lblElectrodeName2.BorderColor = System.Drawing.Color.Brown;
            this.lblElectrodeName2.BorderThickness = -1;
            this.lblElectrodeName2.CornerRadius = 0;
            this.lblElectrodeName2.ForeColor = System.Drawing.Color.Transparent;
            this.lblElectrodeName2.Name = "lblElectrodeName2";
            this.lblElectrodeName2.TextAlignment = ToutatisTextAlignment.Center;
            this.lblElectrodeName2.TextFont = ToutatisFont.MediumBold;
            this.lblElectrodeName2.WordWrap = true;
            // 
            // pairResult2
            // 
            resources.ApplyResources(this.pairResult2, "pairResult2");
            this.pairResult2.Location = new System.Drawing.Point(0, 28);
            this.pairResult2.Size = new System.Drawing.Size(620, 28);
            this.pairResult2.BackColor = System.Drawing.Color.Transparent;
            this.pairResult2.BoldLabelColor = System.Drawing.Color.Black;
            this.pairResult2.BoldSplitPercent = 30d;
            this.pairResult2.BoldText = "Result:";
            this.pairResult2.Name = "pairResult2";
            this.pairResult2.NormalLabelColor = System.Drawing.Color.Black;
            // 
            // chart2
            // 
            resources.ApplyResources(this.chart2, "chart2");
            this.chart2.Location = new System.Drawing.Point(0, 60);
            this.chart2.Size = new System.Drawing.Size(620, 300);
            this.chart2.Name = "chart2";
            // 
            // panelGrid
            // 
            this.panelGrid.BackColor = System.Drawing.Color.Transparent;
            this.panelGrid.Controls.Add(this.choiceListElectrode);
            this.panelGrid.Controls.Add(this.pairsFilter);
            this.panelGrid.Controls.Add(this.smartGridResult);
            resources.ApplyResources(this.panelGrid, "panelGrid");
            this.panelGrid.Location = new System.Drawing.Point(10, 45);
            this.panelGrid.Size = new System.Drawing.Size(620, 360);
            this.panelGrid.Name = "panelGrid";
            // 
            // DataLogElectrodeCalibrationsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panelGrid);
            this.Controls.Add(this.virtualScreenIndicators);
            this.Controls.Add(this.panelGraph1);
            this.Controls.Add(this.panelGraph2);
            this.Name = "DataLogElectrodeCalibrationsView";
            this.Controls.SetChildIndex(this.panelGraph2, 0);
            this.Controls.SetChildIndex(this.panelGraph1, 0);
            this.Controls.SetChildIndex(this.virtualScreenIndicators, 0);
            this.Controls.SetChildIndex(this.panelGrid, 0);
            this.panelGraph1.ResumeLayout(false);
            this.panelGraph2.ResumeLayout(false);
            this.panelGrid.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
