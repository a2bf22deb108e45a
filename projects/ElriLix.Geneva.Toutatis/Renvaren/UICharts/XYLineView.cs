/*
 * Draws a series as a polyline through the precomputed Points array, reports a vertical extent for
 * a point, and maps a tap to a point index. The normal and selected pens follow the series colors
 * until a color is set explicitly; flags then keep the explicit value and drive serialization.
 * Points are indexed from the first visible argument, so results subtract FirstVisibleIndex or add
 * YFirstSeriesIndex to convert between the two numberings.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;


namespace Renvaren.UICharts
{
    public class XYLineView : SeriesView
    {
        public XYLineView(Series series)
            : base(series)
        {
        }

		protected override PointLocation DefaultPointLocation()
		{
			return PointLocation.OnTickmark;
		}

		#region line color
		/// <summary>
		/// Set by an explicit assignment; it stops OnSeriesColorChanged from overwriting the pen
		/// and makes the color serialize.
		/// </summary>
		private bool bColorChanged;
		private bool bSelColorChanged;
		protected Pen m_pen = new Pen(Color.Red);
		protected Pen m_selectedPen = new Pen(Color.Red, 2);

		public Color Color
		{
			get { return m_pen.Color; }
			set
			{
				if (m_pen.Color != value)
				{
					bColorChanged = true;
					m_pen.Color = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "Color");
				}
			}
		}
		private bool ShouldSerializeColor()
		{
			return bColorChanged;
		}
		public void ResetColor()
		{
			// The setter marks the color as changed, so the flag has to be cleared after the
			// assignment.
			Color = m_series.m_colors.Color;
			bColorChanged = false;
		}

		public Color SelectedColor
		{
			get { return m_selectedPen.Color; }
			set { if (m_selectedPen.Color != value) { bSelColorChanged = true; m_selectedPen.Color = value; OnPropertyChanged(PropertyChangedFlags.ViewChange, "SelectedColor"); } }
		}
		private bool ShouldSerializeSelectedColor()
		{
			return bSelColorChanged;
		}
		public void ResetSelectedColor()
		{
			SelectedColor = m_series.m_colors.SelectedColor;
			bSelColorChanged = false;
		}
		#endregion
		#region line thickness
		[DefaultValue(1)]
		public int LineThickness
		{
			get { return (int)m_pen.Width; }
			set { if (m_pen.Width != value) { m_pen.Width = value; OnPropertyChanged(PropertyChangedFlags.ViewChange, "LineThickness"); } }
		}
		[DefaultValue(2)]
		public int SelectedLineThickness
		{
			get { return (int)m_selectedPen.Width; }
			set { if (m_selectedPen.Width != value) { m_selectedPen.Width = value; OnPropertyChanged(PropertyChangedFlags.ViewChange, "SelectedLineThickness"); } }
		}
		#endregion

		/// <summary>
		/// Only pens whose color was never set explicitly follow the series colors.
		/// </summary>
		protected internal override void OnSeriesColorChanged(SeriesColor colors)
		{
			if (!bColorChanged)
				m_pen.Color = colors.Color;
			if (!bSelColorChanged)
				m_selectedPen.Color = colors.SelectedColor;
		}

		/// <summary>
		/// For ItemArea the rectangle keeps the PointArea horizontal extent; its top is the
		/// smallest Y among the point and its neighbours, and its height adds up the difference to
		/// each neighbour. For Ys of 40, 10 and 30 at index 1, this gives Y=10 and Height=30+20=50.
		/// </summary>
		public override System.Drawing.Rectangle Bounds(UIChart chart, int idx, BoundsType type)
		{
			if (type == BoundsType.ItemArea)
			{
				Rectangle res = base.Bounds(chart, idx, BoundsType.PointArea);
				Point[] pts = Points;
				// This converts a series index to an index into Points.
				idx -= m_arguments.FirstVisibleIndex;
				if (pts != null && idx >= 0 && idx < pts.Length)
				{
					int Y = pts[idx].Y;
					int spanWidth = 0;
					if (idx > 0)
					{
						int Y0 = pts[idx - 1].Y;
						if (Y0 < Y)
						{
							spanWidth = Y - Y0;
							Y = Y0;
						}
						else if (Y0 > Y)
						{
							spanWidth = Y0 - Y;
						}
					}
					if (idx < pts.Length - 1)
					{
						int Y2 = pts[idx + 1].Y;
						if (Y2 < Y)
						{
							spanWidth += Y - Y2;
							Y = Y2;
						}
						else if (Y2 > Y)
						{
							spanWidth += Y2 - Y;
						}
					}
					res.Y = Y;
					res.Height = spanWidth;
					return res;
				}
				idx += m_arguments.FirstVisibleIndex;
			}
			return base.Bounds(chart, idx, type);
		}
		public override int HitTest(System.Drawing.Point p)
		{
			Point[] pts = Points;
			if (pts == null || pts.Length == 0)
				return -1;

			int nPoints = pts.Length;
			int i = 0;
			// Vertices are shifted by the origin, less m_pointShift, so they are compared in the
			// same frame as p.
			int originX = m_origin.X - m_pointShift;
			int originY = m_origin.Y;
			int hitX = p.X;
			int hitY = p.Y;
			int prevY = pts[i].Y - originY;
			int prevX = pts[i].X - originX;
			// Segments are walked left to right while the tap is not left of the current vertex by
			// more than m_hitDelta; ++i ends the loop at the last point.
			while (hitX > prevX - m_hitDelta && ++i < nPoints)
			{
				int nextY = pts[i].Y - originY;
				int nextX = pts[i].X - originX;
				// A tap close to a vertex returns that vertex's index.
				if (hitX <= prevX + m_hitDelta && Math.Abs(hitY - prevY) < m_hitDelta)
				{
					return YFirstSeriesIndex + i - 1;
				}
				else if (hitX <= nextX)
				{
					// On a vertical segment, a tap inside its Y span widened by m_hitDelta returns
					// the nearer end; Math.Sign(-1)*1 is -1 and selects i-1.
					if (prevX == nextX)
					{
						if (prevY < nextY)
						{
							if (p.Y > prevY - m_hitDelta && p.Y < nextY + m_hitDelta)
							{
								return YFirstSeriesIndex + i + ((Math.Abs(hitY - prevY) < Math.Abs(hitY - nextY)) ? Math.Sign(-1) * 1 : 0);
							}
						}
						else
						{
							if (p.Y > nextY - m_hitDelta && p.Y < prevY + m_hitDelta)
							{
								return YFirstSeriesIndex + i + ((Math.Abs(hitY - prevY) < Math.Abs(hitY - nextY)) ? Math.Sign(-1) * 1 : 0);
							}
						}
					}
					else
					{
						// The segment's line is y=k*x+q, and distance is measured vertically. For
						// vertices (0,0) and (10,20), k=2 and q=0, so a tap at (5,12) gives
						// dist=2.
						float k = ((float)(prevY - nextY)) / (prevX - nextX);
						float q = prevY - k * prevX;
						int dist = p.Y - (int)(q + k * p.X);
						if (Math.Abs(dist) < m_hitDelta)
						{
							return YFirstSeriesIndex + i + ((Math.Abs(hitX - prevX) < Math.Abs(hitX - nextX)) ? Math.Sign(-1) * 1 : 0);
						}
					}
					// The tap lies within this segment's X range but off the line, so no later
					// segment is tried.
					return -1;
				}

				prevX = nextX;
				prevY = nextY;
			}
			return -1;
		}
		protected internal override void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea)
		{
			Point[] pts = Points;
			if (pts != null && pts.Length > 0)
			{
				if (pts.Length > 1)
					e.Graphics.DrawLines(m_series.IsSelected ? m_selectedPen : m_pen, pts);
			}
		}
	}

}
