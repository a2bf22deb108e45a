/*
 * Renders a series as a step line: each value is held level until the next point's X, then jumps
 * vertically to the new value. Pixel positions are computed per index from FirstVisibleIndex to
 * LastVisibleIndex rather than taken from the base class's Points. Style selects a plain polyline
 * built by StepPoints, dashed risers, or level runs without risers, and HitTest follows the same
 * stepped shape.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	public class XYStepLineView : XYLineView
	{
		private StepLineStyle m_style;
		/// <summary>
		/// This pen is reused on every paint; in DotVerticalLines style it takes its color and
		/// width from the active pen.
		/// </summary>
		private Pen m_dotPen = new Pen(Color.DarkGray) { DashStyle = DashStyle.Dash };

		public XYStepLineView(Series series)
			: base(series)
		{
		}

		[DefaultValue(false)]
		public StepLineStyle Style
		{
			get { return m_style; }
			set { if (m_style != value) { m_style = value; OnPropertyChanged(PropertyChangedFlags.ViewChange, "StepLineStyle"); } }
		}

		#region Rendering

		public override int HitTest(System.Drawing.Point p)
		{
			int firstIdx = Series.FirstVisibleIndex;
			int lastIdx = Series.LastVisibleIndex;

			if (firstIdx > lastIdx) return -1;

			int originX = m_origin.X - m_pointShift;
			int originY = m_origin.Y;
			int hitX = p.X;
			int hitY = p.Y;
			// The tolerance around vertices is the larger of the markers' SelectedRadius and
			// m_hitDelta.
			int hitD = m_hitDelta;
			if (m_series.m_markers != null)
				hitD = m_series.m_markers.SelectedRadius;
			if (hitD < m_hitDelta)
				hitD = m_hitDelta;

			int i = firstIdx;
			int prevX = ArgumentByIndexToPixelX(i) - originX;
			int prevY = ValueByIndexToPixelY(i) - originY;

			// The post-increment compares the old i with lastIdx, so inside the loop i is the
			// index of the next point.
			while (hitX > prevX - m_hitDelta && i++ < lastIdx)
			{
				int nextX = ArgumentByIndexToPixelX(i) - originX;
				int nextY = ValueByIndexToPixelY(i) - originY;
				if (Math.Abs(hitX - prevX) < hitD && Math.Abs(hitY - prevY) < hitD)
				{
					return i - 1;
				}
				else if (hitX <= nextX + m_hitDelta)
				{
					int dist = Math.Abs(hitY - prevY);
					if (dist < m_hitDelta)
					{
						return i - 1;
					}
					else if (Math.Abs(hitX - nextX) < m_hitDelta)
					{
						if (dist < m_hitDelta)
						{
							return i - 1;
						}
						else if (nextY < prevY && hitY > nextY - m_hitDelta && hitY < prevY + m_hitDelta)
						{
							return i + ((dist < Math.Abs(hitY - nextY)) ? Math.Sign(-1) * 1 : 0);
						}
						else if (nextY >= prevY && hitY > prevY - m_hitDelta && hitY < nextY + m_hitDelta)
						{
							return i + ((dist < Math.Abs(hitY - nextY)) ? Math.Sign(-1) * 1 : 0);
						}
						return -1;
					}
				}

				prevX = nextX;
				prevY = nextY;
			}
			return -1;
		}

		protected internal override void OnPaint(UIChartPaintEventArgs e, System.Drawing.Rectangle chartArea)
		{
			int firstIdx = Series.FirstVisibleIndex;
			int lastIdx = Series.LastVisibleIndex;
			if (firstIdx > lastIdx)
				return;

			Graphics graph = e.Graphics;

			Pen p = m_series.IsSelected ? m_selectedPen : m_pen;
			if (m_style == StepLineStyle.Default)
			{
				Point[] pts = StepPoints(firstIdx, lastIdx);
				if (pts != null && pts.Length > 0)
				{
					if (pts.Length > 1)
						graph.DrawLines(p, pts);
				}
			}
			else
			{
				// Points whose Y equals the previous one are skipped, so a single line covers the
				// whole level run.
				int w = PointWidth;
				int prevX = ArgumentByIndexToPixelX(firstIdx);
				int prevY = ValueByIndexToPixelY(firstIdx);

				if (m_style == StepLineStyle.DotVerticalLines)
				{
					m_dotPen.Color = p.Color;
					m_dotPen.Width = p.Width;
					for (int i = firstIdx + 1; i <= lastIdx; i++)
					{
						int y = ValueByIndexToPixelY(i);
						if (y != prevY)
						{
							int x = ArgumentByIndexToPixelX(i);
							graph.DrawLine(p, prevX, prevY, x, prevY);
							graph.DrawLine(m_dotPen, x, prevY, x, y);
							prevX = x;
							prevY = y;
						}
					}
				}
				else if (m_style == StepLineStyle.NoVerticalLines)
				{
					for (int i = firstIdx + 1; i <= lastIdx; i++)
					{
						int y = ValueByIndexToPixelY(i);
						if (y != prevY)
						{
							int x = ArgumentByIndexToPixelX(i);
							graph.DrawLine(p, prevX, prevY, x, prevY);
							prevX = x;
							prevY = y;
						}
					}
				}
				// The last level is extended one PointWidth to the right.
				graph.DrawLine(p, prevX, prevY, ArgumentByIndexToPixelX(lastIdx) + w, prevY);
			}
		}
		private Point[] StepPoints(int firstIdx, int lastIdx)
		{
			Point prevXY = ValueToPoint(firstIdx);
			int span = lastIdx - firstIdx + 1;
			int eidx = 0;
			int w = PointWidth;
			// The array holds the first point, two points for each change of Y, and the tail, so
			// 2*span+3 always fits.
			Point[] pts = new Point[2 * span + 3];
			pts[eidx++] = prevXY;
			for (int i = firstIdx + 1; i <= lastIdx; i++)
			{
				Point nextXY = ValueToPoint(i);
				if (nextXY.Y != prevXY.Y)
				{
					// The corner at the next X and the old Y makes the riser vertical: (0,50)
					// followed by (10,30) adds (10,50), then (10,30).
					pts[eidx++] = new Point(nextXY.X, prevXY.Y);
					pts[eidx++] = nextXY;
					prevXY = nextXY;
				}
			}
			pts[eidx++] = new Point(ValueToPoint(lastIdx).X + w, prevXY.Y);
			// Unused slots would stay at (0,0), and DrawLines would draw to them, so the array is
			// trimmed.
			if (eidx < pts.Length)
				ArrayEx.Resize<Point>(ref pts, eidx);

			return pts;
		}
		#endregion
	}

}
