/*
 * Draws one pie per visible series in equal-width columns. Each sector's sweep is its absolute
 * value's share of the series total, and sectors run clockwise from the top. The first sector
 * takes the series color and the later ones take palette colors. HitSector recomputes the same
 * geometry from ChartArea to map a pointer to a sector, for tooltips and clicks. HoleRatio lets a
 * derived chart leave the middle open.
 */
namespace Renvaren.Controls.CompactChart
{
	using System;
	using System.Drawing;

	/// <summary>
	/// One pie a visible series, side by side: each value is a sector in the color of its legend entry.
	/// </summary>
	public class PieChart : Chart
	{
		/// <summary>
		/// Picked by index modulo 8; index 0 uses the series color, so SteelBlue first shows at
		/// index 8.
		/// </summary>
		static readonly Color[] SectorColors = { Color.SteelBlue, Color.Orange, Color.ForestGreen, Color.Crimson, Color.MediumPurple, Color.Goldenrod, Color.Teal, Color.SlateGray };

		protected internal PieChart(CompactChart parent) : base(parent)
		{
		}

		protected override void PrepareIndependentSeries(SeriesCollection seriesCollection)
		{
			base.PrepareIndependentSeries(seriesCollection);
			// DataCount is the longest visible series; drawing uses each series' own count.
			DataCount = 0;
			foreach (Series series in seriesCollection)
			{
				if (series.IsVisible && series.Count > DataCount) DataCount = series.Count;
			}
		}

		/// <summary>Share of the radius left empty in the middle (0 for a pie).</summary>
		protected virtual float HoleRatio { get { return 0f; } }

		/// <summary>The color of the sector of value index.</summary>
		protected static Color SectorColor(Series series, int index)
		{
			return index == 0 ? series.Color : SectorColors[index % SectorColors.Length];
		}

		public override void DrawChart(Graphics graphics, SeriesCollection seriesCollection, Rectangle chartArea)
		{
			if (!PrepareChart(seriesCollection, chartArea))
				return;
			// With an area 300 by 80 and 3 visible series, each column is 100 wide, the diameter
			// is 76 and the pie is inset by 12 horizontally and 2 vertically.
			int width = chartArea.Width / VisibleCount;
			int diameter = Math.Min(width, chartArea.Height) - 4;
			if (diameter <= 0)
				return;
			Pen pen = Utility.GetPen(Parent.ForeColor);
			for (int s = 0; s < VisibleCount; s++)
			{
				Series series = VisibleSeries[s];
				Rectangle pie = new Rectangle(chartArea.X + s * width + (width - diameter) / 2, chartArea.Y + (chartArea.Height - diameter) / 2, diameter, diameter);
				double total = 0;
				for (int i = 0; i < series.Count; i++)
					total += Math.Abs(series.GetValue(i));
				// A series whose values are all zero draws nothing and records no rectangle, so
				// hit testing never finds it.
				if (total <= 0)
					continue;
				float start = -90f;
				for (int i = 0; i < series.Count; i++)
				{
					// Values 1 and -3 give a total of 4 and sweeps of 90 and 270; negative values
					// count by magnitude.
					float sweep = (float)(360.0 * Math.Abs(series.GetValue(i)) / total);
					if (sweep <= 0)
						continue;
					graphics.FillPie(Utility.GetBrush(SectorColor(series, i)), pie, start, sweep);
					graphics.DrawPie(pen, pie, start, sweep);
					start += sweep;
				}
				// The hole is painted over in the background color, not clipped out.
				int hole = (int)(diameter * HoleRatio);
				if (hole > 0)
				{
					Rectangle inner = new Rectangle(pie.X + (diameter - hole) / 2, pie.Y + (diameter - hole) / 2, hole, hole);
					graphics.FillEllipse(Utility.GetBrush(Parent.BackColor), inner);
					graphics.DrawEllipse(pen, inner);
				}
				// Records the pie's whole bounding square; HitSector then narrows the hit down by
				// radius and angle.
				AddRectangle(pie, series);
			}
		}

		/// <summary>The series of the pie at (x, y) and the index of the sector there, or -1.</summary>
		int HitSector(int x, int y, out Series series)
		{
			series = GetDataAt(x, y) as Series;
			if (series == null || VisibleCount == 0)
				return -1;
			// Must repeat DrawChart's geometry, and assumes VisibleIndex is the series' position
			// among the visible series.
			int width = ChartArea.Width / VisibleCount;
			int diameter = Math.Min(width, ChartArea.Height) - 4;
			int center = ChartArea.X + series.VisibleIndex * width + width / 2;
			double dx = x - center, dy = y - (ChartArea.Y + ChartArea.Height / 2);
			double r = Math.Sqrt(dx * dx + dy * dy);
			// Points in the square's corners outside the circle, or inside the hole, give -1.
			if (r > diameter / 2.0 || r < diameter * HoleRatio / 2)
				return -1;
			// Converts the angle to clockwise degrees from the top, with screen y pointing down: a
			// point right of the center gives 90, and one below it gives 180.
			double angle = (Math.Atan2(dy, dx) * 180 / Math.PI + 90 + 360) % 360;
			double total = 0;
			for (int i = 0; i < series.Count; i++)
				total += Math.Abs(series.GetValue(i));
			double sum = 0;
			// With values 1 and 3 the boundaries are 90 and 360, so an angle of 120 gives index 1;
			// zero values never match.
			for (int i = 0; i < series.Count && total > 0; i++)
			{
				sum += 360.0 * Math.Abs(series.GetValue(i)) / total;
				if (angle < sum)
					return i;
			}
			return -1;
		}

		public override string GetDisplayText(int x, int y)
		{
			Series series;
			int index = HitSector(x, y, out series);
			return index < 0 ? "" : series.GetText(index);
		}

		public override Series GetClickSeries(int x, int y)
		{
			Series series;
			return HitSector(x, y, out series) < 0 ? null : series;
		}

		public override int GetClickIndex(int x, int y)
		{
			Series series;
			return HitSector(x, y, out series);
		}
	}
}
