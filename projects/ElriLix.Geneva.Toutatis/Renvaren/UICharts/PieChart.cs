/*
 * Lays out, draws and hit-tests pie and ring charts built from a TableSeries. PieItems turns one
 * table row into DrawItem slices, whose angles share the sweep in proportion to their positive
 * values. Given a negative row, it also builds up to four inner rings from the rows that follow.
 * Draw fills each slice with the polygon that DrawItem.GetArc computes and caches, then paints
 * labels and recurses into the inner rings. Draw also records the radii that HitTest reads, so
 * HitTest gives hits only after a Draw.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using Renvaren.UIElements;
using System.Xml.Serialization;

namespace Renvaren.UICharts
{
	/// <summary>
	/// One slice: its value, its start angle Alpha and end angle Beta in radians, and the polygon
	/// cached for the last center and radii.
	/// </summary>
	internal class DrawItem
	{
		public Series Series;
		public int TextWidth;
		public int TextHeight;
		public double Value;
		public string Text;
		public double Arc;
		public double Alpha;
		public double Beta;
		/// <summary>
		/// Pixels of arc length per polygon point; a larger value gives coarser arcs.
		/// </summary>
		private static int Smoothness = 2;

		private Point[] m_point;
		private int m_x;
		private int m_y;
		private int m_R;
		private int m_R0;

		public DrawItem(Series series, double value)
		{
			this.Series = series;
			this.Value = value;
		}

		/// <summary>
		/// The bisector angle, along which a selected slice is pushed outward.
		/// </summary>
		public double CenterAngle { get { return this.Alpha + (this.Beta - this.Alpha)/2.0; } }

		public Point[] GetArc(Point center, int R, int R0, int shift)
		{
			int x = center.X, y = center.Y;
			// The center moves shift pixels along the bisector; y is subtracted because screen y
			// grows downward.
			if(shift > 0)
			{
				double a = CenterAngle;
				x += (int)(shift * Math.Cos(a) + .5);
				y -= (int)(shift * Math.Sin(a) + .5);
			}

			// The polygon is rebuilt only when the center or either radius differs from the
			// previous call; otherwise the cached array is returned as is.
			if(m_point == null || m_x != x || m_y != y || m_R != R || m_R0 != R0)
			{
				double step, a;
				int j = 1;
				// One step per Smoothness pixels of arc: R=100 and a 0.5 rad slice give 50/2+1 =
				// 26 steps and 27 outer points. The array holds the outer points plus the center,
				// or, for a ring, the outer points plus n+2 inner ones.
				int l1 = (int)Math.Abs(R * (Beta-Alpha))/Smoothness+1;
				int n = 0;
				if(R0 != 0)
				{
					n = (int)Math.Abs(R0 * (Beta-Alpha))/Smoothness+1;
					m_point = new Point[l1+n+3];
				}
				else
					m_point = new Point[l1+2];

				m_x = x;
				m_y = y;
				m_R = R;
				m_R0 = R0;

				if(l1 > 0)
				{
					step = (Beta-Alpha)/l1;
					a = this.Alpha;
					m_point[0] = new Point(x + (int)(R*Math.Cos(this.Alpha) + .5), y - (int)(R*Math.Sin(this.Alpha) + .5));
					while(j < l1)
					{
						a += step;
						m_point[j++] = new Point(x + (int)(R*Math.Cos(a) + .5), y - (int)(R*Math.Sin(a) + .5));
					}
					m_point[j++] = new Point(x + (int)(R*Math.Cos(this.Beta) + .5), y - (int)(R*Math.Sin(this.Beta) + .5));
				}
				// The inner arc runs back from Beta to Alpha, so the outline closes into a ring
				// segment; with R0 of 0 the center closes a wedge.
				if(n > 0)
				{
					step = (Beta-Alpha)/n;
					a = this.Beta;
					m_point[j++] = new Point(x + (int)(R0*Math.Cos(this.Beta) + .5), y - (int)(R0*Math.Sin(this.Beta) + .5));
					for(int k=0;k<n;k++)
					{
						a -= step;
						m_point[j++] = new Point(x + (int)(R0*Math.Cos(a) + .5), y - (int)(R0*Math.Sin(a) + .5));
					}
					m_point[j++] = new Point(x + (int)(R0*Math.Cos(this.Alpha) + .5), y - (int)(R0*Math.Sin(this.Alpha) + .5));
				}
				else
					m_point[j] = new Point(x, y);
			}
			return m_point;
		}
	}

	internal class PieItems : List<DrawItem>
	{
		/// <summary>
		/// Rings built from the following rows, drawn inside this one; null for a single pie.
		/// </summary>
		public PieItems[] m_isideCircles;
		public double m_sum;
		public double m_max;
		public int m_maxIndex;
		private int m_dataTableRow;
		/// <summary>
		/// Radii from the last Draw, which HitTest depends on.
		/// </summary>
		private int m_R, m_R0;
		
		public PieItems(UIPieChart chart, TableSeries series, int seriesRow)
		{
			int colls = series.Columns;
			this.m_maxIndex = 0;
			if(colls <= 0)
				return;
			double value;
			double alpha = chart.StartingRadian;
			double beta = chart.StartingRadian;
			bool percentFormat = chart.NumericOptions.PercentFormat;


			int rows = series.Rows;
			// A row past the end falls back to the last row; a negative row starts a nested chart
			// of at most five rows, with row 0 outermost.
			if(seriesRow >= rows)
			{
				seriesRow = rows-1;
				if(seriesRow < 0)
					return;
			}
			else if(seriesRow < 0)
			{
				if(rows > 5) 
					rows = 5;
				if(rows > 1)
				{
					this.m_isideCircles = new PieItems[rows-1];
					for(int r=1;r<rows;r++)
					{
						this.m_isideCircles[r-1] = new PieItems(chart, series, r);
					}
				}
				seriesRow = 0;
			}
			this.m_dataTableRow = seriesRow;
			for(int j=0;j<colls;j++)
			{
				Series ds = series.Column[j];
				// Only primary-data columns with a positive value become slices, so Count can be
				// lower than Columns.
				if(ds == null || ds.DisplayType != DisplayType.PrimaryData)
					continue;

				double coll = ds.ToDouble(seriesRow);
				if(coll <= 0)
					continue;

				this.Add(new DrawItem( series.Column[j], coll));
				this.m_sum += coll;
				if(coll > this.m_max)
				{
					this.m_max = coll;
					this.m_maxIndex = this.Count-1;
				}
			}

			colls = this.Count;
			// Values 1 and 3 give a sum of 4, so the slices take a quarter and three quarters of
			// the sweep (int)Direction·π, chained from StartingRadian.
			value = (int)chart.Direction * System.Math.PI;
			if(m_sum != 0)
				value /= this.m_sum;

			for(int j=0;j<colls;j++)
			{
				DrawItem di = (DrawItem) this[j];
				double v = di.Value;
				v *= value;
				beta += v;

				di.Alpha = alpha;
				di.Beta = beta;
				di.Arc = System.Math.Abs(v);

				alpha = beta;

				// After the angles are fixed, Value becomes a share of the sum (3 of 4 gives 0.75)
				// for percent labels, while Arc keeps the angle.
				if(percentFormat)
					di.Value = di.Value / this.m_sum;
			}
		}

		public void Draw(UIPaintEventArgs e, TableSeries dataTable, Point center, Pen borderPen, int R, int R0, int selectionShift, PieDrawLabels drawLabels, PointDisplayType labelDisplay)
		{
			Graphics g = e.Graphics;
			bool pieSelected = m_dataTableRow == dataTable.SelectedIndex;
			bool seriesSelected = dataTable.HasSelectedSeries;
			int colls = this.Count;
			int radialGradient = -1;
			int tmpArc = 0, tmpR0 = R0;
			this.m_R = R;
			this.m_R0 = R0;


			// The band from R0 to R is split into equal rings at least 10 px thick. With R=50,
			// R0=10 and four inner rings, 40/5=8 is raised to 10, so only four rings fit: 50–40,
			// 40–30, 30–20 and 20–10.
			if(m_isideCircles != null)
			{	// Nested pie chart
				int tmpRadius = R - R0;
				int tmpR0Shift = m_isideCircles.Length+1;
				selectionShift = 0;

				tmpArc = tmpRadius / (m_isideCircles.Length+1);
				if(tmpArc < 10)
				{
					tmpArc = 10;	
					tmpR0Shift = tmpRadius/tmpArc;
				}
				tmpR0 = R - tmpR0Shift*tmpArc;
				m_R0 = m_R - tmpArc;
			}
			
			// A plain pie whose largest slice exceeds a quarter is painted as one full disk in
			// that slice's color. That slice's polygon is then skipped, and the other slices are
			// drawn over the disk.
			if(R0 == 0 && ShouldOptimize && !seriesSelected)
			{
				R = (int) (this.m_R) - 1;
				int sz = 2*R;
				radialGradient = m_maxIndex;

				Color gc = base[m_maxIndex].Series.Color;
				using(SolidBrush fillBrush = new SolidBrush(gc))
				{
					g.FillEllipse(fillBrush, center.X - R, center.Y - R, sz, sz);
				}
				if(borderPen != null)
					g.DrawEllipse(borderPen, center.X - R, center.Y - R, sz, sz);
			}

			for(int j=0;j<colls;j++)
			{
				DrawItem di = (DrawItem) this[j];
				if(di.Value > 0 && j != radialGradient)
				{
					// A slice counts as selected when its row, the series' selected index or the
					// series itself is selected; it is shifted out and drawn in the selected
					// color.
					bool selected = pieSelected || di.Series.SelectedIndex == m_dataTableRow || di.Series.IsSelected;

					Point[] p = di.GetArc(center, this.m_R, this.m_R0, selected ? selectionShift : 0);

					using(SolidBrush fillBrush = new SolidBrush(selected ? di.Series.SelectedColor : di.Series.Color))
					{
						g.FillPolygon(fillBrush, p);
					}

					if(borderPen != null)
						g.DrawPolygon(borderPen, p);
				}
			}
			if(drawLabels != null)
			{
				// Labels go to the selected slices, or to every slice when all points show labels.
				bool labels = labelDisplay == PointDisplayType.VisibleForAllPoints;
				for(int j=0;j<colls;j++)
				{
					DrawItem di = (DrawItem) this[j];
					if(di.Value > 0)
					{
						bool selected = pieSelected || di.Series.SelectedIndex == m_dataTableRow || di.Series.IsSelected;
						if(selected || labels)
						{
							drawLabels.PaintLabel(e, di, center.X, center.Y, this.m_R, this.m_R0, selected ? selectionShift : 0);

						}
					}
				}
			}
			if(m_isideCircles != null)
			{
				int count = m_isideCircles.Length;
				int n=0;
				R = this.m_R0;
				do
				{
					// Each inner ring takes the next band inward; drawing stops once a band would
					// reach inside the inner limit.
					R0 = R - tmpArc;
					if(R0 < tmpR0)
						return;
					m_isideCircles[n++].Draw(e, dataTable, center, borderPen, R, R0, selectionShift, drawLabels, labelDisplay);
					R = R0;
				}while(n < count);
			}
		}

		/// <summary>
		/// Only for a single pie with one dominant slice.
		/// </summary>
		public bool ShouldOptimize { get { return this.m_isideCircles == null && this.m_max > this.m_sum/4; } }

		public int Circles { get { return m_isideCircles == null ? 1 : m_isideCircles.Length+1; } }
		
		public PieItems GetCircle(int index)
		{
			return index == 0 ? this : this.m_isideCircles[index-1];
		}

		/// <summary>
		/// Returns the row of the ring under p and the series of the hit slice, or -1 and null when
		/// nothing is hit.
		/// </summary>
		public int HitTest(UIPieChart chart, Point p, out Series selectedSeries, Point center)
		{
			if(this.Count > 0 && this.m_R - this.m_R0 > 0)
			{
				double r, a = 0.0;
				int x = p.X - center.X;
				int y = p.Y - center.Y;
				r = Math.Sqrt(x*x + y*y);
				if(this.m_R0 <= r && r < this.m_R && r != 0)
				{
					// Acos gives 0..π; points below the center on screen map to π..2π, which gives
					// a math angle with y flipped.
					double angle = y > 0 ? (2*System.Math.PI - System.Math.Acos(x/r)) : System.Math.Acos(x/r);
					
					// The angle is measured from StartingRadian in the chart's direction and
					// wrapped into 0..2π.
					double ba = chart.Direction == PieDirection.Clockwise ? (chart.StartingRadian - angle) : (angle - chart.StartingRadian);
					if(ba < 0.0)
						ba += 2*System.Math.PI;

					int i = 0;
					// With arcs 1.0 and 2.0 and ba=1.5, the sum passes ba after two slices, and i
					// steps back to the second slice.
					while(a <= ba && i < this.Count)
						a += this[i++].Arc;
					--i;
					selectedSeries = this[i].Series;
					return this.m_dataTableRow;
				}
				// A point outside this ring's band is tried against the inner rings, and the first
				// hit wins.
				if(this.m_isideCircles != null)
				{
					for(int j=0; j<this.m_isideCircles.Length; j++)
					{
						int i = this.m_isideCircles[j].HitTest(chart, p, out selectedSeries, center);
						if(i >= 0)
							return i;
					}
				}
			}
			selectedSeries = null;
			return -1;
		}
	}
}
