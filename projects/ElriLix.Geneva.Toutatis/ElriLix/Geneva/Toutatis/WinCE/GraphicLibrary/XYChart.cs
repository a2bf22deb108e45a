/*
 * Plots ordinate series (XYSerie) against one shared list of X values, with a primary and a
 * secondary value axis, on a chart of the UICharts library. The chart sits in the middle column of
 * a grid panel; the outer columns hold the names of the value axes (XYAxis shows or hides them).
 * X values come from AddXValue(s); a series added while there are none is plotted against its
 * point numbers 1..n. AddMarker inserts the marker's X among the X values (in order), gives every
 * ordinate series an interpolated value there, and shows the marker as its own series selected at
 * that point. Each value axis spans at least its MinimumRange (one unit for a single value) and its
 * visible acceptance limit.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    #region Usings
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Renvaren.UICharts;
    using Renvaren.UIElements;
    using Renvaren.UIElements.Controls;
    #endregion Usings

    /// <summary>
    /// Chart of ordinate series against shared X values.
    /// </summary>
    public class XYChart : UserControl
    {
        #region Attributes

        private const int NameColumnPrimary = 0;
        private const int NameColumnChart = 1;
        private const int NameColumnSecondary = 2;

        private readonly List<double> _xValues = new List<double>();
        private readonly List<XYMarker> _markers = new List<XYMarker>();
        private NumericSeries _arguments;
        private ChartType _chartType;
        private UIChart uiChart;
        private UIGridPanel uiGridPanel;
        private UILabel uiPrimaryName;
        private UILabel uiSecondaryName;
        private UIElementPanelControl uiElementPanelControl;

        #endregion Attributes

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public XYChart()
        {
            InitializeComponent();
            _arguments = new NumericSeries { Name = "X", DisplayType = DisplayType.Arguments, Values = new double[0] };
            uiChart.Series.Add(_arguments);
            YSeries = new ItemsCollection<XYSerie>();
            YSeries.Updated += YSeriesUpdatedHandler;
            CreateAxes();
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>Gets the X axis.</summary>
        public XYAxis XAxis { get; private set; }

        /// <summary>Gets the axis of the ordinate series.</summary>
        public XYAxis PrimaryAxis { get; private set; }

        /// <summary>Gets the axis of the series shown on the secondary axis.</summary>
        public XYAxis SecondaryAxis { get; private set; }

        /// <summary>Gets the plotted series (ordinates and markers).</summary>
        public ItemsCollection<XYSerie> YSeries { get; private set; }

        /// <summary>
        /// Gets or sets how the ordinate series are drawn: a line, or a line with a marker on each
        /// point (MarkersLine, ControlCard, Point).
        /// </summary>
        public ChartType ChartType
        {
            get { return _chartType; }
            set
            {
                _chartType = value;
                foreach (var serie in YSeries.Where(serie => !serie.IsMarker))
                {
                    ApplyChartType(serie);
                }
                uiElementPanelControl.Refresh();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the chart follows the last added points.
        /// </summary>
        public bool Dynamic
        {
            get { return uiChart.AutoScroll; }
            set { uiChart.AutoScroll = value; }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Adds one X value.
        /// </summary>
        public void AddXValue(double value)
        {
            _xValues.Add(value);
            UpdateArguments();
        }

        /// <summary>
        /// Adds X values.
        /// </summary>
        public void AddXValues(IEnumerable<double> values)
        {
            _xValues.AddRange(values);
            UpdateArguments();
        }

        /// <summary>
        /// Adds a marked point.
        /// </summary>
        public void AddMarker(XYMarker marker)
        {
            int index = _xValues.FindIndex(x => x > marker.XValue);
            if (index < 0)
            {
                index = _xValues.Count;
            }

            foreach (var serie in YSeries.Where(serie => serie.IsOrdinate).ToArray())
            {
                double[] values = serie.Values ?? new double[0];
                if (values.Length >= index && values.Length > 0)
                {
                    serie.InsertValue(index, Interpolate(values, index, marker.XValue));
                }
            }

            _xValues.Insert(index, marker.XValue);
            _markers.Add(marker);
            UpdateArguments();

            // Marker series are rebuilt, because an insertion moves the points of the older ones.
            foreach (var serie in YSeries.Where(serie => serie.IsMarker).ToArray())
            {
                YSeries.Remove(serie);
            }
            foreach (var each in _markers)
            {
                YSeries.Add(new XYSerie(each, _xValues.IndexOf(each.XValue)));
            }
        }

        /// <summary>
        /// Removes all series, markers and X values.
        /// </summary>
        public void ClearCurves()
        {
            _markers.Clear();
            YSeries.Clear();
            _xValues.Clear();
            UpdateArguments();
        }

        /// <summary>
        /// Removes all curves and gives the axes their first state.
        /// </summary>
        public void Reset()
        {
            ClearCurves();
            CreateAxes();
            uiElementPanelControl.Refresh();
        }

        #endregion Public Methods

        #region Private Methods

        private void CreateAxes()
        {
            if (PrimaryAxis != null)
            {
                PrimaryAxis.RangeChanged -= AxisRangeChangedHandler;
                SecondaryAxis.RangeChanged -= AxisRangeChangedHandler;
            }

            XAxis = new XYAxis(uiChart.AxisX, uiGridPanel);
            PrimaryAxis = new XYAxis(uiChart.AxisY, uiGridPanel, uiPrimaryName, true);
            SecondaryAxis = new XYAxis(uiChart.AxisSecondaryY, uiGridPanel, uiSecondaryName, false);
            PrimaryAxis.RangeChanged += AxisRangeChangedHandler;
            SecondaryAxis.RangeChanged += AxisRangeChangedHandler;
            PrimaryAxis.Visible = true;
            SecondaryAxis.Visible = false;
            UpdateRanges();
        }

        /// <summary>
        /// The value at an X inserted before position index, read on the straight line between
        /// its neighbours (or the nearest value at either end).
        /// </summary>
        private double Interpolate(double[] values, int index, double x)
        {
            if (index == 0)
            {
                return values[0];
            }

            if (index >= values.Length || index >= _xValues.Count)
            {
                return values[Math.Min(index, values.Length) - 1];
            }

            double x0 = _xValues[index - 1];
            double x1 = _xValues[index];
            if (Math.Abs(x1 - x0) < double.Epsilon)
            {
                return values[index - 1];
            }

            return values[index - 1] + (values[index] - values[index - 1]) * (x - x0) / (x1 - x0);
        }

        private void UpdateArguments()
        {
            _arguments.Values = _xValues.ToArray();
            uiElementPanelControl.Refresh();
        }

        private void ApplyChartType(XYSerie serie)
        {
            serie.Series.Markers.DisplayType = _chartType == ChartType.Line ? PointDisplayType.Invisible : PointDisplayType.VisibleForAllPoints;
        }

        private void YSeriesUpdatedHandler(object sender, ItemCollectionUpdatedEventArgs<XYSerie> e)
        {
            switch (e.UpdateType)
            {
                case CollectionUpdateType.Add:
                case CollectionUpdateType.Insert:
                case CollectionUpdateType.Update:
                    AddSerie(e.Item);
                    break;
                case CollectionUpdateType.Remove:
                case CollectionUpdateType.RemoveAt:
                    RemoveSerie(e.Item);
                    break;
                case CollectionUpdateType.Clear:
                    for (int i = uiChart.Series.Count - 1; i >= 0; i--)
                    {
                        if (uiChart.Series[i] != _arguments)
                        {
                            uiChart.Series.Remove(uiChart.Series[i]);
                        }
                    }
                    SecondaryAxis.Visible = false;
                    break;
            }

            UpdateRanges();
            uiElementPanelControl.Refresh();
        }

        private void AddSerie(XYSerie serie)
        {
            if (uiChart.Series.Contains(serie.Series))
            {
                return;
            }

            if (!serie.IsMarker)
            {
                ApplyChartType(serie);
                if (_xValues.Count == 0 && serie.Values != null)
                {
                    _xValues.AddRange(Enumerable.Range(1, serie.Values.Length).Select(number => (double)number));
                    UpdateArguments();
                }
            }

            serie.ValuesAdded += SerieValuesAddedHandler;
            serie.VisibilityChanged += SerieVisibilityChangedHandler;
            uiChart.Series.Add(serie.Series);
            UpdateSecondaryAxisVisibility();
        }

        private void RemoveSerie(XYSerie serie)
        {
            serie.ValuesAdded -= SerieValuesAddedHandler;
            serie.VisibilityChanged -= SerieVisibilityChangedHandler;
            uiChart.Series.Remove(serie.Series);
            UpdateSecondaryAxisVisibility();
        }

        private void UpdateSecondaryAxisVisibility()
        {
            SecondaryAxis.Visible = YSeries.Any(serie => serie.IsOrdinate && serie.SecondaryAxisDisplay);
        }

        /// <summary>
        /// Gives each value axis the range of its visible series, widened to its acceptance limit
        /// when shown and to its minimum range around the centre.
        /// </summary>
        private void UpdateRanges()
        {
            UpdateRange(PrimaryAxis, uiChart.AxisY, false);
            UpdateRange(SecondaryAxis, uiChart.AxisSecondaryY, true);
        }

        private void UpdateRange(XYAxis axis, UIAxis uiAxis, bool secondary)
        {
            if (axis == null)
            {
                return;
            }

            var values = YSeries.Where(serie => serie.Visible && serie.SecondaryAxisDisplay == secondary && serie.Values != null)
                                .SelectMany(serie => serie.Values).ToList();
            if (axis.AcceptanceLimit.Visible)
            {
                values.Add(axis.AcceptanceLimit.Minimum);
                values.Add(axis.AcceptanceLimit.Maximum);
            }

            if (values.Count == 0)
            {
                uiAxis.RangeMode = RangeMode.AutoRangeWithOverhang;
                return;
            }

            double minimum = values.Min();
            double maximum = values.Max();
            // A single value (or equal values) has no range that the axis could scale: one unit around it.
            double minimumRange = maximum > minimum ? axis.MinimumRange : Math.Max(axis.MinimumRange, 1);
            if (maximum - minimum < minimumRange)
            {
                double centre = (minimum + maximum) / 2;
                minimum = centre - minimumRange / 2;
                maximum = centre + minimumRange / 2;
                uiAxis.RangeMode = RangeMode.FixedRange;
                uiAxis.TotalRange = new ValueRange(minimum, maximum);
            }
            else
            {
                uiAxis.RangeMode = RangeMode.AutoRangeWithOverhang;
            }
        }

        private void AxisRangeChangedHandler(object sender, EventArgs e)
        {
            UpdateRanges();
            uiElementPanelControl.Refresh();
        }

        private void SerieValuesAddedHandler(object sender, EventArgs e)
        {
            UpdateRanges();
            uiElementPanelControl.Refresh();
        }

        private void SerieVisibilityChangedHandler(object sender, EventArgs e)
        {
            UpdateSecondaryAxisVisibility();
            UpdateRanges();
        }

        #endregion Private Methods

        #region Component Designer generated code

        /// <summary>
        /// Initialize components
        /// </summary>
        private void InitializeComponent()
        {
            uiChart = new UIChart();
            uiGridPanel = new UIGridPanel();
            uiPrimaryName = new UILabel();
            uiSecondaryName = new UILabel();
            uiElementPanelControl = new UIElementPanelControl();
            uiElementPanelControl.SuspendElementLayout();
            SuspendLayout();
            // 
            // uiPrimaryName, uiSecondaryName
            // 
            uiPrimaryName.Font = FontConfiguration.GetFont(ToutatisFont.Small);
            uiPrimaryName.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Top, 0, 0, 0, 0, 0, 0);
            uiPrimaryName.Name = "uiPrimaryName";
            uiSecondaryName.Font = FontConfiguration.GetFont(ToutatisFont.Small);
            uiSecondaryName.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Top, 0, 0, 0, 0, 0, 0);
            uiSecondaryName.Name = "uiSecondaryName";
            // 
            // uiChart
            // 
            uiChart.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 0, 0);
            uiChart.Name = "uiChart";
            uiChart.BackColor = Constants.GarlaviaWhite;
            // 
            // uiGridPanel
            // 
            uiGridPanel.Columns.Add(new GridLinePosition(0, GridLineValueType.Pixels, false));
            uiGridPanel.Columns.Add(new GridLinePosition(1, GridLineValueType.Proportional));
            uiGridPanel.Columns.Add(new GridLinePosition(0, GridLineValueType.Pixels, false));
            uiGridPanel.Rows.Add(new GridLinePosition(1, GridLineValueType.Proportional));
            uiGridPanel.Children.Add(uiPrimaryName, NameColumnPrimary, 0);
            uiGridPanel.Children.Add(uiChart, NameColumnChart, 0);
            uiGridPanel.Children.Add(uiSecondaryName, NameColumnSecondary, 0);
            uiGridPanel.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 400, 250);
            uiGridPanel.Name = "uiGridPanel";
            // 
            // uiElementPanelControl
            // 
            uiElementPanelControl.BackColor = Color.Transparent;
            uiElementPanelControl.Children.Add(uiGridPanel);
            uiElementPanelControl.Dock = DockStyle.Fill;
            uiElementPanelControl.Name = "uiElementPanelControl";
            uiElementPanelControl.Size = new Size(400, 250);
            // 
            // XYChart
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.Transparent;
            Controls.Add(uiElementPanelControl);
            Name = "XYChart";
            Size = new Size(400, 250);
            uiElementPanelControl.ResumeElementLayout(false);
            ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
