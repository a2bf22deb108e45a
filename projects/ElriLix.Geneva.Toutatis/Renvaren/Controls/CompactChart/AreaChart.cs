/*
 * Draws each visible series as a filled area: a polygon runs through the series' points and is
 * closed by two extra points on that series' axis baseline. Each point also gets a 5x5 hit
 * rectangle. When the base class finds no independent series, PrepareIndependentSeries sets
 * DataCount to the longest visible series and uses Series.Default, so points are placed by
 * category. When Vertical is set, the value and position coordinates are swapped.
 */
namespace Renvaren.Controls.CompactChart {
	using System;
	using System.Drawing;


	public class AreaChart : XYChart {
		// creator
		protected internal AreaChart(CompactChart parent) : base(parent) {
			CategoryAxis = true;
		}

		protected override void PrepareIndependentSeries(SeriesCollection seriesCollection) {
			base.PrepareIndependentSeries(seriesCollection);
			// With no independent series, the chart falls back to categories, so DataCount must
			// cover the longest visible series.
			if (IndependentSeries == null) {		// series will be categorial
				DataCount = 0;					// number of points to draw -> maximum of series lenghts
				foreach (Series series in seriesCollection) {
					if (series.IsVisible && series.Count > DataCount) DataCount = series.Count;
				}
				IndependentSeries = Series.Default;
			}
		}

		public override void DrawSeries(Graphics graphics, Axis primary, Axis secondary) {
			Series series;
			Axis axis;
			Color unitColor;
			Pen pen = Utility.GetPen( Color.Black );
			Brush brush;
			int x, y;

			// This is only an initial size; it is reallocated for each series whose point count
			// differs.
			Point[] points = new Point[DataCount+2];

			int heightAtZeroSecondary = primary.CrossingPosition;
			// Primary-axis series use the primary crossing position as their baseline.
			// Secondary-axis series use the secondary axis's crossing, or the primary one when no
			// secondary axis is given.
			int heightAtZeroPrimary = (secondary != null) ? secondary.CrossingPosition : heightAtZeroSecondary;

			// draw values
			for (int seriesNum = 0; seriesNum < VisibleCount; seriesNum++) {
				series = VisibleSeries[seriesNum];
				// Only indexes present in both the series and the layout are drawn. For example, 3
				// values with DataCount 5 give 3 points plus 2 closing points, a 5-element array.
				int lenght = Math.Min( series.Count, DataCount);
				if (lenght == 0) continue;

				if(points.Length != lenght+2)
				{
					points = new Point[lenght+2];
				}

				int heightAtZero;
				if (series.IsSecondary) {
					axis = secondary;
					heightAtZero = heightAtZeroPrimary;
				} else {
					axis = primary;
					heightAtZero = heightAtZeroSecondary;
				}
				
				// The two closing points drop from the last position back to the first along the
				// baseline. For example, with XPos 10, 20, 30 and baseline 100 they are (30,100)
				// then (10,100).
				if(Vertical)
				{
					points[lenght].X = heightAtZero;
					points[lenght+1].X = heightAtZero;
					points[lenght].Y = XPos[lenght-1];
					points[lenght+1].Y = XPos[0];
				}
				else
				{
					points[lenght].Y = heightAtZero;
					points[lenght+1].Y = heightAtZero;
					points[lenght].X = XPos[lenght-1];
					points[lenght+1].X = XPos[0];
				}
				

				unitColor = series.Color;
				brush = Utility.GetBrush ( unitColor );
				for (int pointIndex = 0; pointIndex < lenght; pointIndex++) {
					if(Vertical)
					{
						y = XPos[pointIndex];
						x = axis.GetPosition ( series.GetCachedValue ( pointIndex ));
					}
					else
					{
						x = XPos[pointIndex];
						y = axis.GetPosition ( series.GetCachedValue ( pointIndex ));
					}
					// Registers a 5x5 hit area centred on the point so later position lookups can
					// find this series and index.
					AddRectangle(x-2, y-2, 5, 5, new DataPoint(series, pointIndex));
					points[pointIndex].X = x;
					points[pointIndex].Y = y;
				}
				graphics.FillPolygon ( brush, points );
				graphics.DrawPolygon ( pen, points );
			}
		}
	}
}
