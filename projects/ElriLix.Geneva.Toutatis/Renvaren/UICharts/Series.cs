#if CF3
using Renvaren.Drawing;
#else
using Renvaren.Drawing;
using System.Drawing.Drawing2D;
#endif
using System.ComponentModel;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements.Design;

namespace Renvaren.UICharts
{
	[FilterElement("Renvaren.UIElements.Design.FilterElement")]
	[DesignTimeVisible(false)]
	public class Series : Component
	{
		#region Fields

		string m_name;
		protected object m_dataSource;
		internal int m_count;
		internal Series m_arguments;
		object m_tag;
		internal SeriesView m_view;
		internal UIChartBase m_chart;
		internal PointLabels m_labels;
		internal PointMarkers m_markers;
		internal ScaleType m_scaleType;
		string m_valueFormat;
		public SeriesValueDelegate ToDouble;
		public CalculateRangeDelegate CalculateNumericRange;
		double[] m_values;
		internal SeriesColor m_colors = SeriesColor.Empty;
		internal int m_selectedIndex = -1;
		internal ViewType m_viewType = ViewType.Column;
		internal SeriesInternalFlags m_flags = SeriesInternalFlags.IsSortable | SeriesInternalFlags.IsSelectable | SeriesInternalFlags.ShowInLegend | SeriesInternalFlags.UseForAxisAutoRange;
		string m_legendText = "";
		internal DisplayType m_displayType = DisplayType.PrimaryData;
		internal ScaleType m_actualScaleType = ScaleType.String;
		ValueRange m_totalRange = ValueRange.NULL;
		internal bool m_bHasDefaultColors = true;
		ValueRange m_visibleRange = ValueRange.NULL;
		int m_firstVisibleIndex = -1;
		int m_lastVisibleIndex = -2;

		#endregion


		#region Object Initialization

		public Series()
		{
			this.m_scaleType = ScaleType.Auto;
			this.m_actualScaleType = ScaleType.Numeric;
			this.GetText = new SeriesTextDelegate(NumberToStringDelegate);
			this.ToDouble = new SeriesValueDelegate(NumericObjectToDouble);
		}

		internal Series(string name)
		{
			this.m_name = name;
			this.m_arguments = this;
			this.m_displayType = DisplayType.Arguments;

			m_scaleType = m_actualScaleType = ScaleType.String;
			this.GetText = new SeriesTextDelegate(IndexToStringDelegate);
			this.ToDouble = new SeriesValueDelegate(ObjectToIndex);
			this.m_flags |= SeriesInternalFlags.IsEmpty;
		}

		internal Series(ScaleType scaleType, string name, ViewType type, DisplayType display, SeriesColor colors, bool bSortable)
		{
			if (!SeriesColor.IsNullOrEmpty(colors))
				this.m_colors = colors;
			
			this.m_name = name;
			this.m_viewType = type;
			this.m_scaleType = this.m_actualScaleType = scaleType;
			this.m_displayType = display;
			this.SetFlag(SeriesInternalFlags.IsSortable, bSortable);
		}

		public Series(string name, ScaleType type)
		{
			this.InitSeries(type, name, Color.Empty, false);
		}

		public Series(string name, SeriesView view)
		{
			this.m_view = view;
			this.m_name = name;
			this.m_viewType = ViewType.Custom;
			this.InitSeries(ScaleType.Numeric, name, Color.Empty, false);
		}

		public Series(ScaleType scaleType, string name, ViewType type)
		{
			this.m_viewType = type;
			this.InitSeries(scaleType, name, Color.Empty, false);
		}

		public Series(ScaleType scaleType, string name, SeriesView view)
		{
			this.m_view = view;
			this.m_viewType = ViewType.Custom;
			this.InitSeries(scaleType, name, Color.Empty, false);
		}

		internal bool IsEmpty
		{
			get { return (this.m_flags & SeriesInternalFlags.IsEmpty) != 0; }
		}

		protected override void Dispose(bool disposing)
		{
			if (m_view != null)
			{
				this.m_chart = null;
				if (m_markers != null)
					m_markers.Dispose();
				if (m_labels != null)
					m_labels.Dispose();

                m_view.Dispose();
                m_view = null;								
			}
			base.Dispose(disposing);
		}

