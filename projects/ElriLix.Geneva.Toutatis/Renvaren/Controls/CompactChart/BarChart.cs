/*
 * Draws grouped bars. Each data index gets a slot around its XPos position, and that slot is
 * shared by the visible series. Each bar runs from its value axis's crossing position to the
 * position of the value. When there is no independent series, the longest visible series sets
 * DataCount and Series.Default becomes the independent series. Each bar is recorded with its
 * DataPoint so that tooltips and clicks can find it.
 */
namespace Renvaren.Controls.CompactChart
{
	using System;
	using System.Drawing;

	/// <summary>
	/// Bars from the crossing value of the value axis to each value; the bars of one category stand side by side.
	/// </summary>
	public class BarChart : XYChart
	{
		protected internal BarChart(CompactChart parent) : base(parent)
		{
			// The main axis shows categories, so XPos comes from category indices.
			CategoryAxis = true;
		}

		protected override void PrepareIndependentSeries(SeriesCollection seriesCollection)
		{
			base.PrepareIndependentSeries(seriesCollection);
			if (IndependentSeries == null)
			{
				DataCount = 0;
				foreach (Series series in seriesCollection)
				{
					if (series.IsVisible && series.Count > DataCount) DataCount = series.Count;
				}
				IndependentSeries = Series.Default;
			}
		}

		public override void DrawSeries(Graphics graphics, Axis primary, Axis secondary)
		{
			if (VisibleCount == 0 || DataCount == 0)
				return;
			int spacing = (Vertical ? ChartArea.Height : ChartArea.Width) / Math.Max(1, DataCount);
			// With a chart 300 wide, DataCount 5 and 2 visible series, spacing is 60 and each bar
			// 20 wide, so a group fills 40 of its 60 pixels.
			int barWidth = Math.Max(1, spacing * 2 / 3 / VisibleCount);
			Pen pen = Utility.GetPen(Color.Black);
			for (int seriesNum = 0; seriesNum < VisibleCount; seriesNum++)
			{
				Series series = VisibleSeries[seriesNum];
				Axis axis = series.IsSecondary && secondary != null ? secondary : primary;
				int zero = axis.CrossingPosition;
				Brush brush = Utility.GetBrush(series.Color);
				// A series shorter than DataCount simply draws fewer bars.
				int length = Math.Min(series.Count, DataCount);
				for (int pointIndex = 0; pointIndex < length; pointIndex++)
				{
					int position = axis.GetPosition(series.GetCachedValue(pointIndex));
					// The group is centered on XPos: with XPos 100, two series and width 20, the
					// bars start at 80 and 100.
					int start = XPos[pointIndex] - VisibleCount * barWidth / 2 + seriesNum * barWidth;
					Rectangle bar = Vertical
						? new Rectangle(Math.Min(zero, position), start, Math.Abs(position - zero), barWidth)
						: new Rectangle(start, Math.Min(zero, position), barWidth, Math.Abs(position - zero));
					graphics.FillRectangle(brush, bar);
					graphics.DrawRectangle(pen, bar);
					AddRectangle(bar, new DataPoint(series, pointIndex));
				}
			}
		}
	}
}
