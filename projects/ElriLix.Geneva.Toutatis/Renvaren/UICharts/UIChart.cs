/*
 * Implements a chart element with one argument (X) axis and two value (Y) axes, a primary and a
 * secondary, either on its own or as a child of a UIChartPanel that shares horizontal offsets and
 * scrolling among its charts. Added series are routed to an axis by display type. The first
 * argument series drives the X axis and is passed to the series collection as arguments, while
 * value series bind to a Y axis. Painting works out the offsets and the chart area, then draws
 * backgrounds, grids, strips, levels, series, cross lines, axes, title and legend in that order. A
 * left-button drag becomes scrolling or cross-line movement, and presses near the edges go to the
 * panel or the axis scroller.
 */
namespace Renvaren.UICharts
{
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using Renvaren.Drawing;
	using Renvaren.UIElements;

	/// <summary>
	/// UIChart element is suitable when displaying charts in non-complex GUI. Inherits from UIChartBase.
	/// </summary>
	public class UIChart : UIChartBase
	{
		#region members    
		/// <summary>
		/// When false, the title takes its own band above or below the chart area (see
		/// AddTitleOffset), and the legend is shifted past a top title.
		/// </summary>
		internal bool       m_titleLocatedInsideChartArea = true;
		/// <summary>
		/// Set in OnParentChanged from the parent. Null when the chart is not inside a
		/// UIChartPanel, and many methods branch on that.
		/// </summary>
		UIChartPanel        m_chartPanel;
		MarksDisplay        m_displayGrids = MarksDisplay.MajorOnly;
        /// <summary>
        /// Fallback argument series, used whenever no real argument series is bound. It is created
        /// before the axes because resetAxisX assigns it to the new default X axis.
        /// </summary>
        Series              m_defaultArguments = null;
		/// <summary>
		/// The argument axis in use. It is either m_defaultAxisX or an axis handed in by the chart
		/// panel through SetChartPanelAxisX, so code that must reach this chart's own axis uses
		/// m_defaultAxisX instead.
		/// </summary>
		internal UIAxis     m_axisX = null;                      //pointer to actual Argument Axis
		/// <summary>
		/// This chart's own argument axis, and the one painted by DrawHAxis. It also owns the
		/// grids, strips and levels drawn for X.
		/// </summary>
		internal UIAxis     m_defaultAxisX;
		UIAxis              m_axisY;
		UIAxis              m_axisSecondaryY;
		MouseAction         m_MouseAction = MouseAction.None;
		InPanelOptions      m_inPanelOptions = null;
		CrossLines          m_crossLines = null;
        bool                m_autoScroll = false;
		/// <summary>
		/// Left and right space around the chart area from the last layout. It is internal so panel
		/// code can read it; CalculateChartHPadding recomputes it.
		/// </summary>
		internal Offsets	m_hAxisOffset = Offsets.Empty;
		/// <summary>
		/// Top and bottom space around the chart area from the last layout. OnPaint uses it to
		/// estimate the chart height before the area is recomputed.
		/// </summary>
		Offsets				m_vAxisOffset = Offsets.Empty;
		/// <summary>
		/// Pixel X of the last handled mouse press. Drag distance is measured from here both to
		/// start scrolling and to compute the scrolled amount.
		/// </summary>
		double				m_mouseDownX;
		/// <summary>
		/// First visible argument captured when a drag turns into scrolling. Each mouse press
		/// resets it to -1.
		/// </summary>
		double				m_mouseDownMinArgument = -1;
		/// <summary>
		/// When true, selection follows the hovering mouse and is cleared on mouse up. When false,
		/// only a click selects a point.
		/// </summary>
		bool				m_bSelectionOnMouseMove;
		#endregion
 
		#region ctors
        /// <summary>
        /// Creates UIChart class instance
        /// </summary>
        public UIChart()
        {
            // Must precede resetAxisX, which falls back to this series when there is no old axis
            // to copy a series from.
            this.m_defaultArguments = new Series("Arguments");    //create default arguments

            // On the first call both m_axisX and m_defaultAxisX are null, so resetAxisX treats
            // them as equal and points m_axisX at the new default axis.
            this.resetAxisX();
            this.resetAxisY();
            this.resetAxisSecondaryY();
        }

		/// <summary>
		/// Destructor.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only objects this chart creates are disposed here. An axis passed in through
			// SetChartPanelAxisX is never disposed by this chart.
			base.Dispose(disposing);
			if (disposing && m_defaultAxisX != null)
			{
				if (m_defaultAxisX != null)
				{
					m_defaultAxisX.Dispose();
					m_defaultAxisX = null;
				}
				if (m_axisY != null)
				{
					m_axisY.Dispose();
					m_axisY = null;
				}
				if (m_axisSecondaryY != null)
				{
					m_axisSecondaryY.Dispose();
					m_axisSecondaryY = null;
				}
                if (m_defaultArguments != null)
                {
                    m_defaultArguments.Dispose();
                    m_defaultArguments = null;
                }
				if (m_crossLines != null)
				{
					m_crossLines.Dispose();
					m_crossLines = null;
				}
			}
		}
		#endregion

        /// <summary>
        /// Undoes SetChartPanelAxisX by making the chart's own axis active again, and re-binds its
        /// default arguments. It then hands those arguments to every series through the collection
        /// so their points line up with the restored axis.
        /// </summary>
        internal void SetDefaultPanelAxisX()
        {
            m_axisX = m_defaultAxisX;
            m_defaultAxisX.m_chart = this;
            m_defaultAxisX.m_series = m_defaultArguments;
            m_series.SetArguments(Arguments);
        }

        /// <summary>
        /// Makes a panel-supplied axis this chart's argument axis. If that axis has no data, it
        /// borrows the current argument series, or else the collection's independent series. The
        /// primary chart, or the first chart to claim the axis, becomes its owner and keeps its own
        /// default axis visible in the same display type. Any other chart hides its default axis.
        /// In both cases the default axis mirrors the shared series so painting and labels stay
        /// consistent.
        /// </summary>
        internal void SetChartPanelAxisX(UIAxis axisX, bool bPrimary)
        {
            if (axisX.m_series.IsEmpty)
            {
                if (!m_axisX.m_series.IsEmpty)
                    axisX.m_series = m_axisX.m_series;
                else
                {
                    Series series = this.Series.GetIndependentSeries;
                    if (null != series)
                        axisX.m_series = series;
                }
            }
            m_axisX = axisX;
            if (bPrimary || null == m_axisX.m_chart)
            {
                m_axisX.m_chart = this;
                m_defaultAxisX.m_displayType = m_axisX.m_displayType;
            }
            else
            {
                m_defaultAxisX.m_displayType = AxisDisplay.Hidden;
            }

            // Keeps m_defaultAxisX on the same data as the shared axis, because painting and
            // OnDisplayGrids work through the default axis.
            m_defaultAxisX.m_series = axisX.m_series;
            m_series.SetArguments(Arguments);
        }

		internal override ElementInternalFlags DefaultFlags()
		{
			return ElementInternalFlags.BackStyle | ElementInternalFlags.ClipCorners;
		}

		/// <summary>
		/// Builds an axis through the overridable OnCreateAxis and applies role defaults: argument
		/// axes can scroll and zoom, while a secondary value axis starts hidden with no grids or
		/// cross value.
		/// </summary>
		private UIAxis CreateAxis(bool bArgumentAxis, bool bSecondary)
		{
			UIAxis axis = this.OnCreateAxis(bArgumentAxis);
			if (bArgumentAxis)
			{
				axis.EnableScrolling = true;
				axis.EnableZooming = true;
			}
			else if (bSecondary)
			{
				axis.DisplayType = AxisDisplay.Hidden;
				axis.Grids.DisplayType = MarksDisplay.Hidden;
				axis.SetFlag(AxisInternalFlags.ShowCrossValue, false);
			}

			return axis;
		}