		void InitSeries(ScaleType type, string name, Color color, bool bSortable)
		{
			if (color.A > 0)
				this.m_colors = new SeriesColor(color);
			this.m_name = name;
			this.m_scaleType = m_actualScaleType = type;
			this.SetFlag(SeriesInternalFlags.IsSortable, bSortable);
			this.OnInitSeries();
		}

		protected virtual void OnInitSeries()
		{
			// assign conversion functions
			if (m_scaleType == ScaleType.Numeric)
			{
				m_actualScaleType = ScaleType.Numeric;
				this.GetText = new SeriesTextDelegate(NumberToStringDelegate);
				this.ToDouble = new SeriesValueDelegate(NumericObjectToDouble);
			}
			else if (m_scaleType == ScaleType.DateTime)
			{
				m_actualScaleType = ScaleType.DateTime;
				this.GetText = new SeriesTextDelegate(DateTimeToStringDelegate);
				this.ToDouble = new SeriesValueDelegate(DateTimeObjectToDouble);
			}
			else
			{
				m_actualScaleType = ScaleType.String;
				this.GetText = new SeriesTextDelegate(IndexToStringDelegate);
				this.ToDouble = new SeriesValueDelegate(ObjectToIndex);
			}			
		}

		#endregion


		#region Public Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual Series Arguments
		{
			get { return m_arguments; }
		}

		public Color Color
		{
			get { return m_colors.Color; }
			set
			{
				if (m_bHasDefaultColors)
				{
					this.m_colors = new SeriesColor(this.m_colors);
					m_bHasDefaultColors = false;
				}
				this.m_colors.Color = value;
				OnColorChanged();
				OnPropertyChanged(PropertyChangedFlags.LegendChange, "Color");
			}
		}

		bool ShouldSerializeColor()
		{
			return !this.m_bHasDefaultColors;
		}
		
