using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.ComponentModel;
using Renvaren.UIElements;
using System.Windows.Forms;
using System.Diagnostics;
using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Design;
using System.Xml.Serialization;
#if !CF2_0
using Renvaren.Drawing;
#endif

namespace Renvaren.UICharts
{
	/// <summary>
	/// Represents a scale along which a chart plots its data points.
	/// </summary>
	[FilterElement("Renvaren.UIElements.Design.FilterElement")]
	public class UIAxis: IDisposable
	{

		/// <summary>
		/// Default range max value.
		/// </summary>
		private int DefaultRangeMax = 20;
		/// <summary>
		/// Instantiates an instance of UIAxis class.
		/// </summary>
		/// <param name="chart">Chart owner of the axis.</param>
		/// <param name="bArgumentAxis">true if new instance define horizontal axis, otherwise false</param>
		public UIAxis(UIChart chart, bool bArgumentAxis)
		{
			m_chart = chart;

			this.m_grids = new Grids(this);
			this.m_labels = new AxisLabels(this);
			this.m_tickmarks = new Tickmarks(this);

			this.m_numericOptions = new NumericOptions();
			this.m_numericOptions.PropertyChanged += new ChartPropertyChangedHandler(OnChartPropertyChangedEvent);

			this.m_dateTimeOptions = new DateTimeOptions(this);

			this.m_visibleRange = this.m_totalRange;

			m_flags |= AxisInternalFlags.ZoomToFit;
			if(bArgumentAxis)
			{
				DefaultRangeMax = 20;
				m_pointSpacing = 15;
				m_overhangType = OverhangType.NoOverhang;
				m_rangeMode = RangeMode.AutoRange;

				m_flags |= AxisInternalFlags.IsArgumentAxis;
				m_flags |= AxisInternalFlags.IsHorizontal;
			}
			else
			{
				DefaultRangeMax = 100;
				m_overhangType = OverhangType.AlignedToGrid;
				m_rangeMode = RangeMode.AutoRangeWithOverhang;
			}
			m_totalRange = new ValueRange(0, DefaultRangeMax);

		}

		/// <summary>
		/// Destroys the instance and release all used resources. 
		/// </summary>
		public virtual void Dispose()
		{
			if (this.m_numericOptions != null)
			{
				m_numericOptions.PropertyChanged -= new ChartPropertyChangedHandler(OnChartPropertyChangedEvent);
			}

			if (m_linePen != null)
			{
				m_linePen.Dispose();
			}
			m_linePen = null;

			if (m_tickmarks != null)
			{
				m_tickmarks.Dispose();
			}
			m_tickmarks = null;

			if (m_labels != null)
			{
				m_labels.Dispose();
			}
			m_labels = null;

			if (m_grids != null)
			{
				m_grids.Dispose();
			}
			m_grids = null;

			if (m_levels != null)
			{
				m_levels.Dispose();
			}
			m_levels = null;

			if (m_strips != null)
			{
				m_strips.Dispose();
			}
			m_strips = null;

			if (m_scroller != null)
			{
				m_scroller.ScrollPositionChanged -= new UIScrollPositionChangedEventHandler(this.OnScrollPositionChanged);
				m_scroller.Dispose();
			}
			m_scroller = null;
		}

		internal UIChart m_chart;
		internal LevelCollection m_levels;
		internal StripCollection m_strips;
		internal Series m_series;

		internal AxisInternalFlags m_flags = AxisInternalFlags.ShowCrossValue;
		internal AxisDisplay m_displayType = AxisDisplay.OnNearSide;
		private AxisDisplay m_actualDisplayType;
		private int m_axisSize = -1;
		private string m_title = "";
		private StringAlignment m_titleAlignment = StringAlignment.Center;

		private DateTimeOptions m_dateTimeOptions;
		private NumericOptions m_numericOptions;
		private Tickmarks m_tickmarks;
		private AxisLabels m_labels;
		private Grids m_grids;

		double m_zoomStep = 0.1;
		double m_zoomFactor = -1;
		private int m_padding;
		private Font m_titleFont = null;
		private int m_titleSpacing;
		private int m_titleFontHeight;
		private UIChartScrollBar m_scroller;
		private int m_scrollerSize;

		/// <summary>
		/// totalRange of argument or value values on axis.
		/// </summary>
		protected ValueRange m_totalRange;
		/// <summary>
		/// Visible range of argument or value values on axis.
		/// </summary>
		protected ValueRange m_visibleRange;
		private RangeMode m_rangeMode = RangeMode.AutoRangeWithOverhang;
		private double m_autoRangeOverhang = 5;
		private OverhangType m_overhangType = OverhangType.AlignedToGrid;

		double m_gridSpacing = 0;
		/// <summary>
		/// Calculated grid spacing.
		/// </summary>
		internal double m_actualGridSpacing;
		private double m_gridPointSpacing;
		internal int m_pointSpacing = 1;
		private int m_maxPointSpacing = 30;
		internal Size m_size = Size.Empty;

		internal int m_crossMousePosition = -1;

		internal int m_chartPixelSize = -1;

		internal int m_gridWidth;
		internal int m_axisPosition;
		internal int m_axisPosition0;
		private Font m_labelFont;
		private GridHelper[] m_gridHelper = new GridHelper[0];
		private short m_bValidateDate = -1;

		static uint[] m_dateTimeUnits = new uint[]{900, // 15 min
															3600, // 1 hour
															14400, // 4 hours
															21600, // 6 hours
															86400, // 1 day
															604800, // 1 week
															2628000, // 1 month
															7889400, // 1 quarter
															31557600}; // 1 year

		static int[] m_dateTimeMinors = new int[]{60, 240, 3600, 3600, 21600, 86400, 604800, 2628000, 2628000};

		
		/// <summary>
		/// Gets or sets axis title.
		/// </summary>
		[DefaultValue("")]
		public string Title
		{
			get { return m_title; }
			set
			{
				if(m_title != value)
				{
					m_title = value;
					OnPropertyChanged(PropertyChangedFlags.SizeChange, "Title");
				}
			}
		}

		private bool ShouldSerializeTitle()
		{
			return !string.IsNullOrEmpty(m_title);
		}

		/// <summary>
		/// Gets or sets axis title alignment. Default is StringAlignment.Center.
		/// </summary> 
		[DefaultValue(StringAlignment.Center)]
		public StringAlignment TitleAlignment
		{
			get { return m_titleAlignment; }
			set
			{
				if (m_titleAlignment != value)
				{
					m_titleAlignment = value;
					OnPropertyChanged(PropertyChangedFlags.SizeChange, "TitleAlignment");
				}
			}
		}

		/// <summary>
		/// Gets or sets space between labels and title.
		/// </summary>
		[DefaultValue(0)]
		public int TitleSpacing
		{
			get { return m_titleSpacing; }
			set
			{
				if(m_titleSpacing != value)
				{
					m_titleSpacing = value;
					OnPropertyChanged(PropertyChangedFlags.SizeChange, "TitleSpacing");
				}
			}
		}

		/// <summary>
		/// Gets or sets axis title font.
		/// </summary>
		[XmlIgnore]
		public Font TitleFont
		{
			get { 
				if(m_titleFont != null)
					return m_titleFont;
				Font font = m_labels.Font;
				if(font == null && m_chart != null)
					return m_chart.Font;
				return font;
			}
			set
			{
				if (!UIControl.EqualFonts(m_titleFont, value))
				{
					m_titleFont = value;
					m_titleFontHeight = 0;
					OnPropertyChanged(PropertyChangedFlags.SizeChange, "TitleFont");
				}
			}
		}