		/// <summary>
		/// Get UIAxis for primary value axis.
		/// </summary>
		public UIAxis AxisY
		{
			get
			{
				return m_axisY;
			}
		}

		/// <summary>
		/// Replaces the primary value axis with a fresh one from OnCreateAxis. Any series bound to
		/// the old axis is carried over, and the old axis is disposed first. The repaint is
		/// requested only when a parent exists.
		/// </summary>
		private void resetAxisY()
		{
			Series series = null;
			if (m_axisY != null)
			{
				series = m_axisY.m_series;
				m_axisY.Dispose();
			}

			m_axisY = this.OnCreateAxis(false);

            if (null != series) 
                m_axisY.m_series = series;

			if (null != base.Parent) 
                base.Invalidate();
		}                

		/// <summary>
		/// Get UIAxis for secondary value axis.
		/// </summary>
		public UIAxis AxisSecondaryY
		{
			get 
			{
				return m_axisSecondaryY;
			}
		} 

		/// <summary>
		/// Same as resetAxisY for the secondary value axis, and the new axis is then hidden with
		/// grids and cross value turned off. Its settings are those CreateAxis gives a secondary
		/// axis.
		/// </summary>
		private void resetAxisSecondaryY()
		{
			Series series = null;
			if (m_axisSecondaryY != null)
			{
				series = m_axisSecondaryY.m_series;
				m_axisSecondaryY.Dispose();
			}

			m_axisSecondaryY = this.OnCreateAxis(false);
			m_axisSecondaryY.DisplayType = AxisDisplay.Hidden;
			m_axisSecondaryY.Grids.DisplayType = MarksDisplay.Hidden;
			m_axisSecondaryY.SetFlag(AxisInternalFlags.ShowCrossValue, false);

            if (null != series) 
                m_axisSecondaryY.m_series = series;

			if (null != base.Parent) 
                base.Invalidate();
		}                                    
       
		/// <summary>
		/// Get UIAxis for primary argument axis.
		/// </summary>
		public UIAxis AxisX
        {
            get
            {
                return m_defaultAxisX;
            }
        }

        /// <summary>
        /// Rebuilds the default argument axis while keeping its series. The active axis m_axisX is
        /// re-pointed only if it was the default one, so a panel-supplied axis stays in use. With
        /// no series to keep, the default arguments are bound and given a data source of null with
        /// a count of 10.
        /// </summary>
        private void resetAxisX()
        {
			Series series = null;
			bool defaultAxisX = m_axisX == m_defaultAxisX;
			if (m_defaultAxisX != null)
			{
				series = m_defaultAxisX.m_series;
				m_defaultAxisX.Dispose();
			}

			m_defaultAxisX = this.OnCreateAxis(true);
			if (defaultAxisX) 
				m_axisX = m_defaultAxisX;
			m_defaultAxisX.EnableScrolling = true;
			m_defaultAxisX.EnableZooming = true;
			// A minor tickmark count of 1 is set on every rebuilt argument axis, along with the
			// scroll and zoom flags.
			m_defaultAxisX.Tickmarks.m_minorCount = 1;

            if (null != series) 
                m_defaultAxisX.m_series = series;
			else
			{
				m_defaultAxisX.m_series = m_defaultArguments;
				m_defaultAxisX.m_series.SetDataSource(null, 10);
			}

			if (null != base.Parent) 
                base.Invalidate();
		}  