		public Color SelectedColor
		{
			get { return m_colors.SelectedColor; }
			set
			{
				if (m_bHasDefaultColors)
				{
					this.m_colors = new SeriesColor(this.m_colors);
					m_bHasDefaultColors = false;
				}
				this.m_colors.SelectedColor = value;
				OnColorChanged();
				OnPropertyChanged(PropertyChangedFlags.SelectionChange, "SelectedColor");
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool ApplyForAutoRangeCalculation
		{
            get { return (m_flags & SeriesInternalFlags.UseForAxisAutoRange) != 0; }
			set
			{
                if (this.SetFlag(SeriesInternalFlags.UseForAxisAutoRange, value))
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "ApplyForAutoRangeCalculation");
			}
		}
				
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool IsSelectable
		{
            get { return (m_flags & SeriesInternalFlags.IsSelectable) != 0 && m_displayType != DisplayType.Arguments; }
			set
			{
                if (SetFlag(SeriesInternalFlags.IsSelectable, value))
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "IsSelectable");
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool IsSelected
		{
			get
			{
                return (m_flags & SeriesInternalFlags.AllSelected) == SeriesInternalFlags.AllSelected && m_displayType != DisplayType.Arguments;
			}
			set
			{
                if (SetFlag(SeriesInternalFlags.IsSelected, value))
				{
					this.m_selectedIndex = -1;
					OnPropertyChanged(PropertyChangedFlags.SelectionChange, "IsSelected");
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int SelectedIndex
		{
			get
			{
				return this.m_selectedIndex;
			}
			set
			{
				if (!this.IsSelectable)
					value = -1;
				if (this.m_selectedIndex != value)
				{
					this.m_selectedIndex = value;
					OnPropertyChanged(PropertyChangedFlags.SelectionChange, "SelectedIndex");
				}
			}
		}

		public object Tag
		{
			get { return m_tag; }
			set { m_tag = value; }
		}

		protected virtual bool ShouldSerializeTag()
		{
		    return this.m_tag != null;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ViewType ViewType
		{
			get { return m_viewType; }
			set
			{
                if (m_viewType == value)
                    return;

                m_view = null;
                m_viewType = value;
                OnPropertyChanged(PropertyChangedFlags.ViewTypeChange, "ViewType");
			}
		}

		protected virtual bool ShouldSerializeViewType()
		{
		    return m_viewType != ViewType.Column;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public SeriesView View
		{
			get
			{
				if (this.m_view == null)
					this.m_view = OnCreateView(this.m_viewType);

				return m_view;
			}
			set 
			{
				if (m_view != value)
				{
					m_view = value;
					m_viewType = ViewType.Custom;
					OnPropertyChanged(PropertyChangedFlags.ViewTypeChange, "View");
				}
			}
		}

        internal bool SetFlag(SeriesInternalFlags flag, bool bSet)
        {
            if (bSet)
            {
                if ((m_flags & flag) == flag)
                    return false;
                m_flags |= (flag);
                return true;
            }
            else
            {
                if ((m_flags & flag) == 0)
                    return false;
                m_flags &= ~flag;
                return true;
            }
        }

		[DefaultValue("")]
		public string LegendText
		{
			get { return !string.IsNullOrEmpty(this.m_legendText) ? (this.m_legendText) : (this is TableSeries ? "" : this.Name); }
			set
			{
				this.m_legendText = value;
				this.OnPropertyChanged(PropertyChangedFlags.LegendChange, "LegendText");
			}
		}

		protected virtual bool ShouldSerializeLegendText()
		{
		    return !string.IsNullOrEmpty(this.m_legendText);
		}

		public bool ShowInLegend
		{
            get { return (m_flags & SeriesInternalFlags.ShowInLegend) == SeriesInternalFlags.ShowInLegend; }
			set
			{
                if (SetFlag(SeriesInternalFlags.ShowInLegend, value))
                    OnPropertyChanged(PropertyChangedFlags.LegendChange, "ShowInLegend");
			}
		}

		protected virtual bool ShouldSerializeShowInLegend()
		{
            return !ShowInLegend && m_displayType != DisplayType.Arguments;
		}

		public bool IsVisible
		{
			get { return m_displayType != DisplayType.Hidden; }
		}

		public DisplayType DisplayType
		{
            get { return m_displayType; }
			set
			{
				if (m_displayType != value)
				{
					this.m_displayType = value;
					OnVisibleArgumentRangeChanged(m_visibleRange);
					OnPropertyChanged(PropertyChangedFlags.SeriesRoleChange, "DisplayType");
				}
			}
		}

		protected virtual bool ShouldSerializeRole()
		{
			return this.m_scaleType == ScaleType.String || m_scaleType == ScaleType.DateTime ? m_displayType != DisplayType.Arguments : m_displayType != DisplayType.PrimaryData;
		}

		[DefaultValue(false)]
		public bool IsSecondary
		{
			get { return m_displayType == DisplayType.SecondaryData; }
			set { DisplayType = value ? DisplayType.SecondaryData : DisplayType.PrimaryData; }
		}

		protected virtual bool ShouldSerializeIsSecondary()
		{
		    return m_displayType == DisplayType.SecondaryData;
		}

		//  give default colors
		internal virtual void SetOwner(UIChartBase chart)
		{
			this.m_chart = chart;
			if (this.m_chart != null && m_colors.IsEmpty)
			{
				m_bHasDefaultColors = true;
				this.m_colors = m_chart.GetDefaultColor();
				OnColorChanged();
				this.m_chart.Invalidate();
			}			
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PointLabels Labels
		{
			get
            {
                if (this.m_labels == null)
                    this.m_labels = OnCreateLabel();
                return this.m_labels;
            }
		}

		public void ResetLabels()
		{
			if (this.m_labels != null)
			{
				this.m_labels.Dispose();
				this.m_labels = null;
				OnPropertyChanged(PropertyChangedFlags.ViewChange, "Labels");
			}
		}

		protected virtual PointLabels OnCreateLabel()
		{
			return new PointLabels(this);
		}


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PointMarkers Markers
		{
			get
			{
				if (this.m_markers == null)
					this.m_markers = OnCreatePointMarker();
				return this.m_markers;
			}
		}

		public void ResetMarkers()
		{
			if (this.m_markers != null)
			{
				this.m_markers.Reset();
				OnPropertyChanged(PropertyChangedFlags.ViewChange, "Markers");
			}
		}

		protected virtual PointMarkers OnCreatePointMarker()
		{
			return new PointMarkers(this, MarkerType.Circle);
		}

		#endregion


		#region Events

		public event ChartDataChangedHandler DataSourceChanged;

		protected virtual void OnDataSourceChanged(object value, int count, bool bSrcUpdated)
		{
            if (m_displayType != DisplayType.Arguments)
            {
                this.m_visibleRange = ValueRange.NULL;
            }

            this.m_values = null;
            this.m_totalRange = ValueRange.NULL;
			this.m_firstVisibleIndex = -1;
			this.m_lastVisibleIndex = -2;

			if (this.m_view != null)
				m_view.OnVisibleArgumentRangeChanged();

			if (this.DataSourceChanged != null)
				DataSourceChanged(this, new ChartDataChangedEventArgs(bSrcUpdated));
		}

		public event ChartPropertyChangedHandler PropertyChanged;

		protected internal virtual void OnPropertyChanged(PropertyChangedFlags changeType, string propertyName)
		{
			if ((changeType & PropertyChangedFlags.ScaleTypeChange) == PropertyChangedFlags.ScaleTypeChange)
			{
				m_visibleRange = m_totalRange = ValueRange.NULL;
				this.m_firstVisibleIndex = -1;
				this.m_lastVisibleIndex = -2;
			}
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, new ChartPropertyChangedEventArgs(changeType, propertyName));
		}
		
		#endregion


		#region Label Format, Scale, Name

		[DefaultValue(ScaleType.Auto)]
		public ScaleType ScaleType
		{
            get { return m_scaleType; }
			set
			{
				if (m_scaleType != value)
				{
					if (m_actualScaleType != value)
						OnVisibleArgumentRangeChanged(m_visibleRange);

					this.m_scaleType = this.m_actualScaleType = value;
					if (this.m_dataSource != null && m_scaleType == ScaleType.Auto)
						this.m_actualScaleType = OnDetectAutoScale(m_dataSource);
					this.OnPropertyChanged(PropertyChangedFlags.ScaleTypeChange, "ScaleType");
				}
			}
		}

		protected virtual bool ShouldSerializeScaleType()
		{
		    return m_scaleType != ScaleType.Auto;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ScaleType ActualScaleType
		{
			get { return m_actualScaleType; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string Name
		{
            get { return string.IsNullOrEmpty(m_name) && this.Site != null ? this.Site.Name ?? "" : m_name; }
			set
			{
				m_name = value;
				if (string.IsNullOrEmpty(m_legendText) && this.ShowInLegend)
					OnPropertyChanged(PropertyChangedFlags.LegendChange, "LegendText");
			}
		}

		public string ValueFormat
		{
			get
			{
                if (m_valueFormat != null)
                    return m_valueFormat;
                else if (this.m_chart as UIChart != null)
                {
                    if (this.m_displayType == DisplayType.Arguments)
                        return OnEstimeteValueFormat(((UIChart)m_chart).AxisX);
                    else if (m_displayType == DisplayType.SecondaryData)
                        return OnEstimeteValueFormat(((UIChart)m_chart).AxisSecondaryY);
                    else 
                        return OnEstimeteValueFormat(((UIChart)m_chart).AxisY);
                }
                else
                    return "0";				
			}
			set
			{
				if (value == "")
					value = null;

				if (m_valueFormat != value)
				{
					m_valueFormat = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "ValueFormat");
				}					
			}
		}

		protected virtual bool ShouldSerializeValueFormat()
		{
		    return !string.IsNullOrEmpty(m_valueFormat);
		}

		protected internal virtual string OnEstimeteValueFormat(UIAxis axis)
		{
			switch (m_actualScaleType)
			{
				case ScaleType.Numeric:
					return axis.NumericOptions.CalculateFormat();
				case ScaleType.DateTime:
					return axis.DateTimeOptions.CalculateFormat(axis.MeasurementUnit);
				default:
					return OnEstimateAxisLabelFormat(axis);
			}
		}

		protected internal virtual string OnEstimateAxisLabelFormat(UIAxis axis)
		{
			return null;
		}

		SeriesTextDelegate m_GetText;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public SeriesTextDelegate GetText
		{
            get { return this.m_GetText; }
			set
			{
				m_GetText = value;
				if (value != null && GetValueLabel == new SeriesTextDelegate(GetDefaultValueLabel))
					m_GetValueLabel = value;
			}
		}
		internal SeriesTextDelegate m_GetValueLabel = new SeriesTextDelegate(GetDefaultValueLabel);
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public SeriesTextDelegate GetValueLabel
		{
			get { return this.m_GetValueLabel; }
			set
			{
				m_GetValueLabel = value;
				if (this.m_GetValueLabel == null)
				{
					this.m_GetValueLabel = m_GetText;
					if (this.m_GetValueLabel == null)
						this.m_GetValueLabel = new SeriesTextDelegate(GetDefaultValueLabel);
				}
			}
		}
		private static string GetDefaultValueLabel(double value, string format)
		{
			return value.ToString(format);
		}

		public virtual string ToString(int index)
		{
			if (index < 0 || index >= m_count)
				return "";

			double value = this.ToDouble(index);
			return value.ToString(m_valueFormat != null ? m_valueFormat : "F0");  
		}

		#endregion


		#region Data Source and Values

		public virtual object this[int index]
		{
            get { return this.m_dataSource is System.Collections.IList ? (this.m_dataSource as System.Collections.IList)[index] : null; }
			set
			{
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int Count
		{
            get { return this.m_count; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool IsSorted
		{
            get { return (m_flags & SeriesInternalFlags.IsSorted) != 0; }
			set
			{
                SetFlag(SeriesInternalFlags.IsSorted, value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool IsSortable
		{
            get { return (m_flags & SeriesInternalFlags.IsSortable) != 0; }
			set
			{
                SetFlag(SeriesInternalFlags.IsSortable, value);
			}
		}

		public void SetDataSource(object value, int count)
		{
            bool bInvalidate = value == this.m_dataSource && this.m_count > 0;
			m_flags = (SeriesInternalFlags)(((uint)m_flags)&(~1u));

			if (count < 0 && value is System.Collections.ICollection)
                count = ((System.Collections.ICollection)value).Count;

			m_actualScaleType = m_scaleType;
			if (m_actualScaleType == ScaleType.Auto)
				this.m_actualScaleType = OnDetectAutoScale(value);

			this.m_count = count;
			this.m_dataSource = value;
			this.OnDataSourceChanged(value, count, bInvalidate);
		}

		

		#endregion


		#region Number distribution and Indexing
		
		internal void SortValues()
		{			
            if (m_displayType == DisplayType.Arguments)
            {
                if ((m_flags & SeriesInternalFlags.SortFlags) == (SeriesInternalFlags.IsSortable))
                {
                    this.OnSortValues();
                    m_flags |= (SeriesInternalFlags.IsSorted);
                }
                
            }
		}

		private int FindIndex(double value, int startIdx, int count)
		{
			double val = 0;
			int iFirst = startIdx;
			int iEnd = count - 1;
			startIdx = iEnd;

			while (iFirst <= iEnd)
			{
				startIdx = iFirst + ((iEnd - iFirst) / 2);
				val = ToDouble(startIdx);

				if (value < val)
					iEnd = startIdx - 1;
				else if (value > val)
					iFirst = startIdx + 1;
				else
					return startIdx;
			}
			return startIdx < 0 ? 0 : (startIdx >= m_count ? m_count - 1 : startIdx);
		}

		private int FindRangeIndexes(ValueRange range, out int startIdx)
		{
			int iFirst = 0;
			int iEnd = m_count-1;
            startIdx = iEnd;

			if (m_count <= 0)
				return -1;

			double min = range.m_min;
			double max = range.m_max;

			double val;
			while (iFirst <= iEnd)
			{
				startIdx = iFirst + (iEnd - iFirst) / 2;
				val = ToDouble(startIdx);

				if (min < val)
					iEnd = startIdx - 1;
				else if (min > val)
					iFirst = startIdx + 1;
				else
					break;
			}

			iFirst = startIdx;
			iEnd = m_count - 1;
			int end = iEnd;
			while (iFirst <= iEnd)
			{
				end = iFirst + (iEnd - iFirst) / 2;
				val = ToDouble(end);

				if (max < val)
					iEnd = end - 1;
				else if (max > val)
					iFirst = end + 1;
				else
					break;
			}

			while (end < m_count - 1 && ToDouble(end + 1) <= max) 
			    end++;

			return end - startIdx + (end < m_count ? 1 : 0);
		}

		public int ToIndex(double value)
		{
			if (m_actualScaleType == ScaleType.String)
				return (int)value;

			if (m_count <= 0)
				return -1;

			if (m_actualScaleType == ScaleType.String)
				return (int)value;

			if (LastVisibleIndex>0 && value >= m_visibleRange.m_min && value <= m_visibleRange.m_max)
				return FindIndex(value, m_firstVisibleIndex, m_lastVisibleIndex + 1);
			else
				return FindIndex(value, 0, m_count);
		}

		public virtual int ArgumentRangeToIndexRange(ValueRange argumentRange, out int itemCount)
		{
			if (argumentRange.Range <= 0 || m_count <= 0)
			{
				itemCount = 0;
				return -1;
			}

			int start, end;
			if (m_arguments == null || m_arguments.ActualScaleType == ScaleType.String)
			{
				start = (int)argumentRange.m_min;
				end = (int)argumentRange.m_max;
				if (start >= m_count)
				{
					itemCount = 0;
					return -1;
				}
				if (start < 0)
					start = 0;
				if (end >= m_count)
					end = m_count - 1;
				itemCount = end - start + 1;
				return start;
			}
			else
			{
				int firstIndex = (int)argumentRange.m_min;
				itemCount = (int)argumentRange.Range + 1;
				if (m_count > 1)
				{
					SortValues();
					itemCount = m_arguments.FindRangeIndexes(argumentRange, out firstIndex);
				}
				if (firstIndex < 0)
					firstIndex = 0;
				if (firstIndex + itemCount > m_count)
					itemCount = m_count - firstIndex;
				if (itemCount < 0)
					itemCount = 0;
				return firstIndex;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ValueRange TotalRange
		{
			get {
                if (this.m_count <= 0)
                    return ValueRange.NULL;

                if (m_totalRange.IsNULL)
                {                    
                    if (this.m_displayType == DisplayType.Arguments && this.m_actualScaleType == ScaleType.String)
                            return m_totalRange = new ValueRange(0, this.m_count);
                    
                    if (this.m_displayType == DisplayType.Arguments && this.m_actualScaleType == ScaleType.DateTime)
                            return m_totalRange = new ValueRange(ToDouble(0), ToDouble(this.m_count - 1));
                    
                    SortValues();
                    this.m_totalRange = OnCalculateRange(0, this.m_count - 1);
                }
                return this.m_totalRange;				
			}
		}

		protected virtual ValueRange OnCalculateRange(DateTime timeFrom, DateTime timeTo)
		{
            int first = FirstVisibleIndex;
            if (first < 0)
                return ValueRange.NULL;
            return OnCalculateRange(first, m_lastVisibleIndex);
		}

		protected virtual ValueRange OnCalculateRange(double startValue, double endValue)
		{
            int first = FirstVisibleIndex;
            if (first < 0)
                return ValueRange.NULL;
            return OnCalculateRange(first, m_lastVisibleIndex);
		}

		protected virtual ValueRange OnCalculateRange(int startIdx, int endIdx)
		{
			if (CalculateNumericRange != null)
				return CalculateNumericRange(startIdx, endIdx - startIdx + 1);

            if ((m_flags & SeriesInternalFlags.SortFlags) == (SeriesInternalFlags.SortFlags))
            {
                return new ValueRange(ToDouble(startIdx), ToDouble(endIdx));
            }

            if (startIdx >= this.m_count)
				return ValueRange.NULL;

			if (endIdx >= this.m_count)
				endIdx = this.m_count - 1;

			ValueRange ret;
			ret.m_max = ret.m_min = this.ToDouble(startIdx);

			double value;
            for (int i = startIdx + 1; i <= endIdx; i++)
			{
					value = this.ToDouble(i);
					if (value > ret.m_max)
						ret.m_max = value;
					if (value < ret.m_min)
						ret.m_min = value;
			}
			return ret;
		}

		protected virtual SeriesView OnCreateView(ViewType type)
		{
			switch (type)
			{
				case ViewType.Empty:
					return new SeriesView(this);

				case ViewType.Line:
					return new XYLineView(this);

				case ViewType.StepLine:
					return new XYStepLineView(this);

				case ViewType.Column:
					return new ColumnView(this);
                
				case ViewType.TrendBar:
					return new TrendBarView(this);

				case ViewType.StackedBar:
					if (this is TableSeries)
						return new StackedBarView(this);
					return new ColumnView(this);

				case ViewType.FullStackedBar:
					if (this is TableSeries)
						return new FullStackedBarView(this);
					else
						return new ColumnView(this);

				case ViewType.Candlesticks:
					return new CandlesticksView(this, CandlestickType.Candlesticks);

				case ViewType.FinancialBars:
					return new CandlesticksView(this, CandlestickType.OHLC_Bars);

				case ViewType.FinancialLine:
					return new CandlesticksView(this, CandlestickType.Line);

				case ViewType.HeikenAshi:
					return new CandlesticksView(this, CandlestickType.HeikenAshi);
			}
			return null;
		}

		protected virtual void OnSortValues()
		{

		}

		protected virtual ScaleType OnDetectAutoScale(object dataSource)
		{
			System.Collections.IList list = dataSource as System.Collections.IList;
			if (list != null && list.Count > 0)
			{
				object firstItem = list[0];
				if (firstItem is string)
				{
					ToDouble = new SeriesValueDelegate(ListIndexToDouble);
					GetText = new SeriesTextDelegate(ListObjectAsText);
					return ScaleType.String;
				}
				else if (firstItem is DateTime)
				{
					ToDouble = new SeriesValueDelegate(ListDateTimeToDouble);
					GetText = new SeriesTextDelegate(DateTimeToStringDelegate);
					return ScaleType.DateTime;
				}
			}
            GetText = new SeriesTextDelegate(NumberToStringDelegate);
        	ToDouble = new SeriesValueDelegate(NumericObjectToDouble);
			return ScaleType.Numeric;
		}

		// if some default values depend on serie colors
		protected internal virtual void OnColorChanged()
		{
			if (this.m_colors.Color.A != 0)
			{
				if (m_view != null)
					m_view.OnSeriesColorChanged(this.m_colors);
				if (this.m_markers != null)
					m_markers.OnSeriesColorChanged(this.m_colors);
				if (this.m_labels != null)
					m_labels.OnSeriesColorChanged(this.m_colors);
			}
		}
		#endregion


		#region Visibility and View

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public double[] VisibleValues
		{
			get
			{
				if (m_values == null)
				{
					int iFirst = this.FirstVisibleIndex;
					int iLast = this.LastVisibleIndex;

					if (iFirst <= iLast)
					{
						int size = iLast - iFirst + 1;
						int j = 0;

						
						m_values = new double[size];

						while (iFirst <= iLast)
							m_values[j++] = ToDouble(iFirst++);
					}
				}
				
				return this.m_values;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ValueRange VisibleRange
		{
			get
			{
                if (m_visibleRange.IsNULL && m_count > 0 && m_displayType != DisplayType.Arguments && m_arguments != null)
				{
					ValueRange argRange = m_arguments.VisibleRange;

					if (m_arguments.ActualScaleType == ScaleType.DateTime)
					{
						DateTime d1 = Helper.NullDateTime.AddSeconds(argRange.m_min);
						DateTime d2 = Helper.NullDateTime.AddSeconds(argRange.m_max);
						SortValues();
						m_visibleRange = OnCalculateRange(d1, d2);
					}
					else if (m_arguments.ActualScaleType == ScaleType.Numeric)
					{
						SortValues();
						m_visibleRange = OnCalculateRange(argRange.m_min, argRange.m_max);
					}
					else
					{
						int start = (int)argRange.m_min;
						int end = (int)argRange.m_max;
						if (start < 0)
							start = 0;
						if (end >= m_count)
							end = m_count - 1;
						m_visibleRange = OnCalculateRange(start, end);
					}
				}
				return m_visibleRange;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int FirstVisibleIndex
		{
			get
			{
				if (this.m_count <= 0)
					return -1;

				if (this.m_lastVisibleIndex < 0 && this.m_arguments != null)
				{
					int cnt;
					m_firstVisibleIndex = ArgumentRangeToIndexRange(this.m_arguments.VisibleRange, out cnt);
					if (m_firstVisibleIndex < 0)
					{
						m_lastVisibleIndex = -2;
					}
					else
					{
						m_lastVisibleIndex = m_firstVisibleIndex + cnt - 1;
						if (m_lastVisibleIndex >= m_count)
							m_lastVisibleIndex = (int)m_count;
					}
				}
				return m_firstVisibleIndex;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int LastVisibleIndex
		{
			get
			{
                if (this.m_count <= 0)
                    return -2;
                
                if (this.m_lastVisibleIndex < 0)
                    this.m_firstVisibleIndex = this.FirstVisibleIndex;
                
                return this.m_lastVisibleIndex;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int VisibleCount
		{
			get
			{
				int last = this.LastVisibleIndex;
				return last < 0 ? 0 : last - m_firstVisibleIndex + 1;
			}
		}



		internal void SetArguments(Series arguments)
		{
            if (this.m_displayType == DisplayType.Arguments)
            {
                this.m_arguments = this;
                return;
            }
			
			TableSeries tb = this as TableSeries;
			if (tb != null)
			{
				if (tb.m_ownArguments != null)
				{
					arguments = tb.m_ownArguments;
				}
				if (tb.Column != null)
				{
					tb.Column.SetArguments(arguments);
				}
			}

			this.m_arguments = arguments;			
		}

		protected internal virtual void OnVisibleArgumentRangeChanged(ValueRange argumentRange)
		{
			if (this.m_displayType == DisplayType.Arguments)
				this.m_visibleRange = argumentRange;
			else
				this.m_visibleRange = ValueRange.NULL;

			this.m_firstVisibleIndex = -1;
			this.m_lastVisibleIndex = -2;
			
			this.m_values = null;		// dependend on arguments -> have to recalc

			if (this.m_view != null)
				this.m_view.OnVisibleArgumentRangeChanged();
		}

		#endregion


		#region Painting

		public event UIChartPaintEventArgsHandler Paint;

		protected internal virtual void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea, int pointShift, int pointWidth)
		{
            if (m_count <= 0)
                return;

			SeriesView view = this.View;
            if (view == null)
                return;

			Point origin = chartArea.Location;
			int iMarker = this.m_selectedIndex;
			view.m_origin = origin;
			view.Initialize(e, pointShift, pointWidth);

			if (iMarker >= 0)
			{
				int firstArg = this.m_arguments.FirstVisibleIndex;
				if (firstArg <= iMarker && iMarker <= this.m_arguments.LastVisibleIndex)
					iMarker -= firstArg;
				else
					iMarker = -1;
			}

			if (this.Paint == null || !this.Paint(this, e, chartArea, pointShift, pointWidth))
				view.OnPaint(e, chartArea);

            if (Labels.DisplayType != PointDisplayType.Invisible)
			    view.OnPaintPointLabels(e, chartArea, m_labels);

            if (Markers.DisplayType != PointDisplayType.Invisible)
			{
				if (this.m_markers.DisplayType == PointDisplayType.VisibleForAllPoints || IsSelected)
				{
					this.m_markers.OnPaint(e.Graphics, view.Points, iMarker);
				}
				else if (iMarker >= 0 && iMarker < view.Points.Length)
					this.m_markers.DrawMarker(e.Graphics, view.Points[iMarker], true);
			}
		}

		#endregion


		#region User Interaction

		internal virtual bool Select(Point p)
		{
			if (IsVisible && IsSelectable)
			{
				if (this.m_view != null)
				{
					int iSel = m_view.HitTest(p);
					if (this.m_selectedIndex == iSel)
						iSel = -1;
					this.SelectedIndex = iSel;
					return iSel >= 0;
				}
			}
			return false;
		}

		protected internal virtual void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			this.View.ScaleElement(factor, specified);

			if (m_markers != null)
				m_markers.ScaleElement(factor, specified);

			if (m_labels != null)
				m_labels.ScaleElement(factor, specified);
		}

		#endregion

		#region Each Series implements provides specific conversion method

		internal double ListIndexToDouble(int index)
		{
			return index;
		}

		internal string ListObjectAsText(double value, string format)
		{
		    System.Collections.IList list = m_dataSource as System.Collections.IList;
		    int index = (int)value;
		    string s = list != null && index >= 0 && index < list.Count ? list[index] as string : null;
		    return string.Format(format, s);
		}

		internal double ListDateTimeToDouble(int index)
		{
			DateTime date = (DateTime)((System.Collections.IList)m_dataSource)[index];
			return (date - Helper.NullDateTime).TotalSeconds;
		}

		internal double ObjectToIndex(int index)
		{
			return index;
		}

		private double GetListValue(int index)
		{
			return Convert.ToDouble(((System.Collections.IList)m_dataSource)[index]);
		}

		protected string DateTimeToStringDelegate(double seconds, string format)
		{
			return Helper.NullDateTime.AddSeconds(seconds).ToString(format);
		}

		protected string IndexToStringDelegate(double value, string format)
		{
			return ((int)value).ToString(format);
		}

		protected string NumberToStringDelegate(double value, string format)
		{
			return value.ToString(format);
		}

		private double DateTimeObjectToDouble(int index)
		{
		    System.Collections.IList list = this.m_dataSource as System.Collections.IList;
		    if (list != null && list[index] is DateTime)
		    {
		        DateTime date = (DateTime) list[index];
		        return (date - Helper.NullDateTime).TotalSeconds;
		    }
		    return 0;
		}

		internal double NumericObjectToDouble(int index)
		{
		    System.Collections.IList list = this.m_dataSource as System.Collections.IList;
			if (list != null)
				return Convert.ToDouble(list[index]);
			
			return 0;
		}
		#endregion
	}
}