		int TitleFontHeight
		{
			get
			{
				if (m_titleFontHeight == 0)
				{
					if (m_titleFont == null)
					{
						m_titleFontHeight = m_labels.FontHeight;
					}
					else
					{
						using (UIGraphics graph = m_chart.CreateGraphicsEx())
                        {
							m_titleFontHeight = (int)(graph.Graphics.MeasureString("Qq", m_titleFont).Height + 0.99);
						}
					}
				}
				return m_titleFontHeight;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the Font property has been modified.
		/// </summary>
		/// <returns>true if the TitleFont property has been modified; otherwise, false.</returns>
		protected internal virtual bool ShouldSerializeTitleFont()
		{
			return m_titleFont != null;
		}

		/// <summary>
		/// Reset to default title font.
		/// </summary>
		public virtual void ResetTitleFont()
		{
			TitleFont = null;
		}

		internal void OnFontChanged()
		{
			m_labels.m_fontHeight = m_titleFontHeight = 0;
			OnPropertyChanged(PropertyChangedFlags.SizeChange, "Font");
		}

		/// <summary>
		/// Gets Series for this axis.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Series Series
		{
			get { return m_series; }
		}

		/// <summary>
		/// Gets or sets axis color.
		/// </summary>
		public Color Color {
			get { return m_linePen.Color; }
			set
			{
				if (m_linePen.Color != value)
				{
					m_linePen.Color = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "Color");
				}
			}
		}

		/// <summary>
		/// Gets or sets axis thickness.
		/// </summary>
		public float Thickness {
			get { return m_linePen.Width; }
			set
			{
				if (m_linePen.Width != value)
				{
					float oldValue = m_linePen.Width;
					m_linePen.Width = value;
					OnPropertyChanged((oldValue != m_linePen.Width) ? 
						(PropertyChangedFlags.ViewChange | PropertyChangedFlags.MarksChange) : PropertyChangedFlags.ViewChange, "Thickness");
				}
			}
		}

		internal Pen m_linePen = new Pen(Color.DarkGray);


		/// <summary>
		/// Gets the date time options for the DateTime axis.
		/// </summary>
		public DateTimeOptions DateTimeOptions
		{
			get { return m_dateTimeOptions; }
		}

		/// <summary>
		/// Gets the numeric options for the axis.
		/// </summary>
		public NumericOptions NumericOptions
		{
			get { return m_numericOptions; }
		}

		/// <summary>
		/// Gets a value indicating that an axis is visible. If the IsVisible property is true, then axis is visible otherwise axis isinvisible.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsVisible
		{
			get { return m_displayType != AxisDisplay.Hidden; }
		}

		/// <summary>
		/// Gets or sets the display position of an axis.
		/// </summary>
		[DefaultValue(AxisDisplay.OnNearSide)]
		public AxisDisplay DisplayType
		{
			get { return m_displayType; }
			set 
			{ 
				if(m_displayType != value)
				{
					m_displayType = value;
					OnPropertyChanged(PropertyChangedFlags.SizeChange, "DisplayType");
				}
			}
		}

		/// <summary>
		/// Gets or sets axis size in pixels.
		/// </summary>
		[DefaultValue(-1)]
		public int AxisSize
		{
			get { return m_axisSize; }
			set
			{
				if (m_axisSize != value)
				{
					m_axisSize = value;
					OnPropertyChanged(PropertyChangedFlags.SizeChange, "AxisSize");
				}
			}
		}

		/// <summary>
		/// Gets or sets at far side from chart. May be negative.
		/// </summary>
		[DefaultValue(0)]
		public int Padding 
		{
			get { return m_padding; }
			set
			{
				if(m_padding != value)
				{
					m_padding = value;
					OnPropertyChanged(PropertyChangedFlags.SizeChange, "Padding");
				}
			}
		}

		/// <summary>
		/// Gets a value indicating that axis is horizontal or vertical.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected bool IsHorizontal
		{
			get { return (m_flags & AxisInternalFlags.IsHorizontal) != 0; }
		}

		/// <summary>
		/// Gets a value indicating that axis is argument axis.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsArgumentAxis
		{
			get { return (m_flags & AxisInternalFlags.IsArgumentAxis) == AxisInternalFlags.IsArgumentAxis; }
		}

		/// <summary>
		/// Smallest diference between two successive grid marks. In argument axis is in seconds for DateTime
		/// or days for numeric axis.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double MeasurementUnit	// argument measurement unit
		{
			get 
			{
				if(m_measurementUnit <= 0)
					m_measurementUnit = CalculateMeasurementUnit();			
				return m_measurementUnit;
			}
		}

		internal double m_measurementUnit;


		/// <summary>
		/// Gets horizontal scroll bar for bottom axis, or vertical scroll bar for near axis.
		/// If ScrollBar is not created when this property is called then will be created and shown.
		/// </summary>
		[FilterElement("Renvaren.UIElements.Design.FilterUIChartScrollBar")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIChartScrollBar Scroller
		{
			get 
			{
				if (m_scroller== null)
				{
					m_scroller = OnCreateScroller();
					m_scroller.ScrollPositionChanged += new UIScrollPositionChangedEventHandler(this.OnScrollPositionChanged);
					m_scroller.RegisterAsTemplate(m_chart);
				}
				return m_scroller;
			}
		}
		/// <summary>
		/// Return true when both the calculated scrollbar size is bigger than zero (if the axis is visible) and its scrollbar visible property is true 
		/// (the scrollbar judges its visibility based on whether it was instantiated at first). 
		/// 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ScrollerIsVisible
		{
			get
			{
				return (this.m_scroller != null && this.m_scrollerSize > 0 &&  this.m_scroller.Visible);
			}
		}

		/// <summary>
		/// Gets the total range in pixels, based on total range, zoom factor and point spacing.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int RangeInPixels
		{
			get 
			{ 
				double mu = MeasurementUnit;
				return (int)((0.5 + m_totalRange.Range / mu) * (m_zoomFactor * m_pointSpacing));
			}
		}

		/// <summary>
		/// Gets total number of points independently of zooming factor.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int RangeInPoints
		{
			get { 
				double mu = MeasurementUnit;
				return (int)(0.5 + m_totalRange.Range / mu);
			}
		}
		/// <summary>
		/// Gets or sets index of first visible point.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ScrollPosition
		{
			get { return (int)(m_scrollPos / (m_zoomFactor * m_pointSpacing)); }
			set 
			{
				if (value < 0)
					value = 0;
				if (ScrollPosition != value)
				{
					double pointSize = ActualPointSpacing / m_measurementUnit;
					m_scrollPos = (int)(value * (m_zoomFactor * m_pointSpacing));
					m_visibleRange.m_min = m_visibleRange.m_max = m_scrollPos / pointSize + m_totalRange.m_min;
					InvalidateChart();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether mouse scrolling is enabled. If enabled, then
		/// axis can be scrolled from current minimum to maximum. Default is true.
		/// </summary>
		[DefaultValue(true)]
		public bool EnableScrolling
		{
			get { return (m_flags & AxisInternalFlags.EnableScrolling) == AxisInternalFlags.EnableScrolling; }
			set
			{
				if (SetFlag(AxisInternalFlags.EnableScrolling, value))
				{
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "EnableScrolling");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether zooming is enabled. If enabled, then zooming factor could
		/// be changed. Default is true.
		/// </summary>
		[DefaultValue(true)]
		public bool EnableZooming
		{
			get { return (m_flags & AxisInternalFlags.EnableZooming) == AxisInternalFlags.EnableZooming; }
			set
			{
				if (SetFlag(AxisInternalFlags.EnableZooming, value))
				{
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "EnableZooming");
				}
			}
		}

		/// <summary>
		/// Gets an actual zooming factor for axis.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double ActualZoom
		{
			get { return GetActualZoom(this.m_totalRange.Range); }
		}

		/// <summary>
		/// Gets or sets zoom factor for primary axes. Default is 1. 
		/// </summary>
		[DefaultValue(1)]
		public double ZoomFactor
		{
			get { return m_zoomFactor; }
			set
			{
				if (value < 0)
				{
					if (!ZoomToFit)
					{
						m_flags |= AxisInternalFlags.ZoomToFit;
						SetZoom(-1);
					}
            
				}
				else if (value != m_zoomFactor || ZoomToFit)
				{
					m_flags &= ~AxisInternalFlags.ZoomToFit;
					SetZoom(value);
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether the ZoomFactor property has been modified.
		/// </summary>
		/// <returns>true if the ZoomFactor property has been modified; otherwise, false.</returns>
		protected internal virtual bool ShouldSerializeZoomFactor()
		{
			return this.m_zoomFactor != 1 && (m_flags & AxisInternalFlags.ZoomToFit) == 0;
		}

		/// <summary>
		/// Gets or sets standard value for zooming in or zooming out. 
		/// For example 0.1 is plus/minus 10 percent. Also depend on argument values.
		/// Default is 0.1.
		/// </summary>
		[DefaultValue(0.1)]
		public double ZoomStep
		{
			get { return m_zoomStep; }
			set 
			{ 
				if(m_zoomStep != value)
				{
					m_zoomStep = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "ZoomStep");
				}
			}
		}

		/// <summary>
		/// Zooming on chart - zooming in, minus the point size.
		/// </summary>
		public void ZoomIn()
		{
			double z = m_zoomFactor * (1 + m_zoomStep);
			int n = (int)(z * m_pointSpacing + 0.5);
			if(n > 1)
			{
				z = n / (double)m_pointSpacing;
				if(m_zoomFactor == z)
				{
					z = (++n) / (double)m_pointSpacing;
				}
			}
			m_flags &= ~AxisInternalFlags.ZoomToFit;
			SetZoom(z);
		}

		/// <summary>
		/// Zooming on chart - zooming out, add the point size.
		/// </summary>
		public void ZoomOut()
		{
			double z = m_zoomFactor * (1 - m_zoomStep);
			int n = (int)(z * m_pointSpacing + 0.5);
			if(n > 1)
			{
				z = n / (double)m_pointSpacing;
				if(m_zoomFactor == z)
				{
					z = (--n) / (double)m_pointSpacing;
				}
			}
			m_flags &= ~AxisInternalFlags.ZoomToFit;
			SetZoom(z);
		}

		/// <summary>
		/// Gets or sets a value indicating whether is axis zooming fit inside.
		/// </summary>
		public bool ZoomToFit
		{
			get { return (m_flags & AxisInternalFlags.ZoomToFit) == AxisInternalFlags.ZoomToFit; }
			set
			{
				if (this.SetFlag(AxisInternalFlags.ZoomToFit, value))
				{
					if (value)
					{
						SetZoom(-1);
					}
					else
					{
						SetZoom(1);
					}
				}
			}
		}

		private bool ShouldSerializeZoomToFit()
		{
			return !ZoomToFit;
		}

		/// <summary>
		/// Gets axis labels.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AxisLabels Labels
		{
			get { return m_labels; }
		}

		/// <summary>
		/// Restores the axis labels to their default values.
		/// </summary>
		public void ResetLabels()
		{
			m_labels.Dispose();
			m_labels = new AxisLabels(this);
			m_chart.Invalidate();
		}

		/// <summary>
		/// Gets axis tickmarks.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Tickmarks Tickmarks
		{
			get { return m_tickmarks; }
		}

		/// <summary>
		/// Restores the axis tickmarks to their default values.
		/// </summary>
		public void ResetTickmarks()
		{
			m_tickmarks.Dispose();
			m_tickmarks = new Tickmarks(this);
			m_chart.Invalidate();
		}

		/// <summary>
		/// Gets axis grids.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Grids Grids
		{
			get { return m_grids; }
		}

		/// <summary>
		/// Restores the axis grids to their default values.
		/// </summary>
		public void ResetGrids()
		{
			m_grids.Dispose();
			m_grids = new Grids(this);
			m_chart.Invalidate();
		}

		/// <summary>
		/// Gets levels collection - after each level could be a strip or a line.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LevelCollection Levels
		{
			get
			{
				if (m_levels == null)
				{
					m_levels = new LevelCollection(this);
				}
				return m_levels;
			}
		}

		/// <summary>
		/// Restores the axis levels to their default values.
		/// </summary>
		public void ResetLevels()
		{
			if (m_levels != null)
			{
				m_levels.Dispose();
				m_levels = null;
				m_chart.Invalidate();
			}
		}
		
		/// <summary>
		/// Gets strips collection. Each strip is colored area over argument axis.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public StripCollection Strips
		{
			get
			{
				if (m_strips == null)
				{
					m_strips = new StripCollection(this);
				}
				return m_strips;
			}
		}


		/// <summary>
		/// Restores the axis strips to their default values.
		/// </summary>
		public void ResetStrips()
		{
			if (m_strips != null)
			{
				m_strips.Dispose();
				m_strips = null;
				m_chart.Invalidate();
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether to show cross mouse value on this axis.
		/// </summary>
		public bool ShowCrossValue
		{
			get { return (m_flags & AxisInternalFlags.ShowCrossValue) == AxisInternalFlags.ShowCrossValue; }
			set
			{
				if(SetFlag(AxisInternalFlags.ShowCrossValue, value))
				{
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "ShowCrossValue");
				}
			}
		}

		/// <summary>
		/// Gets or sets axis range mode.
		/// </summary>
		[DefaultValue(RangeMode.AutoRangeWithOverhang)]
		public RangeMode RangeMode
		{
			get { return m_rangeMode; }
			set
			{
				if (m_rangeMode != value)
				{
					m_rangeMode = value;
					ResetActualFormat();
					OnPropertyChanged(PropertyChangedFlags.ScaleTypeChange, "AutoRangeMode");
				}
			}
		}

		private bool ShouldSerializeRangeMode()
		{
			if (IsArgumentAxis)
			{
				return m_rangeMode != RangeMode.AutoRange;
			}
			return m_rangeMode != RangeMode.AutoRangeWithOverhang;
		}

		/// <summary>
		/// Gets or sets axis range on scale. If range mode is AutoRange modified range is
		/// overridden.
		/// </summary>
		public ValueRange TotalRange
		{
			get { return m_totalRange; }
			set
			{
				if (value.Range > 0)
				{
					m_rangeMode = RangeMode.FixedRange;
				}
				else if (value.Range < 0)
				{
					value.m_max = value.m_min;
				}
				this.SetTotalRange(value);
			}
		}

		internal void SetTotalRange(ValueRange range)
		{
			if(range.Range > 0)
			{
				this.ValidateTotalRange(ref range);

				if (m_totalRange != range)
				{
					this.ResetActualFormat();
					this.m_totalRange = range;

					if(m_visibleRange.m_min < m_totalRange.m_min || m_visibleRange.m_min > m_totalRange.m_max)
					{
						m_visibleRange.m_min = m_totalRange.m_min;
					}
					m_visibleRange.m_max = m_visibleRange.m_min;

					this.OnTotalRangeChanged(m_totalRange);
					InvalidateChart();
				}
			}
		}

		private bool ShouldSerializeTotalRange()
		{
			if(m_rangeMode != RangeMode.FixedRange)
				return false;
			return m_totalRange.m_min != 0 || m_totalRange.m_max != DefaultRangeMax;
		}

		/// <summary>
		/// Gets or sets argument number to add to argument minimum and maximum.
		/// Used when range mode is set to AutoRangeWithOverhang.
		/// </summary>
		[DefaultValue(5)]
		public double AutoRangeOverhang
		{
			get { return m_autoRangeOverhang; }
			set 
			{ 
				if(m_autoRangeOverhang != value)
				{
					m_autoRangeOverhang = value;
					if (m_rangeMode == RangeMode.AutoRangeWithOverhang || m_rangeMode == RangeMode.AutoRangeWithZeroAndOverhang)
					{
						OnPropertyChanged(PropertyChangedFlags.ScaleTypeChange, "AutoRangeOverhang");
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets argument auto range overhang unit.
		/// </summary>
		public OverhangType OverhangType
		{
			get { return m_overhangType; }
			set
			{
				if (m_overhangType != value)
				{
					m_overhangType = value;
					if (m_rangeMode == RangeMode.AutoRangeWithOverhang || m_rangeMode == RangeMode.AutoRangeWithZeroAndOverhang)
					{
						OnPropertyChanged(PropertyChangedFlags.ScaleTypeChange, "OverhangType");
					}
				}
			}
		}

		private bool ShouldSerializeOverhangType()
		{
			if (IsArgumentAxis)
			{
				return m_overhangType != OverhangType.NoOverhang;
			}
			return m_overhangType != OverhangType.AlignedToGrid;
		}

		/// <summary>
		/// Gets or sets distance between two displayed grid marks. Default value is 0 for calculated
		/// automatic grid spacing. If auto scaling on numeric axis major and minor tickmarks are not set,
		/// then calculated value is in range from 1E-5 to 1E+8. Could be also aligned to date values.
		/// </summary>
		[DefaultValue(0)]
		public double GridSpacing
		{
			get { return m_gridSpacing; }
			set 
			{ 
				if(m_gridSpacing != value)
				{
					m_gridSpacing = value;
					m_numericOptions.m_gridPrecision = m_numericOptions.GetDecimalPlaces(value);
					OnPropertyChanged(PropertyChangedFlags.GridSpaceChange, "GridSpacing");
				}
			}
		}

		/// <summary>
		/// Gets or sets distance in pixels between two points without zooming. Default value for numeric axis is 1.
		/// If argument axis is string then default is UIChart.ArgumentSpacing.
		/// </summary>
		[DefaultValue(1)]
		public int PointSpacing
		{
			get {	return m_pointSpacing; }
			set 
			{ 
				if(value <= 0)
				{
					Debug.Assert(false);
					value = 1;
				}
				if(value > m_maxPointSpacing)
				{
					Debug.Assert(false);
					value = m_maxPointSpacing;
				}
				if(m_pointSpacing != value)
				{
					m_pointSpacing = value;
					m_actualGridSpacing = 0;
					OnPropertyChanged(PropertyChangedFlags.ScaleChange, "PointSpacing");
				}
			}
		}

		private bool ShouldSerializePointSpacing()
		{
			if(IsArgumentAxis)
			{
				return m_pointSpacing != Constants.DPIScaleX(15);
			}
			return m_pointSpacing != 1;
		}

		/// <summary>
		/// Gets or sets maximum distance between two points without zooming.
		/// </summary>
		[DefaultValue(30)]
		public int MaxPointSpacing
		{
			get {	return m_maxPointSpacing; }
			set 
			{ 
				if(m_maxPointSpacing != value)
				{
					Debug.Assert(value >= 0);
					m_maxPointSpacing = value;

					if(m_pointSpacing > m_maxPointSpacing)
						m_pointSpacing = m_maxPointSpacing;

					m_actualGridSpacing = 0;
					OnPropertyChanged(PropertyChangedFlags.ScaleChange, "MaxPointSpacing");
					this.InvalidateChart();
				}
			}
		}
		
		internal double CalculateVisiblePoints
		{
			get
			{
				return m_chartPixelSize / this.ActualPointSpacing;
			}
		}

		ValueRange CalculateVisibleRange(double minValue)
		{
			if ((m_flags & AxisInternalFlags.ZoomToFit) != 0 || m_zoomFactor <= 0)
			{
				return m_totalRange;
			}

			ValueRange newRange = new ValueRange(minValue, minValue + (uint)(CalculateVisiblePoints + 0.99) * this.MeasurementUnit);

			if (newRange.m_max > m_totalRange.m_max)
			{
				double newRng = newRange.Range;
				newRange.m_max = m_totalRange.m_max;
				newRange.m_min = newRange.m_max - newRng;
			}
			newRange.Validate(m_totalRange, m_measurementUnit);

			return newRange;
		}

		internal int m_scrollPos;
		internal double m_firstGrid;
		internal double m_gridStep;
		internal int m_firstGridIdx;

		/// <summary>
		/// Gets or sets minimal visible argument value.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double FirstVisibleValue
		{
			get { return m_visibleRange.m_min; }
			set
			{
				if(value < m_totalRange.m_min)
				{
					value = m_totalRange.m_min;
				}
				else
				{
					double maxValue = m_totalRange.m_max - (uint)CalculateVisiblePoints * MeasurementUnit;
					if (value > maxValue)
					{
						value = maxValue;
					}
					else
					{
						value = m_totalRange.Validate(value, m_measurementUnit);
					}
				}

				if(m_visibleRange.m_min != value)
				{
					m_chart.SetVisibleArgumentRange(value);
				}
			}
		}

		/// <summary>
		/// Gets actual visible range in points.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ActualRangeInPoints
		{
			get
			{
				double mu = MeasurementUnit;
				return (int)(0.5 + m_visibleRange.Range / mu);
			}
		}

		/// <summary>
		/// Gets actual grid spacing. This is either grid or tickmark spacing,
		/// depend on settings.
		/// </summary>
		protected internal double ActualGridSpacing
		{
			get { return m_actualGridSpacing; }
		}
		/// <summary>
		/// Calculates number of points by value.
		/// </summary>
		/// <param name="value">Value to be calculated to points.</param>
		/// <returns>Number of points.</returns>
		public int ValueToPoints(double value)
		{
			double mu = MeasurementUnit;
			return (int)(0.5 + (value - m_totalRange.m_min)/mu);
		}
		/// <summary>
		/// Calculates value by number of points.
		/// </summary>
		/// <param name="points">Number of points to be calculated to value.</param>
		/// <returns>Argument value.</returns>
		public double PointsToValue(int points)
		{
			double mu = MeasurementUnit;
			return m_totalRange.m_min + mu * points;
		}

		/// <summary>
		/// Occurs each time a when axis scale is changed.
		/// </summary>
		public event EventHandler ZoomChanged;

		private void OnZoomChanged()
		{
			if (ZoomChanged != null)
			{
				ZoomChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event ChartPropertyChangedHandler PropertyChanged;

		void OnChartPropertyChangedEvent(object sender, ChartPropertyChangedEventArgs e)
		{
			OnPropertyChanged(e.Flags, e.PropertyName);
		}

		/// <summary>
		/// Called when a property value has been changed.
		/// </summary>
		/// <param name="changeType">Change type flags of changed property.</param>
		/// <param name="propertyName">Name of changed property.</param>
		protected internal virtual void OnPropertyChanged(PropertyChangedFlags changeType, string propertyName)
		{
			if (m_chart == null || (m_chart.m_control == null && m_chart.m_parent == null))
				return;

			if (this.PropertyChanged != null) this.PropertyChanged(this, new ChartPropertyChangedEventArgs(changeType, propertyName));

			if ((changeType & PropertyChangedFlags.MeasurementUnitChange) == PropertyChangedFlags.MeasurementUnitChange)
			{
				ResetActualFormat();
				m_measurementUnit = m_actualGridSpacing = 0;
				if (IsArgumentAxis && m_series is FinancialSeries)
				{
					FinancialSeries financialSeries = m_series as FinancialSeries;
					this.DateTimeOptions.AutoUnitMode = false;
					this.DateTimeOptions.MeasurementUnit = (DateTimeMeasurementUnit)((int)financialSeries.TimeFrame * 60);
				}
			}
			else if ( (changeType & PropertyChangedFlags.GridSpaceChange) == PropertyChangedFlags.GridSpaceChange
				|| (changeType & PropertyChangedFlags.ScaleChange) == PropertyChangedFlags.ScaleChange)
			{
				ResetActualFormat();
				m_actualGridSpacing = 0;
				changeType |= PropertyChangedFlags.ViewChange;
			}

			if (((changeType & PropertyChangedFlags.ScaleTypeChange) == PropertyChangedFlags.ScaleTypeChange)
				&& IsArgumentAxis && m_rangeMode != RangeMode.FixedRange && m_series != null && m_series.Count > 0)
            {
				SetTotalRange(m_series.TotalRange);
			}

			if (m_chart != null && !m_chart.IsLayoutSuspended)
			{
                if ((changeType & PropertyChangedFlags.SizeChange) == PropertyChangedFlags.SizeChange)
                {
                    RearrangeChart();
                }
                else if ((changeType & PropertyChangedFlags.LayoutChange) == PropertyChangedFlags.LayoutChange)
                {
                    m_chart.UpdateLayout();
                }
				else if ((changeType & PropertyChangedFlags.ViewChange) == PropertyChangedFlags.ViewChange)
				{
                    m_chart.Invalidate();
                }
			}
		}

		private void ResetActualFormat()
		{
			m_labelFormat = null;
		}

		private void InvalidateChart()
		{
			if (m_chart == null)
				return;
			if (IsArgumentAxis && m_chart.ChartPanel != null)
			{
				m_chart.ChartPanel.Invalidate();
			}
			else
			{
				m_chart.Invalidate();
			}
		}

		/// <summary>
		/// Called each time when total range is changed.
		/// </summary>
		/// <param name="newDataRange">Total range</param>
		protected virtual void OnTotalRangeChanged(ValueRange newDataRange)
		{
		}

		void RearrangeChart()
		{
			if (m_chart.ChartPanel != null)
				m_chart.ChartPanel.RearrangeCharts();
			else
				m_chart.Invalidate();
		}

		private void ValidateTotalRange(ref ValueRange totalRange)
		{
			if (m_rangeMode == RangeMode.FixedRange)
			{
				ResetActualFormat();
				m_measurementUnit = m_actualGridSpacing = 0;
				return;
			}

			bool maxZero = false;
			bool minZero = false;

			if (m_rangeMode == RangeMode.AutoRangeWithZeroAndOverhang)
			{
				if (totalRange.m_min >= 0)
				{
					minZero = true;
					totalRange.m_min = 0;
				}

				if (totalRange.m_max <= 0)
				{
					maxZero = true;
					totalRange.m_max = 0;
				}
			}

			CalculateMeasurementUnit(totalRange.Range);

			if (m_rangeMode == RangeMode.AutoRangeWithOverhang || m_rangeMode == RangeMode.AutoRangeWithZeroAndOverhang)
			{
				if (m_overhangType == OverhangType.AlignedToGrid)
				{
					double oldGridSpacing = m_actualGridSpacing;
					m_actualGridSpacing = CalculateActualGridSpacing(totalRange.Range);

					if (oldGridSpacing == 0 || oldGridSpacing != m_actualGridSpacing)
					{
						ResetActualFormat();
					}
					if (m_actualGridSpacing > 0)
					{
						long n;
						double newVal;

						if (!minZero)
						{
							n = (long)(totalRange.m_min / m_actualGridSpacing);
							if ((newVal = n * m_actualGridSpacing) > totalRange.m_min)
							{
								totalRange.m_min = newVal - m_actualGridSpacing;
							}
							else
							{
								totalRange.m_min = newVal;
							}
						}
						if (!maxZero)
						{
							n = (long)(totalRange.m_max / m_actualGridSpacing);
							if ((newVal = n * m_actualGridSpacing) < totalRange.m_max)
							{
								totalRange.m_max = newVal + m_actualGridSpacing;
							}
							else
							{
								totalRange.m_max = newVal;
							}
						}
					}

				}
				else if (m_overhangType != OverhangType.NoOverhang && m_autoRangeOverhang > 0)
				{
					double ovh;
					if (m_overhangType == OverhangType.PercentageOfRange)
					{
						ovh = totalRange.Range * ((double)m_autoRangeOverhang / 100);
					}
					else
					{
						ovh = m_autoRangeOverhang * m_measurementUnit;
					}

					if (!minZero)
					{
						if (totalRange.m_min < 0)
						{
							totalRange.m_min = totalRange.m_min - ovh;
						}
						else if (totalRange.m_min > 0)
						{
							totalRange.m_min = totalRange.m_min - ovh;
							if (totalRange.m_min < 0 || totalRange.m_min < totalRange.Range / 10)
							{
								totalRange.m_min = 0;
							}
						}
					}

					if (!maxZero)
					{
						if (totalRange.m_max > 0)
						{
							totalRange.m_max = totalRange.m_max + ovh;
						}
						else if (totalRange.m_max < 0)
						{
							totalRange.m_max = totalRange.m_max + ovh;
							if (totalRange.m_max > 0 || Math.Abs(totalRange.m_max) < Math.Abs(totalRange.Range / 10))
							{
								totalRange.m_max = 0;
							}
						}
					}
				}
			}

			if (this.ScaleType == ScaleType.DateTime)
			{
				if (m_measurementUnit >= 31557600.0) // 1 year
				{
					totalRange.m_min = Helper.AlignByYears(totalRange.m_min);
					totalRange.m_max = Helper.AlignByYears(totalRange.m_max);
				}
				else if (m_measurementUnit >= 2628000.0) // 1 month
				{
					totalRange.m_min = Helper.AlignByMonths(totalRange.m_min);
					totalRange.m_max = Helper.AlignByMonths(totalRange.m_max);
				}
				else if (m_measurementUnit >= 604800.0) // 1 week
				{
					totalRange.m_min = Helper.AlignByWeeks((DayOfWeek)m_dateTimeOptions.StartWeekDay, totalRange.m_min);
					totalRange.m_max = Helper.AlignByWeeks((DayOfWeek)m_dateTimeOptions.StartWeekDay, totalRange.m_max);
				}
			}
		}

		#region Scroller

		/// <summary>
		/// Called when the scroller scroll bar is created.
		/// </summary>
		/// <returns>The scroller scroll bar.</returns>
		protected virtual UIChartScrollBar OnCreateScroller()
		{
			return new UIChartScrollBar(this);
		}

		void OnScrollPositionChanged(object sender, UIScrollPositionChangedEvent e)
		{
			this.ScrollPosition = e.CurrentPosition;
		}

		/// <summary>
		/// Occurs when the axis visible range changes.
		/// </summary>
		/// <param name="range">Visible axis range.</param>
		protected virtual void OnVisibleRangeChanged(ValueRange range)
		{
			if (m_visibleRange.m_min < m_visibleRange.m_max)
			{
				m_flags &= ~AxisInternalFlags.ZoomToFit;
			}
			m_chart.Invalidate();
		}
		#endregion

		internal bool SetFlag(AxisInternalFlags flag, bool bSet)
		{
			if (bSet)
			{
				if ((m_flags & flag) == flag)
				{
					return false;
				}
				m_flags |= flag;
			}
			else
			{
				if ((m_flags & flag) == 0)
				{
					return false;
				}
				m_flags &= ~flag;
			}
			return true;
		}

		double GetActualZoom(double totalRange)
		{
			double zoom;
			int ps;

			if ((m_flags & AxisInternalFlags.ZoomToFit) != 0 || m_zoomFactor <= 0)
			{
				int size = m_chartPixelSize;

				if (m_chartPixelSize < 0)
				{
					if (!IsArgumentAxis)
					{
						Rectangle rect = m_chart.ChartArea;
						size = rect.Height;
					}
					else
					{
						size = m_chart.ChartArea.Width;
					}
					if (size <= 0)
					{
						return 1;
					}
				}

				double mu = this.MeasurementUnit;
				ulong n = (ulong)(totalRange / mu);
				if (((double)mu * n + mu / 2) < (double)totalRange || n == 0)
				{
					n++;
				}

				zoom = (double)size / (double)n;

				zoom /= m_pointSpacing; //zoom is calculated without pointspacing
				ps = (int)(zoom * m_pointSpacing);
			}
			else
			{
				zoom = m_zoomFactor;
				ps = (int)(zoom * m_pointSpacing);
				if (ps > 1)
				{
					zoom = ps / (double)m_pointSpacing;
					ps = (int)(zoom * m_pointSpacing);
				}
			}
			if(m_maxPointSpacing > 0 && ps > this.m_maxPointSpacing)
			{
				return this.m_maxPointSpacing / (double)m_pointSpacing; 
			}
			return zoom;
		}

		private bool CalculateScale(double minVisibleValue)
		{
			if (m_chartPixelSize > 0)
			{
				if ((m_flags & AxisInternalFlags.ZoomToFit) != 0 || m_zoomFactor <= 0)
				{
					m_zoomFactor = GetActualZoom(m_totalRange.Range);
					 minVisibleValue = m_visibleRange.m_min = m_visibleRange.m_max = m_totalRange.m_min;
					 this.Set(minVisibleValue);
					 if(m_gridPointSpacing != this.ActualPointSpacing)
					 {
						m_actualGridSpacing = 0;
					 }
                     return true;
				}
				else
				{
					m_zoomFactor = GetActualZoom(m_totalRange.Range);
					this.Set(minVisibleValue);
					if (m_gridPointSpacing != this.ActualPointSpacing)
					{
						m_actualGridSpacing = 0;
					}
				}
			}
            return false;
		}

		internal void SetZoom(double zoomFactor)
		{
			m_zoomFactor = zoomFactor;

			if (m_chartPixelSize > 0)
			{
				ValueRange range;

				// if ZoomFactor isn't getting bigger, minValue is increased and we want it to stay at the same place
				double minVisibleValue = m_visibleRange.m_min;

				if (!CalculateScale(minVisibleValue))
				{
					range = CalculateVisibleRange(minVisibleValue);
				}
				else
				{
					range = m_totalRange;
					 minVisibleValue = m_visibleRange.m_min = m_visibleRange.m_max = range.m_min; 
				}

				if (m_visibleRange != range)
				{
					range.m_max = range.m_min;
					if (!IsArgumentAxis)
					{
						m_visibleRange = range;
					}
					InvalidateChart();
				}
			}

			OnZoomChanged();
		}
		internal double m_A;
		internal double m_B;

		private bool CalculateMeasurementUnit(double totalRange)
		{
			double oldMeasurementUnit = m_measurementUnit;
			ScaleType sType = this.ScaleType;

			if (sType == ScaleType.Numeric)
			{
				this.m_measurementUnit = m_numericOptions.CalculateMeasurementUnits(totalRange);
			}
			else if (sType == ScaleType.DateTime)
			{
				this.m_measurementUnit = m_dateTimeOptions.CalculateMeasurementUnits(totalRange);
			}
			else
			{
				m_measurementUnit = 1;
			}
			return oldMeasurementUnit != m_measurementUnit;
		}

		private double CalculateMeasurementUnit()
		{
			if (this.CalculateMeasurementUnit(m_totalRange.Range))
			{
				m_totalRange = new ValueRange(m_totalRange.m_min, m_totalRange.m_max, m_measurementUnit);
				m_visibleRange.Validate(m_totalRange, m_measurementUnit);
			}

			return m_measurementUnit;
		}

		internal ScaleType ScaleType
		{
			get
			{
				if (m_series != null)
				{
					return m_series.ActualScaleType;
				}
				else
				{
					return IsArgumentAxis ? ScaleType.String : ScaleType.Numeric;
				}
			}
		}

		internal double CalculatedateDateTimeGridSpacing()
		{
			double actualGridSpacing = (uint)m_dateTimeOptions.GridSpacing;

			if (actualGridSpacing <= 0)
			{
				actualGridSpacing = m_gridSpacing;
			}
			if (actualGridSpacing <= 0)
			{
				// measurement unit is too small set to higher level and forse format
				int minorCount = 0;
				double labSize = this.m_gridPointSpacing / m_measurementUnit;
				double limSize = Constants.DPIScaleX(100);

				int i;
				for (i = m_dateTimeUnits.Length - 1; i >= 0; i--)
				{
					actualGridSpacing = m_dateTimeUnits[i];
					double labelSize = labSize * actualGridSpacing;

					if (m_measurementUnit >= actualGridSpacing)
					{
						if (i < m_dateTimeUnits.Length - 1)
							i++;
						actualGridSpacing = m_dateTimeUnits[i];
						minorCount = (int)(actualGridSpacing / m_dateTimeMinors[i]);

						break;
					}
					else if(labelSize < limSize)
					{
						if(labelSize < 30 && i < m_dateTimeUnits.Length -2)
						{
							i++;
							actualGridSpacing = m_dateTimeUnits[i];
						}
						minorCount = (int)(actualGridSpacing / m_dateTimeMinors[i]);
						break;
					}
				}

				if (i < 0)
				{
					actualGridSpacing = m_dateTimeUnits[0];
					//force minor count to 1
					minorCount = 1;
				}
				m_tickmarks.m_minorCount = minorCount;
			}
			return actualGridSpacing;
		}

		internal double CalculateNumericGridSpacing()
		{
			double actualGridSpacing = m_gridSpacing;

			if (actualGridSpacing <= 0)
			{
				int minorCount = m_tickmarks.m_minorCount;
				if (minorCount <= 1)
				{
					minorCount = 10;
				}

				if (m_gridPointSpacing > 10)
				{
					// Prefer linewidth == 1 than for example 0.8213421142
					// This steps causes problems for 32-bit applications, where dinamic
					// pixel size calculation is done (advanced step is made).
					m_numericOptions.m_gridPrecision = 0;

					// Linewidth = 1
					actualGridSpacing = m_measurementUnit * minorCount;
				}
				else
				{
					// Too small measurement unit and gridspacing
					float lstep;
					float lblSize = Constants.DPIScaleX(40);
					double measurementUnit = this.m_measurementUnit;

					double lnp = m_gridPointSpacing / m_measurementUnit;
					lstep = (float)(measurementUnit * lnp);

					if (m_chartPixelSize > 0 && m_chartPixelSize < lblSize)
					{
						lblSize = m_chartPixelSize / 2;
					}

                    // Accuracy isn't right because Mu is max size and this grid must be always visible
                    m_numericOptions.m_gridPrecision = m_numericOptions.m_unitPrecision;

                    while (lstep < lblSize)
					{
						measurementUnit *= minorCount;
						lstep = (float)(measurementUnit * lnp);
						m_numericOptions.m_gridPrecision--;
					}

					lblSize *= 2;
					if (lstep > lblSize)
					{
						if ((float)(measurementUnit / 2 * lnp) < lblSize)
						{
							measurementUnit /= 2;
						}
						else
						{
							measurementUnit /= 5;
						}
						m_numericOptions.m_gridPrecision++;
					}

					if (measurementUnit >= 1 || m_numericOptions.m_gridPrecision < 0)
					{
						m_numericOptions.m_gridPrecision = 0;
					}

					actualGridSpacing = measurementUnit;
				}
			}
			return actualGridSpacing;
		}

		#region Paint

		/// <summary>
		/// Invalidates the axis area.
		/// </summary>
		public void Invalidate()
		{
			if (m_displayType != AxisDisplay.Hidden)
			{
				if (m_displayType == AxisDisplay.OnZeroLevel)
				{
					m_chart.Invalidate();
					return;
				}

				Rectangle rect = m_chart.ContentRectangle;
				if (IsArgumentAxis)
				{
					rect.Height = m_size.Height;

					if (m_displayType == AxisDisplay.OnNearSide)
					{
						rect.Y = rect.Bottom;
					}
					else
					{
						rect.Y = rect.Top - m_size.Height;
					}
				}
				else
				{
					rect.Width = m_size.Width;
					if (m_displayType == AxisDisplay.OnNearSide)
					{
						rect.X = rect.Left - m_size.Width;
					}
					else
					{
						rect.X = rect.Right;
					}
				}
				m_chart.InvalidateContent(rect);
			}
		}
	#endregion


		internal void SetSeries(Series value)
		{
			if (m_series != value)
			{
				m_series = value;
				ResetActualFormat();
				if (m_rangeMode != RangeMode.FixedRange && m_series != null && m_series.Count > 0)
				{
					m_totalRange = m_series.TotalRange;
				}
				InvalidateChart();
			}
		}

		internal bool IsUsed
		{
			get { return m_series != null || m_actualDisplayType != AxisDisplay.Hidden || m_labels.DisplayType != AxisLabelDisplay.Invisible; }
		}

		private void DrawHAxisNear(UIPaintEventArgs e, Rectangle parentRect, Rectangle chartArea)
		{
			Graphics g = e.Graphics;
			float tw = m_linePen.Width;
			int border = m_chart.ChartBorder;
			int left = chartArea.X;
			int right = chartArea.Right - 1;

			int curPosition = m_axisPosition;
			int axisSize = m_size.Height;

			if(border > 0)
				border--;

			if (m_scrollerSize > 0)
			{
				int width = chartArea.Width + 2 * border;
				int x = chartArea.X - parentRect.X - border;
				m_scroller.Bounds = new Rectangle(x, curPosition - parentRect.Y, width, m_scrollerSize);
				curPosition += m_scrollerSize;
				axisSize -= m_scrollerSize;
				this.m_scroller.DrawElement(e, parentRect.Location, new Size(width, m_scrollerSize));
			}

			if(m_actualDisplayType != AxisDisplay.Hidden)
			{
				UIClip axisClip = UIClip.Empty, axisOldClip = e.Clip;
				int markLeft = left - 1;
				int markRight = right;
				int ticksSize = 0;

    
				int pad = (m_actualDisplayType == AxisDisplay.OnZeroLevel) ? 0 : m_padding;

				if (m_tickmarks.m_displayType != MarksDisplay.Hidden)
				{
					// axis will be invisible if padding is from chartarea edges
					if(m_scrollerSize > 0 && m_tickmarks.m_type != MarksType.Invisible)
					{
						m_axisPosition = chartArea.Bottom - 1 + (int)((tw + 1) / 2);
						m_tickmarks.DrawHMarks(g, m_axisPosition, markLeft, markRight, tw);
						curPosition += pad;
						m_axisPosition = curPosition;
					}
					else
					{
						curPosition += pad;

						if (tw > 0)
						{
							curPosition += (int)(tw / 2f); // Pixel aligned
							g.DrawLine(m_linePen, markLeft, curPosition, markRight, curPosition);
						}
						
						ticksSize = m_tickmarks.DrawHMarks(g, m_axisPosition = curPosition, markLeft, markRight, tw);

						if (m_tickmarks.m_type == MarksType.Cross)
						{
							ticksSize /= 2;
						}
						else if (m_tickmarks.m_type == MarksType.Inside)
						{
							ticksSize = 0;
						}
					}
				}
				else
				{
					curPosition += pad;
					m_axisPosition = curPosition;
				}

				axisSize -= pad;
				if (m_axisSize >= 0)
				{
					e.SetClip(axisClip = new UIClip(new Rectangle(parentRect.X, m_axisPosition, parentRect.Width, axisSize)));
				}

				AxisLabelDisplay labDisp = m_labels.DisplayType;
				if (labDisp != AxisLabelDisplay.Invisible)
				{
					curPosition = DrawHLabels(g, labDisp, chartArea.Top, curPosition, chartArea.Bottom - 1 + m_scrollerSize, markLeft, markRight, Math.Max(ticksSize, border));
				}

				if (!string.IsNullOrEmpty(m_title))
				{
					using (StringFormat sf = new StringFormat(StringFormatFlags.NoClip | StringFormatFlags.NoWrap))
					{
                        Brush foreB = m_labels.m_foreBrush != null ? m_labels.m_foreBrush : m_chart.ActualDrawObjects.ForeBrush;
						sf.Alignment = m_titleAlignment;
						curPosition += m_labelSize;
						g.DrawString(m_title, this.TitleFont,
							   foreB, new Rectangle(left, curPosition, right - left, this.TitleFontHeight), sf);
					}
				}

				m_crossMousePosition = -1;

				if (axisClip.Region != null)
				{
					e.SetClip(axisOldClip);
					axisClip.Region.Dispose();
				}
			}
		}

		private void DrawHAxisFar(UIPaintEventArgs e, Rectangle parentRect, Rectangle chartArea)
		{
			Graphics g = e.Graphics;
			float tw = m_linePen.Width;
			int border = m_chart.ChartBorder;
			int left = chartArea.X;
			int right = chartArea.Right - 1;

			int curPosition = m_axisPosition;
			int axisSize = m_size.Height;

			if (border > 0)
				border--;

			if (m_scrollerSize > 0)
			{
				int width = chartArea.Width + 2 * border;
				int x = chartArea.X - parentRect.X - border;
				m_scroller.Bounds = new Rectangle(x, chartArea.Y - parentRect.Y - m_scrollerSize, width, m_scrollerSize);
				curPosition -= m_scrollerSize;
				axisSize -= m_scrollerSize;
				this.m_scroller.DrawElement(e, parentRect.Location, new Size(width, m_scrollerSize));
			}

			if (m_actualDisplayType != AxisDisplay.Hidden)
			{
				UIClip axisClip = UIClip.Empty, axisOldClip = e.Clip;
				int markLeft = left - 1;
				int markRight = right;
				int ticksSize = 0;

				int pad = (m_actualDisplayType == AxisDisplay.OnZeroLevel) ? 0 : m_padding;

				if (m_tickmarks.m_displayType != MarksDisplay.Hidden)
				{
					// axis will be invisible if padding is from chartarea edges
					if (m_scrollerSize > 0 && m_tickmarks.m_type != MarksType.Invisible)
					{
						m_axisPosition = chartArea.Top - (int)(tw / 2f);
						m_tickmarks.DrawHMarks(g, m_axisPosition, markLeft, markRight, tw);
						curPosition -= pad;
						m_axisPosition = curPosition;
					}
					else
					{
						curPosition -= pad;

						if (tw > 0)
						{
							curPosition -= (int)(tw / 2f);
							g.DrawLine(m_linePen, markLeft, curPosition, markRight, curPosition);
						}
						ticksSize = m_tickmarks.DrawHMarks(g, m_axisPosition = curPosition, markLeft, markRight, tw);

						if (m_tickmarks.m_type == MarksType.Cross)
						{
							ticksSize /= 2;
						}
						else if (m_tickmarks.m_type == MarksType.Inside)
						{
							ticksSize = 0;
						}
					}
				}
				else
				{
					curPosition -= pad;
					m_axisPosition = curPosition;
				}

				axisSize -= pad;
				if (m_axisSize >= 0)
				{
					e.SetClip(axisClip = new UIClip(new Rectangle(left, curPosition - axisSize, m_size.Width, axisSize)));
				}

				AxisLabelDisplay labDisp = m_labels.DisplayType;
				if (labDisp != AxisLabelDisplay.Invisible)
				{
					curPosition = DrawHLabels(g, labDisp, chartArea.Top, curPosition, chartArea.Bottom - 1 + m_scrollerSize, markLeft, markRight, Math.Max(ticksSize, border));
				}

				if (!string.IsNullOrEmpty(m_title))
				{
					using (StringFormat sf = new StringFormat(StringFormatFlags.NoClip | StringFormatFlags.NoWrap))
					{
						Brush foreB = m_labels.m_foreBrush != null ? m_labels.m_foreBrush : m_chart.ActualDrawObjects.ForeBrush;
						int h = this.TitleFontHeight;
						sf.Alignment = m_titleAlignment;
						g.DrawString(m_title, this.TitleFont,
							   foreB, new Rectangle(left, curPosition - h, right - left, h), sf);
					}
				}

				m_crossMousePosition = -1;

				if (axisClip.Region != null)
				{
					e.SetClip(axisOldClip);
					axisClip.Region.Dispose();
				}
			}
		}

		int DrawHLabels(Graphics g, AxisLabelDisplay labelPos, int top, int curPosition, int bottom, int left, int right, int ticksSize)
		{
			if ((labelPos & AxisLabelDisplay.NextToAxis) != 0)
			{
				if (curPosition <= top)
				{
					curPosition = top - (ticksSize + m_labelSize + m_labels.m_distanceFromAxis);
				}
				else if (curPosition >= bottom)
				{
					curPosition = bottom + (ticksSize + m_labels.m_distanceFromAxis);
				}
				else
				{
					curPosition += ticksSize + m_labels.m_distanceFromAxis;
				}
			}
			else if ((labelPos & AxisLabelDisplay.NearChartSide) != 0)
			{
				curPosition = bottom + m_labels.m_distanceFromAxis;
				if (m_axisPosition >= bottom)
				{
					curPosition += ticksSize;
				}
			}
			else if ((labelPos & AxisLabelDisplay.FatherChartSide) != 0)
			{
				curPosition = top - (m_labelSize + m_labels.m_distanceFromAxis);
				if (m_axisPosition <= top)
				{
					curPosition -= ticksSize;
				}
			}
            Brush foreB = m_labels.m_foreBrush != null ? m_labels.m_foreBrush : m_chart.ActualDrawObjects.ForeBrush;
            m_labels.DrawHLabel(g, curPosition, left, right, foreB);

			return curPosition;
		}
		int DrawVLabels(Graphics g, AxisLabelDisplay labelPos, int left, int curPosition, int right, int top, int bottom, int ticksSize)
		{
			StringAlignment verAline = StringAlignment.Far;

			if ((labelPos & AxisLabelDisplay.NextToAxis) != 0)
			{
				if (curPosition <= left)
				{
					curPosition = left - (ticksSize + m_labelSize + m_labels.m_distanceFromAxis);
				}
				else if (curPosition >= right)
				{
					curPosition = right + (ticksSize + m_labels.m_distanceFromAxis);
				}
				else
				{
					curPosition += ticksSize + m_labels.m_distanceFromAxis;
				}
			}
			else if ((labelPos & AxisLabelDisplay.FatherChartSide) != 0)
			{
				curPosition = right + m_labels.m_distanceFromAxis;
				if (m_axisPosition >= right)
				{
					curPosition += ticksSize;
				}
			}
			else if ((labelPos & AxisLabelDisplay.NearChartSide) != 0)
			{
				curPosition = left - (m_labelSize + m_labels.m_distanceFromAxis);
				if (m_axisPosition <= left)
				{
					curPosition -= ticksSize;
				}
			}

            Brush foreB = m_labels.m_foreBrush != null ? m_labels.m_foreBrush : m_chart.ActualDrawObjects.ForeBrush;
            m_labels.DrawVLabel(g, curPosition, m_labelSize, top, bottom, foreB, verAline);

			return curPosition;
		}

		internal void DrawHAxis(UIPaintEventArgs e, Rectangle parentRect, Rectangle chartArea)
		{
			m_axisPosition = m_axisPosition0;
			if(m_actualDisplayType == AxisDisplay.OnFartherSide)
			{
				m_axisPosition = chartArea.Y;
				DrawHAxisFar(e, parentRect, chartArea);
			}
			else if(m_actualDisplayType == AxisDisplay.OnNearSide)
			{
				m_axisPosition = chartArea.Bottom - 1;
				DrawHAxisNear(e, parentRect, chartArea);
			}
			else
			{
				m_axisPosition -= (int)(m_linePen.Width /2);
				if (chartArea.Bottom - m_axisPosition > m_size.Height)
				{
					DrawHAxisNear(e, parentRect, chartArea);
				}
				else
				{
					DrawHAxisFar(e, parentRect, chartArea);
				}
			}
		}

		private void DrawVAxisNear(UIPaintEventArgs e, Rectangle parentRect, Rectangle chartArea)
		{
			float tw = m_linePen.Width;
			int border = m_chart.ChartBorder;
			int top = chartArea.Y;
			int bottom = chartArea.Bottom - 1;

			int curPosition = m_axisPosition;
			int axisSize = m_size.Width;

			if (border > 0)
				border--;

			if (m_scrollerSize > 0)
			{
				int height = chartArea.Height + 2 * border;
				int y = top - parentRect.Y - border;
				m_scroller.Bounds = new Rectangle(chartArea.X - parentRect.X - m_scrollerSize , y, m_scrollerSize, height);
				curPosition -= m_scrollerSize;
				axisSize -= m_scrollerSize;
				this.m_scroller.DrawElement(e, parentRect.Location, new Size(m_scrollerSize, height));
			}

			if (m_actualDisplayType != AxisDisplay.Hidden)
			{
				Graphics g = e.Graphics;
				Rectangle clip = e.Clip.Rectangle;
				UIClip axisClip = UIClip.Empty, axisOldClip = e.Clip;
				int markTop = top;
				int markBottom = bottom;
				int ticksSize = 0;

				int pad = (m_actualDisplayType == AxisDisplay.OnZeroLevel) ? 0 : m_padding;

				if (m_tickmarks.m_displayType != MarksDisplay.Hidden)
				{
					if (m_scrollerSize > 0 && m_tickmarks.m_type != MarksType.Invisible)
					{
						m_axisPosition = chartArea.X - (int)(tw / 2);
						m_tickmarks.DrawVMarks(g, m_axisPosition, markTop, markBottom, tw);
						curPosition -= pad;
						m_axisPosition = curPosition;
					}
					else
					{

						curPosition -= pad;

						if (tw > 0)
						{
							curPosition -= (int)((tw - 1) / 2);
							g.DrawLine(m_linePen, curPosition, markTop, curPosition, markBottom);
						}

						ticksSize = m_tickmarks.DrawVMarks(g, m_axisPosition = curPosition, markTop, markBottom, tw);

						if (m_tickmarks.m_type == MarksType.Inside)
						{
							ticksSize = 0;
						}
						else if (m_tickmarks.m_type == MarksType.Cross)
						{
							ticksSize /= 2;
						}
					}
				}
				else
				{
					curPosition -= pad;
					m_axisPosition = curPosition;
				}
				axisSize -= pad;

				if (m_axisSize >= 0)
				{
					e.SetClip(axisClip = new UIClip(new Rectangle(parentRect.Left, markTop, axisSize, clip.Height)));
				}

				AxisLabelDisplay labDisp = m_labels.DisplayType;
				if (labDisp != AxisLabelDisplay.Invisible)
				{
					curPosition = DrawVLabels(g, labDisp, chartArea.Left, curPosition, chartArea.Right, markTop, markBottom, Math.Max(ticksSize, border));
				}

				if (!string.IsNullOrEmpty(m_title))
				{
					Font font = this.TitleFont;
					SizeF size = g.MeasureString(m_title, font);
					int height = (int)(size.Height + 0.999);
					int width = (int)(size.Width + 0.999);
					Brush foreB = m_labels.m_foreBrush != null ? m_labels.m_foreBrush : m_chart.ActualDrawObjects.ForeBrush;

					Rectangle rect = new Rectangle(curPosition - height, top, height, m_size.Height);
					if (m_titleAlignment == StringAlignment.Center)
					{
						rect.Y += (rect.Height - width) / 2;
						rect.Height = (int)(size.Width + 0.99);
					}
					else if (m_titleAlignment == StringAlignment.Far)
					{
						rect.Y = rect.Bottom - width;
						rect.Height = (int)(size.Width + 0.99);
					}
					g.DrawString(m_title, font, foreB, rect);
				}

				m_crossMousePosition = -1;
				if (axisClip.Region != null)
				{
					e.SetClip(axisOldClip);
					axisClip.Region.Dispose();
				}
			}
		}

		private void DrawVAxisFar(UIPaintEventArgs e, Rectangle parentRect, Rectangle chartArea)
		{
			float tw = m_linePen.Width;
			int border = m_chart.ChartBorder;
			int top = chartArea.Y;
			int bottom = chartArea.Bottom - 1;

			int curPosition = m_axisPosition;
			int axisSize = m_size.Width;

			if (border > 0)
				border--;

			if (m_scrollerSize > 0)
			{
				int height = chartArea.Height + 2 * border;
				int y = top - parentRect.Y - border;
				m_scroller.Bounds = new Rectangle(chartArea.Right - parentRect.X - m_scrollerSize, y, m_scrollerSize, height);
				curPosition += m_scrollerSize;
				axisSize -= m_scrollerSize;
				this.m_scroller.DrawElement(e, parentRect.Location, new Size(m_scrollerSize, height));
			}

			if (m_actualDisplayType != AxisDisplay.Hidden)
			{
				Graphics g = e.Graphics;
				Rectangle clip = e.Clip.Rectangle;
				UIClip axisClip = UIClip.Empty, axisOldClip = e.Clip;
				int markTop = top;
				int markBottom = bottom;
				int ticksSize = 0;

				int pad = (m_actualDisplayType == AxisDisplay.OnZeroLevel) ? 0 : m_padding;

				if (m_tickmarks.m_displayType != MarksDisplay.Hidden)
				{
					if (m_scrollerSize > 0 && m_tickmarks.m_type != MarksType.Invisible)
					{
						m_axisPosition = chartArea.Right - 1 + (int)((tw + 1) / 2);
						m_tickmarks.DrawVMarks(g, m_axisPosition, markTop, markBottom, tw);
						curPosition += pad;
						m_axisPosition = curPosition;
					}
					else
					{
						curPosition += pad;

						if (tw > 0)
						{
							curPosition += (int)(tw / 2);
							g.DrawLine(m_linePen, curPosition, markTop, curPosition, markBottom);
						}

						ticksSize = m_tickmarks.DrawVMarks(g, m_axisPosition = curPosition, markTop, markBottom, tw);

						if (m_tickmarks.m_type == MarksType.Inside)
						{
							ticksSize = 0;
						}
						else if (m_tickmarks.m_type == MarksType.Cross)
						{
							ticksSize /= 2;
						}
					}
				}
				else
				{
					curPosition += pad;
					m_axisPosition = curPosition;
				}
				axisSize -= pad;

				if (m_axisSize >= 0)
				{
					e.SetClip(axisClip = new UIClip(new Rectangle(parentRect.Left, markTop, axisSize, clip.Height)));
				}

				AxisLabelDisplay labDisp = m_labels.DisplayType;
				if (labDisp != AxisLabelDisplay.Invisible)
				{
					curPosition = DrawVLabels(g, labDisp, chartArea.Left, curPosition, chartArea.Right, markTop, markBottom, Math.Max(ticksSize, border));
				}

				if (!string.IsNullOrEmpty(m_title))
				{
					Font font = this.TitleFont;
					SizeF size = g.MeasureString(m_title, font);
					int height = (int)(size.Height + 0.999);
					int width = (int)(size.Width + 0.999);
					Brush foreB = m_labels.m_foreBrush != null ? m_labels.m_foreBrush : m_chart.ActualDrawObjects.ForeBrush;

					curPosition += m_labelSize;
					Rectangle rect = new Rectangle(curPosition, top, height, m_size.Height);
					if (m_titleAlignment == StringAlignment.Center)
					{
						rect.Y += (rect.Height - width) / 2;
						rect.Height = (int)(size.Width + 0.99);
					}
					else if (m_titleAlignment == StringAlignment.Far)
					{
						rect.Y = rect.Bottom - width;
						rect.Height = (int)(size.Width + 0.99);
					}
					g.DrawString(m_title, font, foreB, rect);
				}

				m_crossMousePosition = -1;
				if (axisClip.Region != null)
				{
					e.SetClip(axisOldClip);
					axisClip.Region.Dispose();
				}
			}
		}

		internal void DrawVAxis(UIPaintEventArgs e, Rectangle parentRect, Rectangle chartArea)
		{
			m_axisPosition = m_axisPosition0;
            if (m_actualDisplayType == AxisDisplay.OnFartherSide)
            {
                m_axisPosition = chartArea.Right - 1;
                DrawVAxisFar(e, parentRect, chartArea);
            }
            else if (m_actualDisplayType == AxisDisplay.OnNearSide)
			{
				m_axisPosition = chartArea.Left;
				DrawVAxisNear(e, parentRect, chartArea);
			}
			else
			{
				m_axisPosition -= (int)(m_linePen.Width /2);
				if (m_axisPosition - chartArea.Left > m_size.Width)
				{
					DrawVAxisNear(e, parentRect, chartArea);
				}
				else
				{
					DrawVAxisFar(e, parentRect, chartArea);
				}
			}
		}

		/// <summary>
		/// Performs the scaling of the axis.
		/// </summary>
		/// <param name="factor">Scale factors.</param>
		/// <param name="specified">One of the System.Windows.Forms.BoundsSpecified values.</param>
		protected internal virtual void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			if (specified == BoundsSpecified.None)
                return;

			float factorWidth = factor.Width;

			m_actualGridSpacing = 0;

			m_padding = (int)(m_padding * factorWidth);
			m_titleSpacing = (int)(m_titleSpacing * factorWidth);

			m_labels.Scale(factorWidth);
			m_tickmarks.Scale(factorWidth);

			if (m_axisSize > 0)
			{
				m_axisSize = (int)(m_axisSize * factorWidth);
			}
			m_maxPointSpacing = (int)(m_maxPointSpacing * factorWidth);
			m_pointSpacing = (int)(m_pointSpacing * factorWidth);
		}

		internal virtual void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
		}

		/// <summary>
		/// Sets the axis coordinate.
		/// </summary>
		/// <param name="a">Argument A.</param>
		/// <param name="b">Argument B.</param>
		/// <param name="unitSize">Unit size.</param>
		public void SetCoordinate(double a, double b, double unitSize)
		{
			m_A = a;
			m_B = b;
			m_measurementUnit = unitSize;
		}

		/// <summary>
		/// Sets the axis coordinate.
		/// </summary>
		/// <param name="src"><see cref="UIAxis"/> which with coordinates was made assignment.</param>
		public void SetCoordinate(UIAxis src)
		{
			m_A = src.m_A;
			m_B = src.m_B;
			m_measurementUnit = src.m_measurementUnit;
		}

		/// <summary>
		/// Convert axis value to point.
		/// </summary>
		/// <param name="x">Value to be converted.</param>
		/// <returns>Axis value to point.</returns>
		public int ValueToPixelPosition(double x)
		{
			return (int)(m_A + x * m_B + 0.5);
		}

		/// <summary>
		/// Convert point to axis value.
		/// </summary>
		/// <param name="pixel">Point to be converted.</param>
		/// <returns>Point to axis value.</returns>
		public double PixelPositionToValue(int pixel)
		{
			double tmp  = (pixel - m_A - 0.5) / m_B;
			long r = (long)(tmp / m_measurementUnit);
			return m_measurementUnit * r;
		}

		internal void RefreshStartPosition(int startPixel)
		{
			double pointSize = this.ActualPointSpacing / m_measurementUnit;

			if (IsArgumentAxis)
			{
				SetCoordinate(startPixel - m_totalRange.m_min * pointSize - m_scrollPos, pointSize, m_measurementUnit);
			}
			else
			{
				startPixel -= 1;
				SetCoordinate(startPixel + m_totalRange.m_min * pointSize - m_scrollPos, -pointSize, m_measurementUnit);
			}
		}

		internal void Set(double visibleMin)
		{
			double pointSize = this.ActualPointSpacing / MeasurementUnit;
			
			m_scrollPos = (int)((visibleMin - m_totalRange.m_min) * pointSize);

			if (IsArgumentAxis)
			{
				int left = m_chart.ChartArea.X;
				SetCoordinate(left - m_totalRange.m_min * pointSize - m_scrollPos, pointSize, m_measurementUnit);
			}
			else
			{
				int bottom = m_chart.ChartArea.Bottom - 1;
				SetCoordinate(bottom + m_totalRange.m_min * pointSize - m_scrollPos, -pointSize, m_measurementUnit);
			}
		}
		/// <summary>
		/// Gets axis scale based on total range and point spacing. (Primary axis).
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double Scale
		{
			get 
			{ 
				return this.ActualPointSpacing / m_measurementUnit;
			}
		}

		/// <summary>
		/// Gets actual axis point spacing. If axis is auto range, point spacing could
		/// be changed at run-time.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double ActualPointSpacing
		{
			get
			{
				return m_zoomFactor * m_pointSpacing;
			}
		}

		/// <summary>
		/// Gets or sets visible argument range.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ValueRange VisibleRange
		{
			get { return m_visibleRange; }
			set
			{
				if(value != m_visibleRange)
				{
					m_visibleRange = value;
					this.OnVisibleRangeChanged(value);
				}
			}
		}
		internal int m_labelSize = -1;
		internal int OnPreparePaintX(Graphics g)
		{
			CalculateVisualization(g);
			m_labelSize = m_labels.DisplayType == AxisLabelDisplay.Invisible ? 0 : m_labels.FontHeight;
			m_size = new Size(m_chartPixelSize, m_scrollerSize + DesiredAxisSize());	
			return m_size.Height;
		}


		internal void OnPreparePaintY(Graphics g, int size)
		{
			if (m_rangeMode != RangeMode.FixedRange)
			{
				ValueRange newTotalRange = ValueRange.NULL;
				m_chartPixelSize = size - 1;

				if (m_series != null)
				{
					newTotalRange = m_chart.CalculateVisibleRange(m_series);
				}

				if (newTotalRange.Range > 0)
				{
					ValidateTotalRange(ref newTotalRange);
					if (m_totalRange != newTotalRange)
					{
						m_measurementUnit = 0;
						m_actualGridSpacing = 0;
						m_totalRange = m_visibleRange = newTotalRange;

						this.OnTotalRangeChanged(m_totalRange);
					}
				}
			}

			m_labelSize = 0;
			CalculateVisibleRange(size);
			CalculateVisualization(g);

			if (m_labels.DisplayType != AxisLabelDisplay.Invisible)
			{
				for (int i = m_gridHelper.Length - 1; i >= 0; i--)
				{
					short s = (short)m_gridHelper[i].LabelSize.Width;
					if (m_labelSize < s)
					{
						m_labelSize = s;
					}
				}
			}

			m_size = new Size(m_scrollerSize + DesiredAxisSize(), m_chartPixelSize);
		}

		internal void CalculateVisibleRange(int chartSize)
		{
			ValueRange oldRange = m_visibleRange;
			bool argument = IsArgumentAxis;

			m_chartPixelSize = chartSize - 1;
			if ((m_flags & AxisInternalFlags.ZoomToFit) != 0)
			{
				m_zoomFactor = -1;
			}
			if (m_measurementUnit <= 0)
			{
				CalculateMeasurementUnit();
			}

			if (m_zoomFactor <= 0)
			{
				m_visibleRange = m_totalRange;
				m_zoomFactor = GetActualZoom(m_totalRange.Range);
			}
			else
			{
				double min = m_visibleRange.m_min;
				double count = m_chartPixelSize / ActualPointSpacing;

				if (m_chart.MouseAction == MouseAction.Scrolling && (m_flags & AxisInternalFlags.EnableScrolling) != 0)
				{
					m_visibleRange = new ValueRange(min, min + (uint)(count + 0.99) * m_measurementUnit);
				}
				else
				{
					if (min < m_totalRange.m_min)
					{
						min = m_totalRange.m_min;
					}

					if (m_chart.AutoScroll && argument)
					{
						m_visibleRange = new ValueRange(m_totalRange.m_max - (uint)(count) * m_measurementUnit,
							m_totalRange.m_max);
					}
					else
					{
						if (ScaleType != ScaleType.Numeric)
						{
							ulong n = (ulong)(count * m_measurementUnit);
							n /= (ulong)m_measurementUnit;
							count = n;
						}
						else
						{
							count = (uint)(count + 0.99);
						}

						double rg = count * m_measurementUnit;

						double maxVal = min + rg;

						if (maxVal > m_totalRange.m_max)
						{
							m_visibleRange = new ValueRange(m_totalRange.m_max - (maxVal - min), m_totalRange.m_max);
						}
						else
						{
							m_visibleRange = new ValueRange(min, maxVal);
						}
					}

					m_visibleRange.Validate(m_totalRange, m_measurementUnit);
				}
			}
			if (argument && oldRange != m_visibleRange)
			{
				oldRange = m_visibleRange;

				oldRange.Validate(m_totalRange, m_measurementUnit);
				if (m_chart.ChartPanel != null)
				{
					m_chart.ChartPanel.SetVisibleArguments(oldRange);
				}
				else
				{
					if (m_chart.Arguments.IsEmpty)
					{
						m_chart.Arguments.OnVisibleArgumentRangeChanged(oldRange);
					}
					m_chart.Table.OnVisibleArgumentRangeChanged(oldRange);
				}
			}
		}

		private void CalculateVisualization(Graphics g)
		{
			this.Set(m_visibleRange.m_min);

			if (m_gridPointSpacing != ActualPointSpacing || m_actualGridSpacing <= 0)
			{
				m_actualGridSpacing = this.CalculateActualGridSpacing(m_totalRange.Range);
			}

			double scale = this.Scale;

			// gridstep is in MeasurementUnits
			m_bValidateDate = -1;
			m_gridStep = m_actualGridSpacing;
			if (scale > 0 && m_gridStep * scale < 10) // label could be reduced in many multiples by 2 =>
			{
				while ((int)(m_gridStep * scale) < 10) // round to int and set the grid step at least 1 pixel
				{
					m_gridStep *= 2;
				}
			}

			m_gridWidth = (int)(scale * m_gridStep); // width in pixels
			m_labelFont = this.Labels.Font;
			this.CalculateGrids(g);

			if (m_labels.DisplayType != AxisLabelDisplay.Invisible && m_displayType != AxisDisplay.Hidden)
			{
				string format = this.LabelFormat;

				if (ScaleType == ScaleType.DateTime && 3*m_actualGridSpacing < 24*3600 && m_totalRange.Range > 24 * 3600)
				{
					string format2 = format.Contains("ss") ? "HH:mm:ss" : "HH:mm";
					int len = m_gridHelper.Length;
					uint day = (uint)(m_gridHelper[0].Value /(24*3600));
					format = "dd.MM.yyyy";
					for(int i = 0; i < len; i++)
					{
						uint d = (uint)(m_gridHelper[i].Value /(24*3600));
						if(d == day)
						{
							m_gridHelper[i].SetText(g, m_series, m_labelFont, format2);
						}
						else
						{
							day = d;
							m_gridHelper[i].SetText(g, m_series, m_labelFont, format);
						}
					}
				}
				else
				{
					for (int i = m_gridHelper.Length - 1; i >= 0; i--)
					{
						m_gridHelper[i].SetText(g, m_series, m_labelFont, format);
					}
				}
			}

			if (m_visibleRange.Range > 0 && m_visibleRange.Range < m_totalRange.Range)
			{
				int p = this.ScrollPosition;

				// plus MU or not should be decided
				int m = (int)((m_totalRange.Range - m_visibleRange.Range + 0.99) / m_measurementUnit);  
				m_scrollerSize = this.Scroller.Visible ? m_scroller.ScrollSize : 0;
				m_scroller.SetScrollPos(p, 0, m);
			}
			else
			{
				m_scrollerSize = 0;
				if (m_scroller != null)
				{
					m_scroller.m_maximum = 0;
					m_scroller.SetScrollPos(0);
				}
			}
		}

		internal string Label(Series series, int idx, string format)
		{
			double value = m_firstGrid + m_gridStep * idx;
			return Label(series, value, format); 
		}

		internal string Label(Series series, double value, string format)
		{
			if (m_bValidateDate > 0)
			{
				value = this.ValidateGrid(value);
			}
			if (series == null)
			{
				return value.ToString(format);
			}

			return series.GetText(value, format);
		}

		internal string GetSeriesValue(Series series, double value)
		{
			if (series == null)
			{
				return "";
			}

			return series.GetText(value, series.ValueFormat);
		}

		internal GridHelper[] GridHelper
		{
			get
			{
				return this.m_gridHelper;
			}
		}

		internal void CalculateGrids(Graphics g)
		{
			double n;
			ScaleType sType = ScaleType;
			ValueRange range = VisibleRange;
			double minVal = range.m_min;
			double ps = this.Scale;

			// m_gridHelper.Length is format-independent
			m_bValidateDate = 0;

			int val = 0;
			if (sType == ScaleType.DateTime)
			{
				if (m_gridStep == 604800.0) // 1 week
				{
					m_firstGrid = Helper.AlignByWeeks(this.DateTimeOptions.StartWeekDay, minVal);
				}
				else
				{
					double d = (minVal / m_gridStep);
					long min = (long)d;
					m_firstGrid = min * m_gridStep;

					if (m_gridStep >= 31557600.0) // 1 year
					{
						m_bValidateDate = 1;
						m_firstGrid = Helper.AlignByYears(m_firstGrid);
					}
					else if (m_gridStep >= 2628000.0) // 1 month
					{
						m_bValidateDate = 2;
						m_firstGrid = Helper.AlignByMonths(m_firstGrid);
					}
				}
			}
			else // calculate first grid
			{
				if (minVal < 0 && range.m_max > 0)
				{
					int nmin = (int)(range.m_min / m_gridStep);
					int nmax = (int)(range.m_max / m_gridStep);
					if (nmin * m_gridStep > range.m_min)
					{
						nmin--;
					}
					if (nmax * m_gridStep < range.m_max)
					{
						nmax++;
					}

					val =  1 - nmin + nmax;

					if (m_gridHelper.Length != val)
					{
						ArrayEx.Resize(ref m_gridHelper, val);
					}

					for (int i = nmin, j = 0; i <= nmax; i++, j++)
					{
						m_gridHelper[j] = new GridHelper(this, m_gridStep * i);
					}
					m_firstGrid = nmin * m_gridStep;
					m_firstGridIdx = (int)((this.m_firstGrid - this.m_totalRange.Min) / this.m_gridStep);
					return;
				}
				else
				{
					long m = (long)(minVal / m_gridStep);
					m_firstGrid = m * m_gridStep;
				}
			}
			if (m_firstGrid >= minVal)
			{
				m_firstGrid -= this.m_gridStep;
			}
			else
			{
				while (m_firstGrid + m_gridStep < minVal)
				{
					m_firstGrid += m_gridStep;
				}
			}

			if (this.m_bValidateDate > 0)
			{
				m_firstGrid = ValidateGrid(m_firstGrid);
			}

			val = 3 + (int)(m_chartPixelSize / (m_gridStep * ps));
			if (val < 0)
				val = 0;
			if (m_gridHelper.Length != val)
			{
				ArrayEx.Resize(ref m_gridHelper, val);
			}

			double totalRangeMin = this.TotalRange.Min;

			if (this.ScaleType == ScaleType.String)
			{
				if (m_firstGrid < totalRangeMin)
				{
					m_firstGrid = totalRangeMin;
				}
			}

			n = m_firstGrid;
			for (int i = 0; i < val; i++)
			{
				m_gridHelper[i] = new GridHelper(this, n);
				n += m_gridStep;

				if (m_bValidateDate > 0)
				{
					n = this.ValidateGrid(n);
				}
			}
			m_firstGridIdx = (int)((this.m_firstGrid - totalRangeMin) / this.m_gridStep);
		}

		internal double ValidateGrid(double currentGrid)
		{
			if (this.m_bValidateDate == 1)
				currentGrid = Helper.AlignByYears(currentGrid);
			else if (this.m_bValidateDate == 2)
				currentGrid = Helper.AlignByMonths(currentGrid);

			return currentGrid;
		}

		internal Offsets Offsets
		{
			get
			{
				AxisLabelDisplay lDisplay = m_labels.DisplayType;
				Offsets m = new Offsets();

				int sizeLevelSize = 0; // Pridem level size to outer size
				int outSize = 0;

				if (!string.IsNullOrEmpty(m_title))
				{
					outSize = TitleFontHeight + m_titleSpacing;
				}

				if (m_labelSize > 0)
				{
					outSize += m_labelSize + m_labels.m_distanceFromAxis;
				}


				if (lDisplay == AxisLabelDisplay.FatherChartSide)
				{
					m.Farther = this.m_chart.ChartAreaBackground.BorderThickness + outSize;
				}
				else if (lDisplay == AxisLabelDisplay.NearChartSide)
				{
					m.Near = this.m_chart.ChartAreaBackground.BorderThickness + outSize;
				}
				else if (lDisplay == AxisLabelDisplay.NextToAxis)
				{
					sizeLevelSize = outSize;
				}

				sizeLevelSize += m_padding + m_scrollerSize;

				if (m_tickmarks.m_displayType != MarksDisplay.Hidden)
				{
					int s = (m_tickmarks.m_displayType == MarksDisplay.MajorAndMinors) ? m_tickmarks.m_minorLength : 0;

					s = Math.Max(m_tickmarks.m_length, s) + (int)(m_linePen.Width);
					if (m_tickmarks.m_type != MarksType.Cross && m_tickmarks.m_type != MarksType.Inside && m_tickmarks.m_type != MarksType.Invisible)
					{
						sizeLevelSize += s;
					}
					else if (m_tickmarks.m_type == MarksType.Cross)
					{
						sizeLevelSize += s / 2;
					}
					else
					{
						sizeLevelSize += (int)m_linePen.Width;
					}
				}

				// Move axis to actual position
				if (m_displayType == AxisDisplay.OnZeroLevel)
				{
					if (this.m_totalRange.m_max <= 0)
					{
						m.Farther += sizeLevelSize;
					}
					else if (this.m_totalRange.m_min >= 0)
					{
						m.Near += sizeLevelSize;
					}
				}
				else if (m_displayType != AxisDisplay.Hidden)
				{
					if (m_displayType == AxisDisplay.OnFartherSide)
					{
						m.Farther += sizeLevelSize;
					}
					else
					{
						m.Near += sizeLevelSize;
					}
				}

				return m;
			}
		}
		/// <summary>
		/// Calculates desired axis size.
		/// </summary>
		internal int DesiredAxisSize()
		{
			m_actualDisplayType = m_displayType;

			if (m_actualDisplayType == AxisDisplay.Hidden)
				return 0;

			if (m_actualDisplayType == AxisDisplay.OnZeroLevel)
			{
                if (m_visibleRange.m_min >= 0)
				{
					m_actualDisplayType = AxisDisplay.OnNearSide;
				}
                else if (m_visibleRange.m_max <= 0)
				{
					m_actualDisplayType = AxisDisplay.OnFartherSide;
				}
				else if (m_labels.DisplayType == AxisLabelDisplay.NextToAxis)
				{
					return 0;
				}
			}

			if (m_axisSize >= 0)
			{
				return m_axisSize;
			}

			int n = 0;
			if (!string.IsNullOrEmpty(m_title))
			{
				n += TitleFontHeight + m_titleSpacing;
			}

			if (m_labelSize > 0)
			{
				n += m_labelSize + m_labels.m_distanceFromAxis;
			}

			if (m_tickmarks.m_displayType != MarksDisplay.Hidden)
			{
				int x = (m_tickmarks.m_displayType == MarksDisplay.MajorAndMinors) ? m_tickmarks.m_minorLength : 0;

				x = Math.Max(m_tickmarks.m_length, x) + (int)(m_linePen.Width);
				if (m_tickmarks.m_type == MarksType.Cross)
				{
					x /= 2;
				}
				else if (m_tickmarks.m_type == MarksType.Inside)
				{
					x = (int)m_linePen.Width;
				}

				n += Math.Max(x, (int)Renvaren.UIElements.UIBrushBase.GetBorderThickness(this.m_chart.m_chartAreaBackground) + 1); // chart border + 1
			}
			else
			{
				n += (int)Renvaren.UIElements.UIBrushBase.GetBorderThickness(this.m_chart.m_chartAreaBackground);
			}

			return n;
		}

		internal void Copy(UIAxis primaryAxisX)
		{
			m_tickmarks.m_minorCount = primaryAxisX.m_tickmarks.m_minorCount;
			m_series = primaryAxisX.m_series;
			m_gridSpacing = primaryAxisX.m_gridSpacing;
			m_totalRange = primaryAxisX.TotalRange;
			m_measurementUnit = primaryAxisX.MeasurementUnit;

			m_actualGridSpacing = primaryAxisX.ActualGridSpacing;
			m_zoomFactor = primaryAxisX.m_zoomFactor;
			m_visibleRange = primaryAxisX.m_visibleRange;
			m_labelFormat = primaryAxisX.LabelFormat;
			m_labelSize = primaryAxisX.m_labelSize;
			m_gridWidth = primaryAxisX.m_gridWidth;
			m_gridHelper = primaryAxisX.m_gridHelper;
			m_size = primaryAxisX.m_size;
			this.SetCoordinate(primaryAxisX);
		}

		string m_labelFormat;

		/// <summary>
		/// Gets number format.
		/// </summary>
		protected internal string LabelFormat
		{
			get
			{
				if (m_labels.StringFormat != null)
				{
					return m_labels.StringFormat;
				}

				if (m_labelFormat != null)
				{
					return m_labelFormat;
				}

				if (m_actualGridSpacing <= 0)
				{
					m_actualGridSpacing = this.CalculateActualGridSpacing(m_totalRange.Range);
				}

				ScaleType sType = this.ScaleType;
				if (m_series != null)
				{

					m_labelFormat = m_series.OnEstimateAxisLabelFormat(this); 
					if (m_labelFormat != null)
					{
						 return m_labelFormat;
					}

					if (sType == ScaleType.String && m_series.Count > 0 && m_series[0] is DateTime)
					{
						DateTime first = (DateTime)m_series[0]; 
						DateTime last = (DateTime)m_series[m_series.Count-1]; 

						return m_labelFormat = Helper.CalculateDateTimeFormat((last-first).TotalSeconds);
					}
				}

				if (sType == ScaleType.Numeric)
				{
					m_labelFormat = m_numericOptions.CalculateFormat();
				}
				else if (sType == ScaleType.DateTime)
				{
					m_labelFormat = Helper.CalculateDateTimeFormat(this.TotalRange.Range);
				}
				else
				{
					m_labelFormat = "0";
				}
				return m_labelFormat;
			}
		}


		private double CalculateActualGridSpacing(double tRange)
		{
			double actualGridSpacing;
			ScaleType sType = this.ScaleType;

			// Calculate grid spacing
			m_gridPointSpacing = GetActualZoom(tRange) * m_pointSpacing;

			if (sType == ScaleType.Numeric)
			{
				actualGridSpacing = CalculateNumericGridSpacing();
			}
			else if (sType == ScaleType.DateTime)
			{
				actualGridSpacing = CalculatedateDateTimeGridSpacing();
			}
			else
			{

				// String axis
				actualGridSpacing = m_gridSpacing;
				if (actualGridSpacing <= 0)
				{
					if (m_tickmarks.m_minorCount <= 1)
					{
						actualGridSpacing = 1;
					}
					else
					{
						int v = (int)(50 / m_gridPointSpacing);
						v = v / m_tickmarks.m_minorCount;
						actualGridSpacing = v * m_tickmarks.m_minorCount;
						if (actualGridSpacing <= 0)
						{
							actualGridSpacing = m_tickmarks.m_minorCount;
						}
					}
				}
			}
			if (actualGridSpacing != m_actualGridSpacing)
			{
				m_actualGridSpacing = actualGridSpacing;
				ResetActualFormat();
			}
			return actualGridSpacing;
		}


		/// <summary>
		/// Set values to zero.
		/// </summary>
		internal void OnLayoutResumed()
		{
			m_measurementUnit = m_actualGridSpacing = 0;
			ResetActualFormat();
		}
	}
}