		#region common properties
		/// <summary>
		/// Specify if chart Title will be located inside chart area. Default value is true.
		/// </summary>
		[DefaultValue(true)]
		public bool TitleLocatedInsideChartArea
		{
			get
			{
				return m_titleLocatedInsideChartArea;
			}
			set
			{
				// Only an actual change raises a ViewChange. OnPropertyChanged turns that into an
				// Invalidate unless layout is suspended.
				if(m_titleLocatedInsideChartArea != value)
				{
					m_titleLocatedInsideChartArea = value;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "TitleLocatedInsideChartArea");
				}
			}
		}

		/// <summary>
		/// Get state about performing Zoom or Scroll with mouse provided by UICharts.
		/// To customize this action override OnMouseMove and OnMouseDown you can use property MouseAction in these handlers.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MouseAction MouseAction
		{
			get 
			{
				return m_MouseAction;
			}
		}

		/// <summary>
		/// Returns true if the instance belongs to UIChartPanel container.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsChartPanelObject
		{
			get 
			{
				return null != m_chartPanel;
			}
		}

		/// <summary>
		/// Specify if UIChart instance has the right to scroll and zoom other charts in chart panel container. Default value is false.
		/// </summary>
		public bool IsPrimaryChart
		{
			// A chart outside any panel always counts as primary. Inside a panel it is primary
			// only when the panel names it.
			get 
			{
				return m_chartPanel == null || m_chartPanel.PrimaryChart == this;
			}
			set 
			{
				// Only assigning true has an effect, and only inside a panel. Assigning false
				// leaves the panel's choice unchanged.
				if (m_chartPanel != null && value && m_chartPanel.PrimaryChart != this)
				{
					m_chartPanel.PrimaryChart = this;
				}
			}
		}

		/// <summary>
		/// Designer serialization writes the property only for a primary chart that is not at index
		/// 0 of the panel's Charts.
		/// </summary>
		protected virtual bool ShouldSerializeIsPrimaryChart()
		{
			return m_chartPanel != null && m_chartPanel.PrimaryChart == this && m_chartPanel.Charts.IndexOf(this) > 0;
		}

		/// <summary>
		/// Get InPanelOptions for the UIChart instance.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public InPanelOptions InPanelOptions
		{
			get
			{
				// Created lazily on first access. Code elsewhere in this class checks
				// m_inPanelOptions and m_crossLines for null rather than calling the getters, so
				// that no instance is created just to test it.
				if (m_inPanelOptions == null)
				{
					m_inPanelOptions = new InPanelOptions(this);
				}

				return m_inPanelOptions;
			}
		}

		/// <summary>
		/// Get CrossLines for the UIChart instance.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public CrossLines CrossLines
		{
			get
			{
				if (m_crossLines == null)
				{
					m_crossLines = new CrossLines(this);
				}

				return m_crossLines;
			}
		}

		/// <summary>
		/// Get reference to UIChartPanel container class instance. Returns null if UIChart doesn't own by any UIChartPanel instance.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIChartPanel ChartPanel
		{
			get 
			{
				return m_chartPanel;
			}
		}

        /// <summary>
        /// Get Arguments of chart element. Null if there're no columns defined.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Series Arguments
        {
            // Reads the series of the active argument axis, which can be panel-supplied. m_axisX
            // is set by the constructor, so the getter does not touch a null axis after
            // construction.
            get
            {
                return m_axisX.m_series;
            }
        }

		/// <summary>
		/// Get or set range of Arguments which will be drawn in the chart element.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ValueRange ArgumentRange
		{
			get
			{
				return m_axisX.TotalRange;
			}
			set
			{
				// Writes to the active argument axis. With a shared panel axis, this changes the
				// range for every chart that uses it.
				m_axisX.TotalRange = value;
			}
		}

		/// <summary>
		/// Get or set range mode for the ArgumentRange.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RangeMode ArgumentRangeMode
		{
			get
			{
				return m_axisX.RangeMode;
			}
			set
			{
				if (ArgumentRangeMode != value)
				{
					m_axisX.RangeMode = value;
				}

			}
		}

		/// <summary>
		/// Get or set visible range of Arguments which will be visible in the chart element.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ValueRange VisibleArguments
		{
			get
			{
				return m_axisX.VisibleRange;
			}
			set
			{
				// The panel is invalidated as well because a shared argument axis shows the same
				// visible range in every chart in it.
				if (VisibleArguments != value)
				{
					m_axisX.VisibleRange = value;
					if (null != m_chartPanel)
					{
						m_chartPanel.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Specify the Argument which will be visible at the far left of the chart element.
		/// This overload is intended for the fastest visualisation in the chart element - for example in fast scrolling.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double FirstVisibleValue
		{
			get
			{
				return VisibleArguments.m_min;
			}
			set
			{
				// A range whose min and max both equal the value is passed, and the axis is left
				// to work out how far the visible range extends.
				VisibleArguments = new ValueRange(value, value);
			}
		}

		/// <summary>
		/// Specify which marks will be visible in the chart grid. Default value is MarksDisplay.MajorOnly.
		/// </summary>
		public MarksDisplay DisplayGrids
		{
            get
            {
                return m_displayGrids;
            }
			set
			{
				if(m_displayGrids != value)
				{
					m_displayGrids = value;
					OnDisplayGrids(m_displayGrids);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Indicates whether the data will be automatically scrolled in the last Count of TotalRange.
		/// </summary>
		public bool AutoScroll
		{
			get
			{
				return this.m_autoScroll;
			}
			set
			{
				if (this.m_autoScroll != value)
				{
					this.m_autoScroll = value;
					// Inside a panel the whole panel is repainted, since scrolled arguments affect
					// every chart. Otherwise only this chart is repainted.
					if (m_chartPanel != null)
					{
						m_chartPanel.Invalidate();
					}
					else
					{
						Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Specify pixel distance between first and last in ValueRange set in Argument Axis.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int AxisPadding
		{
			get
			{
				return this.m_axisX.Padding;
			}
			set
			{
				// Avoids setting padding twice when the active axis is the default one. Each of
				// the four axes ends up with the same padding.
				if(m_axisX != this.m_defaultAxisX)
				{
					m_axisX.Padding = value;
				}
				this.m_defaultAxisX.Padding = value;
				this.m_axisY.Padding = value;
				this.m_axisSecondaryY.Padding = value;
			}
		}

		/// <summary>
		/// Get number of points which are drawn across the chart element.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int PointsPerView
		{
			get
			{
				return m_axisX.ActualRangeInPoints;
			}
		}

		/// <summary>
		/// Specify the Argument which will be visible at the far left of the chart element.
		/// </summary>
		public void ScrollToArgument(double minValue)
		{
			// Clamps into the total argument range first. For example, with a total range of
			// 0..100, a value of -5 becomes 0 and 120 becomes 100. The clamped value is then
			// passed as a min-equals-max range, as in FirstVisibleValue.
			if (minValue < this.m_axisX.TotalRange.m_min)
				minValue = this.m_axisX.TotalRange.m_min;
			else if (minValue > this.m_axisX.TotalRange.m_max) 
				minValue = this.m_axisX.TotalRange.m_max;

			this.VisibleArguments = new ValueRange(minValue, minValue);
		}

		#endregion

		#region common events
		/// <summary>
		/// This event is raised when VisibleArgumentRange property was changed.
		/// </summary>
		public event EventHandler VisibleArgumentRangeChanged;

		/// <summary>
		/// Raise VisibleArgumentRangeChanged event.
		/// </summary>
        protected internal virtual void OnVisibleArgumentRangeChanged()
		{            
			// raise event
			if (this.VisibleArgumentRangeChanged != null)
				this.VisibleArgumentRangeChanged(this, EventArgs.Empty);

			// The repaint follows the event so that handlers can change settings before the chart
			// is redrawn.
			this.Invalidate();
		}

		/// <summary>
		/// This event is raised when ArgumentRange property was changed.
		/// </summary>
		public event EventHandler ArgumentRangeChanged;

		/// <summary>
		/// Raise ArgumentRangeChanged event.
		/// </summary>
        protected internal virtual void OnArgumentRangeChanged()
		{            
			// raise event
			if (this.ArgumentRangeChanged != null)
				this.ArgumentRangeChanged(this, EventArgs.Empty);
        }
        #endregion

        #region common methods
		/// <summary>
		/// Applies the grid mode to the default argument axis and the primary value axis only. The
		/// secondary axis keeps its own grid setting, which CreateAxis and resetAxisSecondaryY set
		/// to hidden.
		/// </summary>
		protected internal virtual void OnDisplayGrids(MarksDisplay displayGrids)
		{
			this.m_defaultAxisX.Grids.DisplayType = displayGrids;
			this.m_axisY.Grids.DisplayType = displayGrids;
		}

        /// <summary>
        /// Delegates to the data table with the series' display type and the active axis' visible
        /// argument range.
        /// </summary>
        internal ValueRange CalculateVisibleRange(Series series)
        {
            return m_dataTable.CalculateVisibleRange(series.DisplayType, m_axisX.VisibleRange);            
        }

		/// <summary>
		/// Picks the axis that owns a series by its stored display type: arguments go to the active
		/// X axis, secondary data to the secondary Y axis, and anything else to the primary Y axis.
		/// </summary>
		UIAxis ToAxis(Series series)
        {
            if (series.m_displayType == DisplayType.Arguments)
                return m_axisX;

            if (series.m_displayType == DisplayType.SecondaryData)
                return m_axisSecondaryY;

            return m_axisY;
        }

		/// <summary>
		/// Wires a newly added series into the chart. An argument series takes over the X axis only
		/// if the current argument series is empty, and the new arguments are then pushed to the
		/// whole collection. A value series binds to its Y axis only when that axis has no series
		/// yet, so the first added series wins. The handlers attached here must be detached again
		/// in OnSeriesRemoved.
		/// </summary>
		protected internal override void OnSeriesAdded(Series series)
		{
			UIAxis axis = series.IsSecondary ? m_axisSecondaryY : m_axisY;
			series.SetOwner(this);
            if (series.DisplayType == DisplayType.Arguments)
            {
                if (m_axisX.m_series.IsEmpty)
                {
                    m_axisX.SetSeries(series);
                    m_series.SetArguments(Arguments);
                }
            }
			else if (axis.m_series == null)
				axis.SetSeries(series);

			if (null != Arguments)
				series.SetArguments(Arguments);

			if (m_legend != null) 
				m_legend.SetAutoSizeInvalid();

			series.PropertyChanged += new ChartPropertyChangedHandler(OnSeriesPropertyChanged);
			series.DataSourceChanged += new ChartDataChangedHandler(OnDataSourceChanged);

            // Layout is recalculated before the property-change notification, so the
            // notification's handlers see the new layout.
            RecalculateLayout();
			if (series.Count > 0)
			{
				// While only placeholder arguments exist, their range is recomputed from the data
				// so the X axis covers the points just added.
				if (m_axisX.m_series.IsEmpty)
					SetDefaultArgumentAutoRange();
				OnPropertyChanged(PropertyChangedFlags.MeasurementUnitChange | PropertyChangedFlags.LegendChange, "SeriesAdded");
			}
		}

        /// <summary>
        /// Mirror of OnSeriesAdded. If the removed series was the active argument series, the chart
        /// falls back to its own default axis and default arguments, which also disconnects any
        /// panel-supplied axis. A removed value series unbinds its axis only when that axis held
        /// exactly this series.
        /// </summary>
        protected internal override void OnSeriesRemoved(Series series)
        {
			series.SetOwner(null);
			series.SetArguments(null);
			if (this.m_axisX.m_series == series)
			{
				m_axisX = m_defaultAxisX;
				m_defaultAxisX.SetSeries(m_defaultArguments);
			}
			else if (this.m_defaultAxisX.m_series == series)
			{
				m_defaultAxisX.SetSeries(m_defaultArguments);
			}
			else
			{
				UIAxis axis = ToAxis(series);
                if (axis.m_series == series)
                {
                    axis.SetSeries(null);
				}
			}

			if (m_legend != null) 
				m_legend.SetAutoSizeInvalid();

			// Removing with a new delegate works because C# delegates with the same target and
			// method compare equal, so this detaches the handlers added in OnSeriesAdded.
			series.PropertyChanged -= new ChartPropertyChangedHandler(OnSeriesPropertyChanged);
			series.DataSourceChanged -= new ChartDataChangedHandler(OnDataSourceChanged);

            RecalculateLayout();
            if (series.Count > 0)
			{
				if (m_axisX.m_series.IsEmpty)
					SetDefaultArgumentAutoRange();
				OnPropertyChanged(PropertyChangedFlags.MeasurementUnitChange | PropertyChangedFlags.LegendChange, "SeriesRemoved");
			}
        }

		/// <summary>
		/// Recomputes the placeholder arguments only when the argument axis is not in AutoRange
		/// mode. In that case the series is given a null data source with Series.MaxDataIndex as
		/// the count, and its total range becomes the axis' total range when it has points.
		/// </summary>
		void SetDefaultArgumentAutoRange()
		{
			if (RangeMode.AutoRange != m_axisX.RangeMode)
			{
				Series arguments = m_axisX.m_series;
				arguments.SetDataSource(null, Series.MaxDataIndex);
				if (arguments.Count > 0)
					m_axisX.SetTotalRange(arguments.TotalRange);
			}
		}

		/// <summary>
		/// The data-table cache is cleared before the base notification so listeners never read
		/// stale data. The repaint rules then apply in priority order: SizeChange invalidates,
		/// otherwise LayoutChange updates the layout, otherwise ViewChange invalidates. All three
		/// are skipped while layout is suspended.
		/// </summary>
		protected override void OnPropertyChanged(PropertyChangedFlags change, string propertyName)
		{
			// we might have changed the data visualization
			m_dataTable.ResetCache();

			// raise parent event
			base.OnPropertyChanged(change, propertyName);

			if ((change & PropertyChangedFlags.LegendChange) == PropertyChangedFlags.LegendChange && m_legend != null)
				m_legend.SetAutoSizeInvalid();

			if (!IsLayoutSuspended)
			{
				if ((change & PropertyChangedFlags.SizeChange) == PropertyChangedFlags.SizeChange)
				{
					Invalidate();
				}
				else if ((change & PropertyChangedFlags.LayoutChange) == PropertyChangedFlags.LayoutChange)
				{
                    UpdateLayout();
				}
				else if ((change & PropertyChangedFlags.ViewChange) == PropertyChangedFlags.ViewChange)
				{
					Invalidate();                                    
				}
			}
		}

		/// <summary>
		/// A data change on the argument series is reported to the axis as a scale-type change so
		/// it can rebuild its scale. For any other series, placeholder arguments are re-ranged when
		/// still in use, and the chart is repainted.
		/// </summary>
		protected override void OnDataSourceChanged(object sender, ChartDataChangedEventArgs e)
		{
            Series series = sender as Series;
            bool shouldReset = e.DataSourceUpdated;
			if (series == m_axisX.m_series)
			{
                m_axisX.OnPropertyChanged(PropertyChangedFlags.ScaleTypeChange, "DataSourceChanged");
            }
			else
			{
				if (m_axisX.m_series.IsEmpty)
					SetDefaultArgumentAutoRange();
				Invalidate();
			}
		}

		/// <summary>
		/// Reacts to a series changing role (display type) by moving it between axes. When it
		/// becomes the argument series and the X axis had only placeholder data, it is bound there
		/// and pushed to all series, and it is unbound from any Y axis it held. When it stops being
		/// the argument series, the placeholder arguments are restored. Scale-related flags are
		/// then forwarded to the axis that owns the series, and the repaint rules follow the same
		/// priority as OnPropertyChanged, with no check for suspended layout.
		/// </summary>
		protected override void OnSeriesPropertyChanged(object sender, ChartPropertyChangedEventArgs e)
		{
			PropertyChangedFlags flags = e.Flags;
			Series series = sender as Series;
			bool notify = (flags & PropertyChangedFlags.LegendChange) == PropertyChangedFlags.LegendChange;
            // we might have changed the data visualization
            m_dataTable.ResetCache();

			if ((flags & PropertyChangedFlags.SeriesRoleChange) == PropertyChangedFlags.SeriesRoleChange)
			{
				UIAxis axis = ToAxis(series);
				bool layout = false;
				notify = true;
                if (axis == m_axisX)
				{
					if (m_axisX.m_series.IsEmpty)
					{
						layout = true;
                        m_axisX.SetSeries(series);
                        m_series.SetArguments(series);

						// A financial series switches off automatic date-time units and sets the
						// unit from its TimeFrame multiplied by 60, cast to
						// DateTimeMeasurementUnit.
						if (series is FinancialSeries && m_axisX.DateTimeOptions.AutoUnitMode)
						{
							Object owner = series;
							FinancialSeries financialSeries = owner as FinancialSeries;
							m_axisX.DateTimeOptions.AutoUnitMode = false;
							m_axisX.DateTimeOptions.MeasurementUnit = (DateTimeMeasurementUnit)((uint)financialSeries.TimeFrame * 60);
						}

						if (RangeMode.AutoRange != m_axisX.RangeMode && series.Count > 0)
						{
							m_axisX.SetTotalRange(series.TotalRange);
						}

					}
					// A series that now acts as the argument series must not stay bound as a value
					// series, or it would also be scaled and drawn as data.
					if (m_axisSecondaryY.m_series == series)
					{
						m_axisSecondaryY.m_series = null;
						layout = true;
					}
					else if (m_axisY.m_series == series)
					{
						m_axisY.m_series = null;
						layout = true;
					}
				}
				else
				{
					if (axis.m_series == null)
					{
						layout = true;
						axis.SetSeries(series);
					}
					if (m_axisX.m_series == series)
					{
						layout = true;
                        m_axisX.SetSeries(m_defaultArguments);
                        m_series.SetArguments(m_defaultArguments);
					}
				}

				if (layout)
				{
                    RecalculateLayout();
				}
            }
			// Layout, view and size bits are stripped because the chart itself handles them below.
			// The axis receives only the remaining flags, and only when a role, unit or scale
			// change is among them.
			PropertyChangedFlags axisFlags = flags & ~(PropertyChangedFlags.LayoutChange | PropertyChangedFlags.ViewChange | PropertyChangedFlags.SizeChange);
			if ((axisFlags & (PropertyChangedFlags.SeriesRoleChange | PropertyChangedFlags.MeasurementUnitChange | PropertyChangedFlags.ScaleChange)) != 0)
            {
                ToAxis(series).OnPropertyChanged(axisFlags, e.PropertyName);
			}
			// A selection change on the argument series does not repaint the content.
			if (series != m_axisX.m_series && (flags & PropertyChangedFlags.SelectionChange) == PropertyChangedFlags.SelectionChange)
			{
                InvalidateContent();
			}

			if (notify && m_legend != null) 
				m_legend.SetAutoSizeInvalid();

			if ((flags & PropertyChangedFlags.SizeChange) == PropertyChangedFlags.SizeChange)
			{
				Invalidate();
			}
			else if ((flags & PropertyChangedFlags.LayoutChange) == PropertyChangedFlags.LayoutChange)
			{
                UpdateLayout();
			}
			else if ((flags & PropertyChangedFlags.ViewChange) == PropertyChangedFlags.ViewChange)
			{
				Invalidate();
			}
		}

        #region performance
        /// <summary>
        /// Each axis catches up on work deferred while layout was suspended before the base class
        /// resumes, so the base class uses updated axes.
        /// </summary>
        protected internal override void OnLayoutResumed()
        {
            m_axisX.OnLayoutResumed();
            m_axisY.OnLayoutResumed();
            m_axisSecondaryY.OnLayoutResumed();

            base.OnLayoutResumed();
        }
        #endregion

		/// <summary>
		/// An index of -1 clears the selection on every series in the collection.
		/// </summary>
		void ResetSeriesSelections()
		{            
			foreach (Series series in Series)
				series.SelectedIndex = -1;
		}

		/// <summary>
		/// Series hit-testing works in coordinates relative to the chart area. For example, a click
		/// at content point (150, 80) with the chart area at (40, 20) is tested at (110, 60). A
		/// point outside the area clears all selections instead.
		/// </summary>
		void ProcessSeriesSelection(UIMouseEventArgs e)
		{
			Point location = e.ContentLocation;
            Rectangle rect = ChartArea;
			if (rect.Contains(location))
			{
				Point offset = ChartArea.Location;
				location.Offset(-offset.X, -offset.Y);
				for (int i = 0; i < Series.Count; i++)
					Series[i].Select(location);
			}
			else
			{
				ResetSeriesSelections();
			}
		}

		/// <summary>
		/// Decides who handles a press. Inside a panel, a press within the splitter's reaction band
		/// at the top or bottom edge goes to the panel, but not at the top of the first chart or
		/// the bottom of the last. For example, with a delta of 3 and a content top of 100, a press
		/// at Y 102 counts as upper. A press the visible scroller accepts overrides that choice. In
		/// either case the chosen element captures touch and handles the press, and the chart's own
		/// drag tracking is skipped.
		/// </summary>
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			Point point = e.MouseDownLocation;
			UIElement element = null;
			UIScrollBar scrollBar;

			UIChartPanel panel = ChartPanel;
			if (panel != null)
			{
				Rectangle rect = ContentRectangle;
				int delta = panel.Splitter.MouseReactionDelta;
				bool upper = point.Y <= rect.Top + delta;
				bool lower = point.Y >= rect.Bottom - delta;
				if (upper || lower)
				{
					if (lower && this != panel.Charts[panel.Charts.Count - 1])
					{
						element = panel;
					}
					else if (upper && this != panel.Charts[0])
					{
						element = panel;
					}
				}
			}

			if (m_axisX.ScrollerIsVisible)
			{
				scrollBar = m_axisX.Scroller;
				if (scrollBar.Bounds.Contains(point) && scrollBar.IsHitTestVisible && scrollBar.DoMouseHandle(e))
				{
					element = scrollBar;
				}
			}
			if (element != null)
			{
				e.Set(element, true);
				e.TouchCapture = true;
				element.ProcessMouseDown(e);
				return;
			}

			base.OnMouseDown(e);

			// Records the press for drag detection in OnMouseMove. The scroll anchor is cleared
			// until a drag actually starts scrolling.
			m_mouseDownX = point.X;
            m_mouseDownMinArgument = -1;
		}

        protected internal override void OnClick(UIMouseEventArgs e)
        {
            // Always-visible cross lines jump to the click point. In VisibleOnMouseDown mode they
            // are driven by dragging instead (see OnMouseMove).
            if (m_crossLines != null && m_crossLines.DisplayType == CrossLinesDisplayType.Visible)
            {
                m_crossLines.Position = e.Location;
            }

			if (!m_bSelectionOnMouseMove) 
            	ProcessSeriesSelection(e);
       	  	base.OnClick(e);
         } 

        /// <summary>
        /// With no button down, only hover selection is processed. With the left button down and no
        /// action started yet, the drag becomes cross-line movement when cross lines show on mouse
        /// down. Otherwise, on a scrollable argument axis, it becomes scrolling once the pointer
        /// has moved more than 5 DPI-scaled pixels horizontally. Starting either action cancels the
        /// pending click, and each later move is passed to OnMouseAction.
        /// </summary>
        protected internal override void OnMouseMove(UIMouseEventArgs e)
        {
            base.OnMouseMove(e);

			if (MouseButtons.None == e.Button)
			{
				if (m_bSelectionOnMouseMove) 
					ProcessSeriesSelection(e);
			}
            else if (MouseButtons.Left == e.Button)
            {
				if (MouseAction.None == m_MouseAction && !e.ClickCanceled)
                {
					Point point = e.Location;

                    if (CrossLinesDisplayType.VisibleOnMouseDown == this.CrossLines.DisplayType)
                    {
						e.ClickCanceled = true;
						m_MouseAction = MouseAction.CrossMoving;
					}
                    else if (m_axisX.EnableScrolling && Math.Abs(m_mouseDownX - point.X) > Constants.DPIScaleX(5))
                    {
						Point mouseDown = e.MouseDownLocation;

                        e.ClickCanceled = true;
                        m_MouseAction = MouseAction.Scrolling;
						m_mouseDownMinArgument = VisibleArguments.m_min;

                        if (m_series != null && m_chartArea.Contains(mouseDown))
                        {
							m_mouseDownMinArgument = VisibleArguments.m_min;
                        }
                    }
                }

                if (MouseAction.None != m_MouseAction)
                {
                	OnMouseAction(e, m_MouseAction);
                }
            }
        }                                  

        protected internal override void OnMouseUp(UIMouseEventArgs e)
        {
			// The action is read before the base call and then cleared, so the end-of-action steps
			// below still know which drag just finished.
			MouseAction mouseAction = m_MouseAction;
            
            base.OnMouseUp(e);
                           
            m_MouseAction = MouseAction.None;
			if (mouseAction == MouseAction.CrossMoving)
			{
				if (null != m_chartPanel) 
					m_chartPanel.Invalidate();
                else
                    Invalidate();
				// A final ProcessCross with true follows the cross-line drag and the repaint.
				this.CrossLines.ProcessCross(m_crossLines.Position, true);
			}
            else if (mouseAction == MouseAction.Scrolling)
            {                
                // Reassigns the current first visible argument through VisibleArguments, so the
                // setter's repaint and panel invalidation run once more after the drag ends.
                double minValue = this.FirstVisibleValue;
                this.VisibleArguments = new ValueRange(minValue, minValue);
            }

			if (m_bSelectionOnMouseMove) 
				ResetSeriesSelections();
        }
                          		
        /// <summary>
        /// Applies one step of a drag. When scrolling, the new first argument is the anchor plus
        /// the pixel distance dragged, divided by the point spacing and multiplied by the
        /// measurement unit. For example, an anchor of 50, a press at X 200 and the pointer at 140,
        /// with spacing 10 and unit 1, give 50 + 60 / 10 * 1 = 56. Dragging left therefore reveals
        /// later arguments. The branch taken depends on the m_MouseAction field, not on the
        /// parameter.
        /// </summary>
        protected virtual void OnMouseAction(UIMouseEventArgs e, MouseAction mouseAction)
        {  
            Point point = e.Location;

            if (m_crossLines != null && m_crossLines.DisplayType == CrossLinesDisplayType.Visible)
            {
                m_crossLines.Position = point;
            }

            if (MouseAction.Scrolling == m_MouseAction)
            {
                double value = m_mouseDownMinArgument;

                value += (m_mouseDownX - point.X) / m_axisX.ActualPointSpacing * m_axisX.MeasurementUnit;

                this.VisibleArguments = new ValueRange(value, value);
            }
            else if (MouseAction.CrossMoving == m_MouseAction)
            {
                this.CrossLines.ProcessCross(point, false);
                ProcessSeriesSelection(e);
            }
        }
		#endregion

		/// <summary>
		/// Reserves room for a title drawn outside the chart area. A top-aligned title adds its
		/// font height plus vertical padding to Farther (the top side), and a bottom-aligned title
		/// adds the same to Near. Other alignments, an inside title or an empty title add nothing.
		/// </summary>
		internal void AddTitleOffset(ref Offsets offsets)
		{
			if(!m_titleLocatedInsideChartArea)
			{
				string title = Text;
				if(!String.IsNullOrEmpty(title))
				{
					switch(TextAlignment)
					{
						case Renvaren.Drawing.Alignment.TopLeft:
						case Renvaren.Drawing.Alignment.TopCenter:
						case Renvaren.Drawing.Alignment.TopRight:
							offsets.Farther += FontHeight + m_titlePadding.Vertical;
							break;
						case Renvaren.Drawing.Alignment.BottomLeft:
						case Renvaren.Drawing.Alignment.BottomCenter:
						case Renvaren.Drawing.Alignment.BottomRight:
							offsets.Near += FontHeight + m_titlePadding.Vertical;
							break;
						default:
							break;
					}
				}
			}
		}		

		/// <summary>
		/// Used for charts in a panel to find the left and right space a chart needs. The vertical
		/// offsets are computed first so the Y axes can be prepared for the real chart height, and
		/// only then are the Y axes' horizontal widths known. A side legend outside the area adds
		/// its width and margin. The caller's offsets only grow, to the larger Near and Farther
		/// values, so after several charts they hold the maximum of all of them.
		/// </summary>
		internal void CalculatePanelsHOffsets(Graphics g, int height, ref Offsets hAxisOffset)
		{
            int border = ChartBorder;
            Offsets offsets = Offsets.Empty;
            
            m_vAxisOffset = this.m_defaultAxisX.Offsets;
            this.AddTitleOffset(ref m_vAxisOffset);

            // The top and bottom space is at least 5/8 of the value-axis label font height, using
            // integer math (16 gives 10). This applies for whichever Y axis is shown, with the
            // primary axis checked first.
            if (AxisDisplay.Hidden != m_axisY.DisplayType)
                m_vAxisOffset.SetMinimum(m_axisY.Labels.FontHeight * 5 / 8);
            else if (AxisDisplay.Hidden != m_axisSecondaryY.DisplayType)
                m_vAxisOffset.SetMinimum(m_axisSecondaryY.Labels.FontHeight * 5 / 8);

            m_vAxisOffset.SetMinimum(border);

			int chartHeight = height - m_vAxisOffset.Total;

            m_axisY.OnPreparePaintY(g, chartHeight);
			m_axisSecondaryY.OnPreparePaintY(g, chartHeight);

			offsets = m_axisY.Offsets;								   
			offsets.Add(m_axisSecondaryY.Offsets);
			offsets.SetMinimum(border);
    
			if (m_legend != null && m_legend.Visible && m_legend.Align == LegendAlign.OutOfChartArea)
			{
				VAlignment vAlignment = m_legend.VerticalAlignment;
				if( vAlignment != VAlignment.Top && vAlignment != VAlignment.Bottom )
				{
					HAlignment hAlignment = m_legend.HorizontalAlignment;
					if(hAlignment == HAlignment.Left)
						offsets.Near += m_legend.Width + m_legend.Margin.Horizontal;
					else if(hAlignment == HAlignment.Right)
						offsets.Farther += m_legend.Width + m_legend.Margin.Horizontal;
				}
			}
			if(hAxisOffset.Near < offsets.Near)
				hAxisOffset.Near = offsets.Near;
			if(hAxisOffset.Farther < offsets.Farther)
				hAxisOffset.Farther = offsets.Farther;
		}

        /// <summary>
        /// Computes m_chartArea within the given rectangle and stores the offsets used. Standalone,
        /// the horizontal space comes from this chart's Y axes plus the legend. In a panel it comes
        /// from the panel's shared offsets, so all charts line up, and only a top or bottom legend
        /// is added here. For example, a 400 by 300 rectangle at the origin with hAxisOffset Near
        /// 40 and Total 50 gives an area at X 40 that is 350 wide.
        /// </summary>
        void CalculateChartArea(Rectangle chart)
        {
            Offsets vAxisOffset, hAxisOffset;
            int border = ChartBorder;

            vAxisOffset = m_defaultAxisX.Offsets;
            this.AddTitleOffset(ref vAxisOffset);

            if (AxisDisplay.Hidden != m_axisY.DisplayType)
                vAxisOffset.SetMinimum(m_axisY.Labels.FontHeight * 5 / 8);
            else if (AxisDisplay.Hidden != m_axisSecondaryY.DisplayType)
                vAxisOffset.SetMinimum(m_axisSecondaryY.Labels.FontHeight * 5 / 8);

            vAxisOffset.SetMinimum(border);
            
			
            if (m_chartPanel == null)
			{
				hAxisOffset = m_axisY.Offsets;								   
				hAxisOffset.Add(m_axisSecondaryY.Offsets);
				hAxisOffset.SetMinimum(border);
                
                this.AddLegendOffset(ref vAxisOffset, ref hAxisOffset);
                
                // create chart area rect and add Scroller beyond chart area
                m_chartArea = new Rectangle(chart.X + hAxisOffset.Near, chart.Y + vAxisOffset.Farther,
                                        chart.Width - hAxisOffset.Total, chart.Height - vAxisOffset.Total);

                // The Y axes need the area's bottom edge as their zero pixel. Only the panel
                // branch also moves the X axis start, because there the shared offsets fix the
                // left edge.
                m_axisY.RefreshStartPosition(m_chartArea.Bottom);
                m_axisSecondaryY.RefreshStartPosition(m_chartArea.Bottom);
			}
			else
			{
				hAxisOffset = new Offsets(m_chartPanel.m_hAxisOffset);
				hAxisOffset.SetMinimum(border);
					
				if (m_legend != null && m_legend.Visible && m_legend.Align == LegendAlign.OutOfChartArea)
				{
					VAlignment vAlignment = m_legend.VerticalAlignment;
					if( vAlignment == VAlignment.Top )
						vAxisOffset.Farther += m_legend.Height + m_legend.Margin.Vertical;
					else if (vAlignment == VAlignment.Bottom)
						vAxisOffset.Near += m_legend.Height + m_legend.Margin.Vertical;
				}
			
				m_chartArea = new Rectangle(chart.X + hAxisOffset.Near, chart.Y + vAxisOffset.Farther, 
										chart.Width - hAxisOffset.Total, chart.Height - vAxisOffset.Total);

				m_axisX.RefreshStartPosition(m_chartArea.X);
				m_axisY.RefreshStartPosition(m_chartArea.Bottom);
				m_axisSecondaryY.RefreshStartPosition(m_chartArea.Bottom);
			}
			m_hAxisOffset = hAxisOffset;
			m_vAxisOffset = vAxisOffset;
        }

		#region paint methods
		/// <summary>
		/// This event is raised before the series are painted. Returning true skips the default series painting.
		/// </summary>
		public event UIChartPaintEventArgsHandler PreSeriesPaint;

		/// <summary>
		/// This event is raised after the series are painted.
		/// </summary>
		public event UIChartPaintEventArgsHandler PostSeriesPaint;

		/// <summary>
		/// Draws everything inside the chart area, clipped to the part that needs repainting, in
		/// back-to-front order: interlaced bands, strips, grid lines, levels, the series, then
		/// cross lines. The Y grid comes from the primary axis when its grid is visible, or when
		/// the secondary axis has no visible grid. Otherwise the secondary axis' grid is used.
		/// </summary>
		protected virtual void OnPaintChartArea(UIPaintEventArgs e, Rectangle chartArea, Rectangle rect)
		{
			Graphics g = e.Graphics; 
			Rectangle clip = e.Clip.Rectangle;
			
			Rectangle clipChartArea = clip;
			clipChartArea.Intersect(chartArea);
			if (clipChartArea.Width > 0 && clipChartArea.Height > 0)
			{
				int count = (m_series != null) ? m_series.Count : 0;
				UIAxis axisYGrid;
			
				if (m_axisY.Grids.DisplayType != MarksDisplay.Hidden && m_axisY.IsVisible ||
                    !(m_axisSecondaryY.IsVisible && m_axisSecondaryY.Grids.DisplayType != MarksDisplay.Hidden))
					axisYGrid = m_axisY;
				else
					axisYGrid = m_axisSecondaryY;

                int clipLeft = clipChartArea.Left;
                int clipRight = clipChartArea.Right;
                int clipTop = clipChartArea.Top;
                // The bottom edge is pulled in by one so grid drawing stays on the last pixel row
                // of the clip.
                int clipBottom = clipChartArea.Bottom - 1;

                Grids gx = m_defaultAxisX.Grids;
                Grids gy = axisYGrid.Grids;

                gx.DrawHInterlaced(e, clipLeft, clipTop, clipRight, clipBottom);
                gy.DrawVInterlaced(e, clipLeft, clipTop, clipRight, clipBottom);

                // Strips
                if (null != m_defaultAxisX.m_strips)
                    m_defaultAxisX.m_strips.DrawHorizontal(e, m_defaultAxisX, clipLeft, clipTop, clipRight, clipBottom);
                if (null != axisYGrid.m_strips)
                    axisYGrid.m_strips.DrawVertical(e, axisYGrid, clipLeft, clipTop, clipRight, clipBottom);

                gx.DrawHGrids(g, clipLeft, clipTop, clipRight, clipBottom);
                gy.DrawVGrids(g, clipLeft, clipTop, clipRight, clipBottom);

                if (null != m_defaultAxisX.m_levels)
                    m_defaultAxisX.m_levels.DrawHorizontal(g, clipLeft, clipTop, clipRight, clipBottom);
                if (null != axisYGrid.m_levels)
                    axisYGrid.m_levels.DrawVertical(g, clipLeft, clipTop, clipRight, clipBottom);
                
				using(UIChartPaintEventArgs args = new UIChartPaintEventArgs(e, clipChartArea, this, m_axisY))
				{
					if (count > 0 && chartArea.Width > 0)
					{
						Series series = m_axisX.m_series;
						int pointSpacing1 = (int)m_axisX.ActualPointSpacing;
						// A PreSeriesPaint handler that returns true replaces the default series
						// drawing. PostSeriesPaint is still raised either way.
						if (PreSeriesPaint != null && PreSeriesPaint(this, args, chartArea, 0, pointSpacing1))
							series = null;
						if (series != null)
						{
							m_dataTable.OnPaint(args, chartArea, 0, pointSpacing1);
						}
						if (PostSeriesPaint != null)
							PostSeriesPaint(this, args, chartArea, 0, pointSpacing1);
					}

					if (m_crossLines != null && m_crossLines.m_isVisible)
					{
						Point location = ContentLocation;
						Point position = m_crossLines.Position;
						Pen pen = m_crossLines.LinePen;
						int xx = rect.X;
						int yy = rect.Y;
            
						// A cross position with X equal to -10000 places the lines at the centre
						// of rect. Any other position is converted from content coordinates to
						// rect coordinates.
						if (position.X == -10000)
						{
							xx += rect.Width / 2;
							yy += rect.Height / 2;
						}            
						else
						{
							xx += position.X - location.X;
							yy += position.Y - location.Y;
						}
            
						// Each line is drawn only when strictly inside the chart area, and the
						// visible axes record its pixel position for their own painting.
						if (chartArea.Top < yy && yy < chartArea.Bottom)
						{
							g.DrawLine(pen, chartArea.Left, yy, chartArea.Right, yy);
							if (m_axisY.IsVisible)
							{
								m_axisY.m_crossMousePosition = yy;
							}
							if (m_axisSecondaryY.IsVisible)
							{
								m_axisSecondaryY.m_crossMousePosition = yy;
							}
						}
						if (chartArea.Left < xx && xx < chartArea.Right)
						{
							g.DrawLine(pen, xx, chartArea.Top, xx, chartArea.Bottom);
							if (m_defaultAxisX.IsVisible)
							{
								m_defaultAxisX.m_crossMousePosition = xx;
							}
						}
					}

				}
			}
		}

		/// <summary>
		/// Called when the element is supposed to draw itself within given rectangle.
		/// </summary>
		/// <param name="e">Paint event parameters.</param>
		/// <param name="rect">Rectangle to draw the element into.</param>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
            Graphics g = e.Graphics;    
            Rectangle clip = e.Clip.Rectangle;

			// m_chartArea is stored relative to the element. It is moved into rect's coordinates
			// here and moved back at the end of OnPaint, so both offsets must stay paired.
			Point point = rect.Location;

            int chartBorder = 0;
            int width = rect.Width;
           	int height = rect.Height;
			m_chartArea.Offset(point.X, point.Y);

            // A standalone chart sizes itself in two passes. The first pass estimates the area
            // from the previous offsets, prepares the axes and computes the real area. If the
            // width differs from the estimate, the visible range is recomputed and the area is
            // marked as changed. Whenever the area changed, the axes are prepared again against
            // the new height and the area is recomputed. In a panel, the shared offsets are
            // already fixed, so one pass is enough.
            if (m_chartPanel == null)
            {
                // calculate offsets for the vertical axes
                Rectangle oldChartArea = m_chartArea;
                int offsetWidth = width - m_hAxisOffset.Total;
                int offsetHeight = height - m_vAxisOffset.Total;

                // got visible range for X datatable
                m_axisX.CalculateVisibleRange(offsetWidth);

                // update data for vertical axes
                m_axisY.OnPreparePaintY(g, offsetHeight);
                m_axisSecondaryY.OnPreparePaintY(g, offsetHeight);
                m_axisX.OnPreparePaintX(g);

				this.CalculateChartArea(rect);
                if (offsetWidth != m_chartArea.Width)
                {
                    this.m_axisX.CalculateVisibleRange(m_chartArea.Width);

                    oldChartArea.X = -1000;
                }

                if (oldChartArea != m_chartArea)
                {
                    // need another try to get it right
                    offsetHeight = height - m_vAxisOffset.Total;
                    m_axisY.OnPreparePaintY(g, offsetHeight);
                    m_axisSecondaryY.OnPreparePaintY(g, offsetHeight);
                    m_axisX.OnPreparePaintX(g);

                    this.CalculateChartArea(rect);
                }
            }
            else
            {
                this.CalculateChartArea(rect);
            }

            // Each axis records the pixel where the other axis has value 0. The X axis takes it
            // from the primary Y axis, and both Y axes take it from the default X axis.
            this.m_defaultAxisX.m_axisPosition0 = this.m_axisY.ValueToPixelPosition(0);
            this.m_axisY.m_axisPosition0 = this.m_axisSecondaryY.m_axisPosition0 = this.m_defaultAxisX.ValueToPixelPosition(0);

			Rectangle clipChartArea = clip;
			clipChartArea.Intersect(m_chartArea);
			if (clipChartArea.Width > 0 && clipChartArea.Height > 0)
			{   
                Rectangle chartArea = m_chartArea;
                // A background with a border wider than 1 grows the filled rectangle by the border
                // minus one on each side. The frame is then drawn on that grown rectangle after
                // the content.
                if (!UIBrushBase.IsNull(m_chartAreaBackground))
                {
                    chartBorder = ChartBorder;
                    if (chartBorder > 1)
                        chartArea.Inflate(chartBorder - 1, chartBorder - 1);

                    m_chartAreaBackground.Fill(e, chartArea);
                }

                this.OnPaintChartArea(e, m_chartArea, rect);

				if(chartBorder > 0)
					m_chartAreaBackground.DrawFrame(e, chartArea);
			}
            else if (!UIBrushBase.IsNull(m_chartAreaBackground))
            {
                chartBorder = ChartBorder;
            }


            // Axes are painted only when the area is not empty, after the content so that their
            // lines sit on top of it.
            if (m_chartArea.Width > 0 && m_chartArea.Height > 0)
            {
                m_defaultAxisX.DrawHAxis(e, rect, m_chartArea);
                m_axisY.DrawVAxis(e, rect, m_chartArea);
                m_axisSecondaryY.DrawVAxis(e, rect, m_chartArea);
            }
            
			string title = Text;                 
			if(!String.IsNullOrEmpty(title))
			{
				// The title is aligned inside the padded chart area or the padded whole rect,
				// depending on TitleLocatedInsideChartArea.
				Rectangle textRect = m_titlePadding.ToRectangle(m_titleLocatedInsideChartArea ? m_chartArea : rect);
				GraphicsEx.DrawAlignedString(g, title, Font, ActualDrawObjects.ForeBrush, ActualDrawObjects.ShadowForeBrush, textRect, TextAlignment, DrawStringOptions.FormatNoWrap);
			}

			// draw legend
			if(m_legend != null && m_legend.Visible)
			{
				Point legendPosition;

				if(m_legend.Align == LegendAlign.OverTheChartArea)
				{
					legendPosition = m_legend.CalculatePosition(m_chartArea);
				}
				else
				{
					// A legend at the top, outside the area, starts below a title drawn at the top
					// outside the area. This is done by shrinking rect by the same amount
					// AddTitleOffset reserved.
					if(!m_titleLocatedInsideChartArea && !String.IsNullOrEmpty(title))
					{
						Renvaren.Drawing.Alignment alignment = TextAlignment;
						if(m_legend.VerticalAlignment == VAlignment.Top)
						{
							if((alignment == Renvaren.Drawing.Alignment.TopLeft || 
								alignment == Renvaren.Drawing.Alignment.TopCenter || 
								alignment == Renvaren.Drawing.Alignment.TopRight))
							{
								int offset = FontHeight + m_titlePadding.Vertical;
								rect.Y += offset;
								rect.Height -= offset;
							}
						}
					}
					legendPosition = m_legend.CalculatePosition(rect);
				}
				m_legend.DrawElement(e, legendPosition);
			}
			m_chartArea.Offset(-point.X, -point.Y);
		}
		#endregion

		/// <summary>
		/// Scaling is passed to every axis and the data table. The flag set here is
		/// NotifyParentInvalidation.
		/// </summary>
		protected override void ScaleElement(System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			base.ScaleElement(factor, specified);
			m_axisX.ScaleElement(factor, specified);
			m_axisY.ScaleElement(factor, specified);
			m_axisSecondaryY.ScaleElement(factor, specified);
			SetFlags(ElementInternalFlags.NotifyParentInvalidation, true);

			m_dataTable.ScaleElement(factor, specified);
		}

		#region virtual functions
		protected override void OnChartAreaBrushPropertyChanged(object sender, UIBrushEventArgs e)
		{
			if (e.Property == BrushProperty.BackStyle)
			{
				Invalidate();
			}
			base.OnChartAreaBrushPropertyChanged(sender, e);
		}

		/// <summary>
		/// Recomputes the horizontal offsets from both Y axes, the border and a side legend's width
		/// (no margin here). It returns true when they differ from the previous value, so callers
		/// can tell whether the layout changed.
		/// </summary>
		internal bool CalculateChartHPadding()
		{
			Offsets hOffset = m_hAxisOffset;
			m_hAxisOffset = m_axisY.Offsets;
			m_hAxisOffset.Add(m_axisSecondaryY.Offsets);
			m_hAxisOffset.SetMinimum(ChartBorder);

			if (m_legend != null && m_legend.Visible && m_legend.Align == LegendAlign.OutOfChartArea)
			{
				VAlignment vAlignment = m_legend.VerticalAlignment;
				if( vAlignment != VAlignment.Top && vAlignment != VAlignment.Bottom )
				{
					HAlignment hAlignment = m_legend.HorizontalAlignment;
					if(hAlignment == HAlignment.Left)
						m_hAxisOffset.Near += m_legend.Width;
					else if(hAlignment == HAlignment.Right)
						m_hAxisOffset.Farther += m_legend.Width;
				}
			}

			return hOffset != m_hAxisOffset;
		}

		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			base.OnFontChanged(fontOwner, font);
			m_axisX.OnFontChanged();
			m_axisY.OnFontChanged();
			m_axisSecondaryY.OnFontChanged();

			Invalidate();
		}
		#endregion

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);

			// A parent that is not a UIChartPanel sets m_chartPanel to null, which makes the chart
			// act standalone again.
			m_chartPanel = Parent as UIChartPanel;
		}

        /// <summary>
        /// Override point for custom axis types. Every axis this chart creates goes through here,
        /// both at construction and on each reset.
        /// </summary>
        protected virtual UIAxis OnCreateAxis(bool bArgumentAxis)
        {
            return new UIAxis(this, bArgumentAxis);
        }

        #region clone methods

		/// <summary>
		/// Collects legend entries in series order, only for primary and secondary data series that
		/// have ShowInLegend set. A series with empty legend text gets no entry of its own, but a
		/// TableSeries still adds its columns recursively by the same rules.
		/// </summary>
		void AddLegentItems(ref List<LegendItem> items, SeriesCollection series)
		{
			for(int i = 0, count = series.Count; i < count; ++i)
			{
				Series seriesItem = series[i];
				if(seriesItem.m_displayType == DisplayType.PrimaryData || seriesItem.m_displayType == DisplayType.SecondaryData)
				{
					if(seriesItem.ShowInLegend)
					{
						string legend = seriesItem.LegendText;
						if(!String.IsNullOrEmpty(legend))
							items.Add(new LegendItem(seriesItem, legend, seriesItem.Color));
						if(seriesItem is TableSeries)
						{
							AddLegentItems(ref items, ((TableSeries)seriesItem).Column);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns null rather than an empty list when there are no series or none produce an
		/// entry.
		/// </summary>
		public override List<LegendItem> GetLegentItems()
		{
			if(m_series != null && m_series.Count > 0)
			{
				List<LegendItem> items = new List<LegendItem>();

				AddLegentItems(ref items, this.Series);

				if(items.Count > 0)
					return items;
			}

			return null;
		}

		internal void SetVisibleArgumentRange(double minVisibleValue)
		{
			// Uses the same min-equals-max form as FirstVisibleValue. Setting the axis directly
			// here skips the change check in the VisibleArguments setter.
			m_axisX.VisibleRange = new ValueRange(minVisibleValue, minVisibleValue);
			if( m_chartPanel != null )
				m_chartPanel.Invalidate();
		}

		internal void SetVisibleArgumentRange( ValueRange range, bool validateMax )
		{
			m_axisX.VisibleRange = range;
			if( m_chartPanel != null )
				m_chartPanel.Invalidate();
		}
	#endregion
    }
}
