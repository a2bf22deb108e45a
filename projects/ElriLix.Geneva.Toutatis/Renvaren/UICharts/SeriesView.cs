using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	/// <summary>
	/// How a series is drawn. The base view turns the visible values into pixel points (Points, one a
	/// visible argument: X from the argument axis plus the point shift, Y from the value axis), draws them as
	/// dots, draws their value labels and finds the point under a tap. Derived views (line, column,
	/// candlesticks) draw the points their own way. Series indexes are turned into Points indexes by
	/// subtracting <see cref="YFirstSeriesIndex"/>.
	/// </summary>
	public class SeriesView : IDisposable
	{
		protected internal Series m_series;
		protected internal Point m_origin;
		protected internal Rectangle m_chartArea;
		protected internal Point[] m_points;
		protected internal int m_pointShift;
		protected internal int m_pointWidth;
		/// <summary>How far (pixels) from a point a tap still hits it.</summary>
		protected internal int m_hitDelta = 6;
		/// <summary>True when the views of a group share the space of one point (columns side by side).</summary>
		protected internal bool m_bSharePointSpace;
		protected internal int m_defaultLabelAngle;
		protected internal int m_defaultPointDistance = 4;
		protected internal PointLocation m_defaultPointLocation = PointLocation.Default;
		/// <summary>Offset of a value label from its point.</summary>
		protected internal int x_offset, y_offset;
		UIAxis m_axisX, m_axisY;
		int m_firstIndex;

		public SeriesView(Series series)
		{
			m_series = series;
			// A view made after its series got its colours (views are made when first drawn) takes them now.
			if (series != null && !SeriesColor.IsNullOrEmpty(series.m_colors))
				OnSeriesColorChanged(series.m_colors);
		}

		public virtual void Dispose()
		{
			m_points = null;
		}

		/// <summary>The series drawn.</summary>
		public Series Series { get { return m_series; } }

		/// <summary>The series that holds the arguments of the drawn series.</summary>
		protected internal Series m_arguments { get { return m_series.m_arguments ?? m_series; } }

		protected Series Arguments { get { return m_arguments; } }

		/// <summary>Where points stand against the tickmarks: the value set by the chart, else the view's default.</summary>
		public PointLocation PointLocation
		{
			get { return m_defaultPointLocation != PointLocation.Default ? m_defaultPointLocation : DefaultPointLocation(); }
		}

		protected virtual PointLocation DefaultPointLocation()
		{
			return PointLocation.OnTickmark;
		}

		/// <summary>The pixel points of the visible values (null before the first paint).</summary>
		public Point[] Points { get { return m_points; } }

		/// <summary>The width in pixels of the space of one point.</summary>
		public int PointWidth { get { return m_pointWidth; } }

		/// <summary>The series index of Points[0].</summary>
		protected int YFirstSeriesIndex { get { return m_firstIndex; } }

		protected void SetX(UIAxis axis) { m_axisX = axis; }
		protected void SetY(UIAxis axis) { m_axisY = axis; }

		/// <summary>Takes the axes, the point shift and width and the chart area of this paint, and works out Points.</summary>
		protected internal virtual void Initialize(UIChartPaintEventArgs e, int pointShift, int pointWidth)
		{
			m_axisX = e.AxisX;
			m_axisY = e.AxisY;
			m_pointShift = pointShift;
			m_pointWidth = pointWidth;
			m_chartArea = e.Chart.ChartArea;
			y_offset = m_series.Labels.PointDistance;
			int first = m_series.FirstVisibleIndex;
			int last = Math.Min(m_series.LastVisibleIndex, m_series.Count - 1);
			Series arguments = m_arguments;
			if (arguments != m_series && arguments.Count > 0 && arguments.m_displayType == DisplayType.Arguments && !arguments.IsEmpty)
				last = Math.Min(last, arguments.Count - 1);
			if (first < 0 || last < first)
			{
				m_firstIndex = 0;
				m_points = new Point[0];
				return;
			}
			m_firstIndex = first;
			m_points = OnCalculatePoints(first, first, last - first + 1);
		}

		/// <summary>The pixel points of count values from firstValueIndex, at the arguments from firstArgumentIndex.</summary>
		protected virtual Point[] OnCalculatePoints(int firstArgumentIndex, int firstValueIndex, int count)
		{
			Point[] points = new Point[count];
			for (int i = 0; i < count; i++)
				points[i] = new Point(ArgumentToPixelX(firstArgumentIndex + i), ValueToPixelY(m_series.ToDouble(firstValueIndex + i)));
			return points;
		}

		/// <summary>The X pixel of the argument at a series index.</summary>
		protected int ArgumentToPixelX(int index)
		{
			Series arguments = m_arguments;
			double value = arguments != m_series && index < arguments.Count ? arguments.ToDouble(index) : index;
			return m_axisX.ValueToPixelPosition(value) + m_pointShift;
		}

		/// <summary>The X pixel of a date-time argument (seconds after <see cref="Helper.NullDateTime"/>).</summary>
		protected int ArgumentToPixelX(uint time)
		{
			return m_axisX.ValueToPixelPosition(time) + m_pointShift;
		}

		protected int ArgumentByIndexToPixelX(int index)
		{
			return ArgumentToPixelX(index);
		}

		/// <summary>The Y pixel of a value.</summary>
		protected int ValueToPixelY(double value)
		{
			return m_axisY.ValueToPixelPosition(value);
		}

		protected int ValueByIndexToPixelY(int index)
		{
			return ValueToPixelY(m_series.ToDouble(index));
		}

		protected Point ValueToPoint(int index)
		{
			return new Point(ArgumentByIndexToPixelX(index), ValueByIndexToPixelY(index));
		}

		/// <summary>The Points index of the selected value, or -1.</summary>
		protected int GetViewSelection()
		{
			int i = m_series.SelectedIndex - m_firstIndex;
			return m_points != null && i >= 0 && i < m_points.Length ? i : -1;
		}

		protected void OnPropertyChanged(PropertyChangedFlags flags, string propertyName)
		{
			m_series.OnPropertyChanged(flags, propertyName);
		}

		/// <summary>Forgets the points when the visible arguments change.</summary>
		protected internal virtual void OnVisibleArgumentRangeChanged()
		{
			m_points = null;
		}

		protected internal virtual void OnSeriesColorChanged(SeriesColor colors)
		{
		}

		protected internal virtual void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			if (specified == BoundsSpecified.None)
				return;
			m_hitDelta = (int)(m_hitDelta * factor.Width);
			m_defaultPointDistance = (int)(m_defaultPointDistance * factor.Height);
		}

		/// <summary>
		/// The area of a value (series index idx): PointArea is the full height of the chart area over the
		/// width of a point; ItemArea the square around the point itself.
		/// </summary>
		public virtual Rectangle Bounds(UIChart chart, int idx, BoundsType type)
		{
			Rectangle area = chart.ChartArea;
			int i = idx - m_firstIndex;
			if (m_points == null || i < 0 || i >= m_points.Length)
				return Rectangle.Empty;
			Point p = m_points[i];
			int w = Math.Max(1, m_pointWidth);
			if (type == BoundsType.PointArea)
				return new Rectangle(p.X - w / 2, area.Top, w, area.Height);
			return new Rectangle(p.X - m_hitDelta, p.Y - m_hitDelta, 2 * m_hitDelta, 2 * m_hitDelta);
		}

		/// <summary>The series index of the point near p (chart-area coordinates), or -1.</summary>
		public virtual int HitTest(Point p)
		{
			if (m_points == null)
				return -1;
			int best = -1, bestDistance = int.MaxValue;
			for (int i = 0; i < m_points.Length; i++)
			{
				int dx = m_points[i].X - m_origin.X - p.X, dy = m_points[i].Y - m_origin.Y - p.Y;
				int d = Math.Max(Math.Abs(dx), Math.Abs(dy));
				if (d <= m_hitDelta && d < bestDistance)
				{
					best = i;
					bestDistance = d;
				}
			}
			return best < 0 ? -1 : m_firstIndex + best;
		}

		/// <summary>The rectangle of a w by h value label of the point (x, y): centered above it.</summary>
		protected virtual Rectangle LabelBounds(int idx, int x, int y, int w, int h, LabelView view)
		{
			return new Rectangle(x - w / 2 + x_offset, y - y_offset - h, w, h);
		}

		/// <summary>Draws the points as dots.</summary>
		protected internal virtual void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea)
		{
			if (m_points == null)
				return;
			using (SolidBrush brush = new SolidBrush(m_series.IsSelected ? m_series.SelectedColor : m_series.Color))
				foreach (Point p in m_points)
					e.Graphics.FillRectangle(brush, p.X - 1, p.Y - 1, 3, 3);
		}

		/// <summary>Draws the value labels of the points (all of them, or the selected one only) in their boxes.</summary>
		protected internal virtual void OnPaintPointLabels(UIChartPaintEventArgs e, Rectangle chartArea, PointLabels labels)
		{
			if (m_points == null || labels == null || labels.DisplayType == PointDisplayType.Invisible)
				return;
			Graphics g = e.Graphics;
			Font font = labels.Font;
			int selected = GetViewSelection();
			int padding = labels.TextPadding;
			for (int i = 0; i < m_points.Length; i++)
			{
				if (labels.DisplayType == PointDisplayType.VisibleForSelectedPoint && i != selected)
					continue;
				double value = m_series.ToDouble(m_firstIndex + i);
				string text = m_series.GetValueLabel(value, m_series.ValueFormat);
				if (string.IsNullOrEmpty(text))
					continue;
				SizeF size = g.MeasureString(text, font);
				int w = (int)(size.Width + 0.999) + 2 * padding, h = (int)(size.Height + 0.999) + 2 * padding;
				Point p = m_points[i];
				Rectangle r = LabelBounds(m_firstIndex + i, p.X, p.Y, w, h, labels.LabelView);
				if (labels.LinkToPoint)
					g.DrawLine(labels.LinePen, p.X, p.Y, r.X + r.Width / 2, r.Bottom);
				labels.BoxBrush.Draw(e, r);
				g.DrawString(text, font, labels.ForeBrush, r.X + padding, r.Y + padding);
			}
		}
	}
}
