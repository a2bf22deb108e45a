// UIPieChart.cs

using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using Renvaren.UIElements;
using Renvaren.Drawing;
using System.Windows.Forms;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Class to draw UIPieChart.
	/// </summary>
	public class UIPieChart : UIChartBase
	{
		private PieChartLabels m_labels;
		private int m_seriesRow = 0;
		private Pen m_border;
		private float m_pieHole = 0.0f;
		private NumericOptions m_numericOptions;
		private PieDrawLabels m_drawLabels;
		private PieItems m_drawItems;
		private Point m_center;
		private int m_R; // outside radius
		private int m_R0; // inside radius
		internal double StartingRadian = Math.PI / 2;
		private int m_startingAngle = 90;
		private PieDirection m_direction = PieDirection.Clockwise;
		private int m_selectionShift = 20;
		private string m_legendStringFormat = "{0}: {1}";

		/// <summary>
		/// Create an instance of chart.
		/// </summary>
		public UIPieChart()
		{
			m_labels = new PieChartLabels(m_dataTable);
			m_border = new Pen(Color.LightGray);
			m_numericOptions = new NumericOptions();
			m_numericOptions.PropertyChanged += new ChartPropertyChangedHandler(OnNumericOptionsPropertyChanged);
		}

		/// <summary>
		/// Dispose unmanaged resources.
		/// </summary>		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_numericOptions.PropertyChanged -= new ChartPropertyChangedHandler(OnNumericOptionsPropertyChanged);
				if (m_labels != null)
				{
					m_labels.Dispose();
					m_labels = null;
				}
				m_drawItems = null;
				if (m_border != null)
					m_border.Dispose();
			}
			base.Dispose (disposing);
		}

		/// <summary>
		/// Handles the <see cref="NumericOptions.PropertyChanged"/> event
		/// </summary>
		private void OnNumericOptionsPropertyChanged(object sender, ChartPropertyChangedEventArgs e)
		{
			OnPropertyChanged(e.Flags, e.PropertyName);
		}

		// initial default behaviour of the element
		internal override ElementInternalFlags DefaultFlags()
		{
			return ElementInternalFlags.SelectOnLeftClick | ElementInternalFlags.SkipParentPaint;
		}
			
		#region public properties

		/// <summary>
		/// You can use this property for binding to table column or for adding new items:
		/// chartWithPie.DataSource = new int[]{ 1, 2, 3, 4, 5 };
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Series Arguments { get { return m_dataTable.Arguments; } }

		/// <summary>
		/// Gets the labels object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PieChartLabels Labels { get { return m_labels; } }

		/// <summary>
		/// Gets or sets the priority row for pie chart.
		/// </summary>
		public int SeriesRow
		{
			get { return m_seriesRow; }  
			set 
			{
				if (m_seriesRow != value)
				{
					m_seriesRow = value;
					m_drawItems = null;
					OnDataSourceChanged(m_series, new ChartDataChangedEventArgs(false));
				}
			}
		}

		/// <summary>
		/// Gets or sets the starting angle for first value (90 for default).
		/// </summary>
		public int StartingAngle
		{
			get { return m_startingAngle; }  
			set 
			{
				value %= 360;
				if (value < 0)
					value += 360;
				if (m_startingAngle != value)
				{
					m_startingAngle = value;
					StartingRadian = ((double)value / 180) * Math.PI;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "StartingAngle");
				}
			}
		}

		/// <summary>
		/// Gets or sets the drawing direction for pie chart (Clockwise for default).
		/// </summary>
		public PieDirection Direction
		{
			get { return m_direction; }  
			set 
			{
				if (m_direction != value)
				{
					m_direction = value;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "Direction");
				}
			}
		}

		private bool ShouldSerializeDirection()
		{
			return m_direction != PieDirection.Clockwise;
		}

		/// <summary>
		/// Gets or sets the border color for pie (DarkGray for default).
		/// </summary>
		[DefaultValue("DarkGray")]
		public Color PieBorder 
		{
			get { return m_border.Color; }  
			set 
			{
				if (m_border.Color != value)
				{
					m_border.Color = value;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "PieBorder");
				}
			}
		}

		/// <summary>
		/// Gets or sets the border thickness for pie (1 for default).
		/// </summary>
		[DefaultValue("1")]
		public int PieBorderThickness
		{
			get { return (int)m_border.Width; }  
			set 
			{
				if (m_border.Width != value)
				{
					m_border.Width = (float)value;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "PieBorderThickness");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the radius of the hole in the center of the pie.
		/// Values range from 0 (from middle hole) to 1 (relative hole).
		/// </summary>
		[DefaultValue("0")]
		public float PieHole
		{
			get { return m_pieHole; }  
			set 
			{
				if (value < 0 || value >= 1)
					throw new ArgumentOutOfRangeException("PieHole", string.Format("Value of '{0}' is not valid for 'PieHole'. 'PieHole' must be higher or equal 0 and less then 1.", value));
				if (m_pieHole != value)
				{
					m_pieHole = value;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "PieHole");
				}
			}
		}

		/// <summary>
		/// Gets or sets the shift of selected item from center.
		/// </summary>
		[DefaultValue("20")]
		public int SelectionShift
		{
			get { return m_selectionShift; }  
			set 
			{
				if (m_selectionShift != value)
				{
					m_selectionShift = value;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "SelectionShift");
				}
			}
		}
	
		/// <summary>
		/// LegendStringFormat specifes how each legend item is formatted.
		/// Use {0} to format series LegendText property ("Sum" used as legend text if not set).
		/// Use {1} to format the value in the series.
		/// </summary>
		/// <remarks>Default is "{0}: {1}".</remarks>
		public string LegendStringFormat
		{
			get { return m_legendStringFormat; }
			set
			{
				if (m_legendStringFormat != value)
				{
					m_legendStringFormat = value;
					SetPropertyChange(PropertyChangedFlags.LegendChange, "LegendStringFormat");
				}
			}
		}
		/// <summary>
		/// Gets the <see cref="NumericOptions"/>.
		/// </summary>
		public NumericOptions NumericOptions
		{
			get { return m_numericOptions; }
		}

		#endregion

		#region overrides

		/// <override/>	
		protected override UILegend CreateLegendControl()
		{
			return new UILegend(LegendAlign.OverTheChartControl, 1, HorizontalAlignment = HAlignment.Right, 
				VerticalAlignment = VAlignment.Top);
		}

		/// <override/>
		protected internal override void OnLegendLayoutChanged()
		{
			RecalculateLayout();
		}

		/// <override/>
		protected override void OnLayoutChanged(EventArgs e)
		{
			m_drawItems = null; // recreate
			base.OnLayoutChanged (e);
		}

		/// <override/>	
		protected override void OnDataSourceChanged(object sender, ChartDataChangedEventArgs e)
		{
			m_drawItems = null; // recreate
			if (m_legend != null)
				m_legend.SetAutoSizeInvalid();
			UpdateLayout();
		}

		/// <override/>
		protected internal override void OnSeriesAdded(Series series)
		{
			if (series is TableSeries)
				throw new ArgumentException("Invalid series type. UIPieChart can't contain TableSeries.");
			series.SetOwner(this);
			m_drawItems = null;
		}

		/// <override/>
		protected override void OnSeriesPropertyChanged(object sender, ChartPropertyChangedEventArgs e)
		{
			PropertyChangedFlags change = e.Flags;
			if ((change & PropertyChangedFlags.SelectionChange) != PropertyChangedFlags.SelectionChange)
				m_drawItems = null;
			if ((change & PropertyChangedFlags.MeasurementUnitChange) == PropertyChangedFlags.MeasurementUnitChange)
				change |= PropertyChangedFlags.LegendChange;
			if ((change & PropertyChangedFlags.LegendChange) == PropertyChangedFlags.LegendChange)
			{
				if (m_legend != null)
					m_legend.SetAutoSizeInvalid();
			}
			if ((change & PropertyChangedFlags.LayoutChange) == PropertyChangedFlags.LayoutChange)
				UpdateLayout();
			else if ((change & PropertyChangedFlags.ViewChange) != 0)
				Invalidate();
		}

		/// <override/>
		protected override void OnPropertyChanged(PropertyChangedFlags change, string propertyName)
		{
			m_drawItems = null; // recreate
			base.OnPropertyChanged(change, propertyName);
			if ((change & PropertyChangedFlags.MeasurementUnitChange) == PropertyChangedFlags.MeasurementUnitChange)
				change |= PropertyChangedFlags.LegendChange;
			if ((change & PropertyChangedFlags.LegendChange) == PropertyChangedFlags.LegendChange && m_legend != null)
				m_legend.SetAutoSizeInvalid();
			if ((change & PropertyChangedFlags.LayoutChange) == PropertyChangedFlags.LayoutChange)
				UpdateLayout();
			else if ((change & PropertyChangedFlags.ViewChange) != 0)
				Invalidate();
		}

		/// <summary>
		/// Gets the legend string from the series and the value at the index.
		/// </summary>
		/// <param name="series">The series for the legend.</param>
		/// <param name="index">The index in the <paramref name="series"/>.</param>
		/// <returns>The legend string.</returns>
		public virtual string LegendText(Series series, int index)
		{
			if (series == null)
				return "";

			Series arguments;
			if (index < 0 || (arguments = m_dataTable.Arguments) == null || index >= arguments.Count)
				return series.LegendText;

			string value = arguments.ToString(index);
			return string.Format(m_legendStringFormat, series.LegendText, value);
		}

		/// <override/>
		public override List<LegendItem> GetLegentItems()
		{
			if (m_drawItems == null)
			{
				m_drawLabels = null;
				m_drawItems = new PieItems(this, m_dataTable, m_seriesRow);
				m_numericOptions.CalculateMeasurementUnits(m_drawItems.m_sum);
			}
			int len = m_drawItems.Count;
			if (len > 0)
			{
				List<LegendItem> legendItems = new List<LegendItem>();
				int row = m_seriesRow;
				if (row < 0)
					row = 0;
				else if (row >= m_dataTable.Columns)
					row = m_dataTable.Columns - 1;
				for (int i = 0; i < len; i++)
				{
					DrawItem item = m_drawItems[i];
					Series s = item.Series;
					double val = item.Value;

					LegendItem legItem = new LegendItem(s, LegendText(s, row), s.Color);
					legendItems.Add(legItem);
				}
				if (legendItems.Count > 0)
					return legendItems;
			}
			return null;
		}
		
		/// <override/>
		protected override void OnResize(Size newCtrlSize)
		{
			m_drawItems = null;
			base.OnResize (newCtrlSize);
		}

		#endregion

		#region Drawing

		private void CalculateChartArea(ref Rectangle chartArea, ref Rectangle legendArea)
		{
			Rectangle ctrlArea = chartArea;
			// reduce chart area for legend (for normal align we don't need this)
			if (m_legend != null && m_legend.Visible)
			{
				legendArea = chartArea;
				if (m_legend.Align == LegendAlign.OutOfChartArea && !m_legend.Size.IsEmpty)
				{
					Thickness borders = new Thickness(ChartBorder);
					VAlignment vAlignment = m_legend.VerticalAlignment;
					HAlignment hAlignment = m_legend.HorizontalAlignment;
					if (vAlignment == VAlignment.Top)
						borders.Top += m_legend.Height + m_legend.Margin.Vertical;
					else if (vAlignment == VAlignment.Bottom)
						borders.Bottom += m_legend.Height + m_legend.Margin.Vertical;
					if (vAlignment != VAlignment.Top && vAlignment != VAlignment.Bottom) 
					{
						if (hAlignment == HAlignment.Left)
							borders.Left += m_legend.Width + m_legend.Margin.Horizontal;
						else if (hAlignment == HAlignment.Right)
							borders.Right += m_legend.Width + m_legend.Margin.Horizontal;
					}
					chartArea = borders.Apply(chartArea);
				}
			}
			// correct the position and size of chart area for title
			if (!string.IsNullOrEmpty(Text))
			{
				Alignment align = TextAlignment;
				int h = FontHeight + m_titlePadding.Vertical;
				if (align >= Alignment.TopLeft) // top
				{
					if (chartArea.Top - ctrlArea.Top < h)
					{
						chartArea.Y = ctrlArea.Y + h;
						chartArea.Height -= h;
					}
				}
				else if (align >= Alignment.BottomLeft) // bottom
				{
					if (ctrlArea.Bottom - chartArea.Bottom < h)
						chartArea.Height -= h;
				}
			}
		}

		/// <override/>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Graphics g = e.Graphics;
			Point pos = rect.Location;	// save the original topleft
			string title = Text;
			m_chartArea = rect; // set client area

			if (m_drawItems == null)
			{
				m_drawLabels = null;
				m_drawItems = new PieItems(this, m_dataTable, m_seriesRow);
				m_numericOptions.CalculateMeasurementUnits(m_drawItems.m_sum);
			}
			if (m_drawItems.Count > 0)
			{
				Rectangle legendArea = Rectangle.Empty;
				int shift = (m_drawItems.Circles > 1 ? 0 : m_selectionShift);

				CalculateChartArea(ref m_chartArea, ref legendArea); // correct the chart-area for the legend
				m_center = new Point(m_chartArea.Width/2, m_chartArea.Height/2);
				m_R = Math.Min(m_center.X, m_center.Y);
				if (m_dataTable.IsSelectable)
					m_R -= shift;
				if (m_labels.DisplayType == PointDisplayType.Invisible)
					m_drawLabels = null;
				else if (m_drawLabels == null)
					m_drawLabels = new PieDrawLabels(this, m_labels, m_R);

				if (m_drawLabels != null)
				{
					int orad = m_drawLabels.SetLabels(g, m_chartArea, m_drawItems, m_center.X, m_center.Y, 
						m_R + 1, // explicit external circle radius for better drawing with antialias enabled (SetSmoothingMode)
						shift);
					if (m_R != orad)
						m_R = orad;
				}
				m_R -= (int)m_border.Width;
				m_R0 = (m_pieHole > 0 && m_pieHole < 1 ? (int)(m_R * m_pieHole + 0.5) : 0);

				// complex outer area (border with ChartArea and gradients)
				if (!UIBrushBase.IsNull(m_chartAreaBackground))
				{
					Rectangle r = m_chartArea;
					r.Inflate(ChartBorder, ChartBorder);
					m_chartAreaBackground.Draw.Invoke(e, r);
				}
				// add new origin for pie drawing
				Point p = m_center;
				p.Offset(m_chartArea.X, m_chartArea.Y);
				m_drawItems.Draw(e, m_dataTable, p, (m_border.Width > 0 ? m_border : null),
					m_R, m_R0, shift, m_drawLabels, m_labels.DisplayType);
				if (legendArea.Width > 0)
				{
					Point lp = m_legend.CalculatePosition(legendArea);
					m_legend.DrawElement(e, lp);
				}
			}
			if (!string.IsNullOrEmpty(title))
			{
				Rectangle r2 = m_titlePadding.ToRectangle(rect);
				GraphicsEx.DrawAlignedString(g, title, Font, ActualDrawObjects.ForeBrush, ActualDrawObjects.ShadowForeBrush,
					r2, TextAlignment, DrawStringOptions.NonCarret); // top, bottom
			}
			m_chartArea.Offset(-pos.X, -pos.Y);
		}		

		/// <override/>
		protected override int HitTest(Point p, out Series selectedSeries)
		{
			selectedSeries = null;
			if (m_drawItems != null && m_drawItems.Count > 0)
			{
				Point pos = ChartArea.Location;
				pos.Offset(m_center.X, m_center.Y);
				return m_drawItems.HitTest(this, p, out selectedSeries, pos);
			}
			return -1;
		}

		/// <summary>
		/// Gets the text at the pos.
		/// </summary>
		/// <param name="p">Position of mouse cursor.</param>
		/// <returns>Returns the text of the selected pie or empty string.</returns>
		public virtual string GetTextAtPos(Point p)
		{
			Series selectedSeries;
			int index = HitTest(p, out selectedSeries);
			if (index < 0)
				return "";
			Series args = m_dataTable.Arguments;
			if (args != null && index < args.Count)
				return args.ToString(index);
			return (index + 1).ToString();
		}

		/// <override/>
		protected internal override void OnClick(UIMouseEventArgs e)
		{
			if (m_series != null)
			{
				Series barSeries;
				int index = HitTest(e.Location, out barSeries); // old or new bar
				for (int i = 0; i < m_dataTable.Columns; i++)
				{
					Series ser = m_dataTable.Column[i];
					if (ser != barSeries || ser.SelectedIndex == index)  // is old series or the item is the same
						ser.SelectedIndex = -1; // no selection
					else
						ser.SelectedIndex = index;
				}
			}
			base.OnClick(e);
		}

		#endregion
	}
}
