/*
 * Shows syringe test volume results in a grid with one row per volume result, and maps the
 * selected row back to a result id. Callers set SyringeTestResults and GridType, then call
 * LoadGridDetails. LoadGridDetails builds the columns and rows, records each row's database id in
 * _referenceIdList, and sets selection behaviour for the grid type. In statistics mode the arrow
 * keys move the active row and cycle the screen bullets, and each selection change updates
 * SelectedResultId. In summary mode the arrow keys only scroll the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public partial class SyringeTestResultsGridViewResultsView : View , ISyringeTestResultsView
    {
        #region Constructor
        /// <summary>
        /// Holds one database id per grid row, added in the same order as the rows, so a row index
        /// is also an index into this list.
        /// </summary>
        private readonly List<int> _referenceIdList;
        public SyringeTestResultsGridViewResultsView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            InitializeComponent();
            _referenceIdList = new List<int>();
            // No presenter sets the grid type: the syringe results are a grid of rows to choose from (the detail of the row)
            GridType = SyringeTestResultsGridType.RangesOnlyForStatistics;
        }
        #endregion

        #region public Methods

        public IEnumerable<SyringeTestResults> SyringeTestResults { private get; set; }

        /// <summary>
        /// Key handling depends on GridType; for any other grid type every key is ignored, and the
        /// base handler is not called either.
        /// </summary>
        protected override void ProcessKeyDown(Keys key)
        {
            switch (GridType)
            {
                case SyringeTestResultsGridType.RangesOnlyForStatistics:
                    switch (key)
                    {
                        case Keys.Right:
                            // Wraps forward, e.g. with 2 bullets, bullet 1 becomes (1 + 1) % 2 =
                            // 0.
                            virtualScreenIndicators.SelectedBullet = (virtualScreenIndicators.SelectedBullet + 1) % virtualScreenIndicators.NumberOfBullets;
                            OnButtonSelected(ButtonState.Down);
                            break;
                        case Keys.Left:
                            // Wraps backward, e.g. from bullet 0, -1 is below zero, so the last
                            // bullet (NumberOfBullets - 1 = 1) is selected.
                            virtualScreenIndicators.SelectedBullet = (virtualScreenIndicators.SelectedBullet - 1) < 0 ? virtualScreenIndicators.NumberOfBullets - 1 : virtualScreenIndicators.SelectedBullet - 1;
                            OnButtonSelected(ButtonState.Down);
                            break;
                        case Keys.Down:
                            // Moves down only while a row lies below the active one, e.g. with 5
                            // rows and row 2 active, row 3 becomes both the top row shown and the
                            // active row.
                            if (gridResults.ActiveRowIndex < gridResults.Rows.Count - 1)
                            {
                                gridResults.TopmostRowIndex = gridResults.ActiveRowIndex + 1;
                                gridResults.ActiveRowIndex++; ;
                            }
                            break;
                        case Keys.Up:
                            // Stops at the first row and, unlike Down, leaves the scroll position
                            // as it is.
                            if (gridResults.ActiveRowIndex > 0)
                            {
                                gridResults.ActiveRowIndex--;
                            }
                            break;
                        default:
                            base.ProcessKeyDown(key);
                            break;
                    }
                    break;
                case SyringeTestResultsGridType.RangesOnlyForSummary:
                    // Before each key, summary mode resets the active column to the first one, but
                    // only if the grid has columns.
                    if (gridResults.Columns.Count > 0)
                    {
                        gridResults.ActiveColumnIndex = 0;
                    }
                    switch (key)
                    {
                        case Keys.Down:

                            gridResults.TopmostRowIndex += 1;
                            break;
                        case Keys.Up:
                            // Keeps the top row index at zero or above.
                            if (gridResults.TopmostRowIndex > 0)
                            {
                                gridResults.TopmostRowIndex -= 1;
                            }
                            break;
                        default:
                            base.ProcessKeyDown(key);
                            break;
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Adds seven columns and then one row per volume result, flattened across all tests in
        /// order, before sizing the grid and applying mode-specific selection.
        /// </summary>
        public void LoadGridDetails()
        {
            gridResults.Columns.Add(new ColumnElement() { HeaderText = Properties.Resources.TargetVolumeResult, FillWeight = 50, MinimumWidth = 10 });
            gridResults.Columns.Add(new ColumnElement() { HeaderText = Properties.Resources.AverageMeasurementResult, FillWeight = 50, MinimumWidth = 10 });
            gridResults.Columns.Add(new ColumnElement() { HeaderText = Properties.Resources.AverageSysErrorInPer, FillWeight = 70, MinimumWidth = 10 });
            gridResults.Columns.Add(new ColumnElement() { HeaderText = Properties.Resources.AverageSysErrorInuL, FillWeight = 70, MinimumWidth = 10 });
            gridResults.Columns.Add(new ColumnElement() { HeaderText = Properties.Resources.RandomErrorInPer, FillWeight = 50, MinimumWidth = 10 });
            gridResults.Columns.Add(new ColumnElement() { HeaderText = Properties.Resources.RandomErrorInuL, FillWeight = 50, MinimumWidth = 10 });
            gridResults.Columns.Add(new ColumnElement() { HeaderText = Properties.Resources.ResultStatus, FillWeight = 50, MinimumWidth = 10 });
            // With no results set, only the column headers are shown.
            if (SyringeTestResults != null)
            {
                foreach (var teset in SyringeTestResults)
                {
                    foreach (var  result in teset._syringeTestVolumeResults)
                    {
                       
                        // Target volume and the percent errors use two decimals, the average
                        // measured volume uses four, and the µL errors use one.
                        var targetvolume = ResolutionHelper.ToString(result.CurrentVolume, Resolution.TwoDecimals);
                        var avgMeasuredVolume = ResolutionHelper.ToString(result.AverageVolume, Resolution.FourDecimals);
                        var averageSystematicError = ResolutionHelper.ToString(result.AverageSystematicErrorLimitInPer, Resolution.TwoDecimals);
                        var averageSysErrorInuL= ResolutionHelper.ToString(result.AverageSystematicErrorLimitInuL, Resolution.OneDecimal);
                        var randomErrorInPer = ResolutionHelper.ToString(result.RandomErrorInPer, Resolution.TwoDecimals);
                        var randomErrorInuL = ResolutionHelper.ToString(result.RandomErrorInuL, Resolution.OneDecimal);
                        var Status = result.TestStatus.ToString();
                        // Adds the id in the same step as its row, so the list and the rows keep
                        // the same indexes.
                        _referenceIdList.Add(result.DatabaseId);
                        // The values must be in the same order as the columns added above.
                        gridResults.Rows.Add(new RowElement() { Data = new string[] { targetvolume,avgMeasuredVolume,averageSystematicError,averageSysErrorInuL,randomErrorInPer,randomErrorInuL,Status } });
                    }
                }
            }
            gridResults.AutoResizeColumns(AutoSizeColumns.All);
            gridResults.AutoResizeRows(AutoSizeRows.Default);
            gridResults.Visible = true;

            switch (GridType)
            {
                case SyringeTestResultsGridType.RangesOnlyForStatistics:
                    // Statistics mode highlights whole rows and makes the first row active when
                    // there is one.
                    gridResults.FullRowSelect = true;
                    if (gridResults.Rows.Count > 0)
                    {
                        gridResults.ActiveRowIndex = 0;
                    }
                    break;
                case SyringeTestResultsGridType.RangesOnlyForSummary:
                    // Summary mode sets the selection colours to the grid's normal colours, so the
                    // selection is not highlighted; the second row is made active when there are
                    // at least two rows.
                    gridResults.SelectionBackColor = gridResults.BackColor;
                    gridResults.SelectionForeColor = gridResults.ForeColor;
                    gridResults.FullRowSelect = false;
                    if (gridResults.Rows.Count > 1)
                    {
                        gridResults.ActiveRowIndex = 1;
                    }
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Set only by the grid's selection handler; it stays 0 until a row has been selected.
        /// </summary>
        public int SelectedResultId { get; private set; }
        public SyringeTestResultsGridType GridType { private get; set; }
        
        private void smartGridResults_SelectionChanged(object sender, EventArgs e)
        {
            // When the grid is empty or has no active row (-1), SelectedResultId keeps its
            // previous value.
            if (gridResults.Rows.Count == 0)
            {
                return;
            }

            if (gridResults.ActiveRowIndex < 0)
            {
                return;
            }
            // Reads the id at the active row's index in the parallel list.
            SelectedResultId = _referenceIdList[gridResults.ActiveRowIndex];
        }

        /// <summary>
        /// These values can be set from outside the class, but only the class itself can read them.
        /// </summary>
        public AnalysisType AnalysisType{private get;set;}
        public SampleAnalysisType SampleAnalysisType{private get;set;}
        public string Blank{private get;set;}
        public string Solution{private get;set;}
        public string Operator{private get;set;}
        public string Titrant { private get; set; }
        public int ReplicateNumber { private get; set; }
        #endregion
    }
}
