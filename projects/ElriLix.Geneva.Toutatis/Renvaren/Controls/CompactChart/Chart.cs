/*
 * Serves as the abstract base for the chart kinds a CompactChart hosts, and keeps the state that
 * drawing, legend layout and hit-testing share. PrepareChart clears the hit regions and resolves
 * the independent series from XSeriesName, which sets DataCount. It then gathers the visible
 * series and caches their values. Subclasses draw, register clickable areas with AddRectangle, and
 * answer mouse queries through GetDataAt. DrawLegend runs PrepareChart itself, lays the series
 * names out in a grid, draws it and returns the area left for the chart. Setting XSeriesName
 * raises PropertyChanged, which CompactChart turns into a redraw.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// Base class for specializes chart implementation
	/// </summary>
	public abstract class Chart
	{
		/// <summary>
		/// Sizes are pixels at 96 DPI; DrawLegend scales the width and minimum size by DpiX/96, so
		/// at 144 DPI the width 8 becomes 12 and the size 12 becomes 18.
		/// </summary>
		const int _LegendMarkerWidth = 8;
		const int _LegendMarkerMinOffset = 2;
		const int _LegendMarkerMinSize = 12;

		/// <summary>
		/// Set by PrepareChart to the area passed in for the current draw.
		/// </summary>
		protected Rectangle ChartArea;
		protected readonly CompactChart Parent;

		/// <summary>
		/// Null when XSeriesName is empty or its lookup yields null, and DataCount is then 0, which
		/// makes PrepareChart return false.
		/// </summary>
		protected Series IndependentSeries;
		/// <summary>
		/// Reused between draws and only grown, so it may be longer than VisibleCount; only the
		/// first VisibleCount entries belong to the current draw.
		/// </summary>
		protected Series[] VisibleSeries;
		protected int VisibleCount;
		protected int DataCount;

		public event CustomizeChartDrawEventHandler CustomizeChartDraw;

		public abstract void DrawChart(Graphics graphics, SeriesCollection series, Rectangle chartArea);
		
		/// <summary>
		/// Generates text corresponding to a given coordinate.
		/// </summary>
		/// <param name="x">The horizontal pixel coordinate.</param>
		/// <param name="y">The vertigal pixel coordinate.</param>
		/// <returns>If the coordinate is located within a valid viz element, its corresponding text
		/// representation is returned, otherwise <see langword="null"/> is returned.</returns>
		public abstract string GetDisplayText(int x, int y);

		public abstract Series GetClickSeries(int x, int y);

		public abstract int GetClickIndex(int x, int y);

		/// <summary>
		/// Scans the regions in ascending X1 order and stops at the first one starting right of x,
		/// since no later region can contain it; bounds are inclusive. For regions 0..10 and 20..30
		/// and x=15, the first fails on X2 and the second ends the scan, giving null.
		/// </summary>
		protected object GetDataAt(int x, int y)
		{
			for (int i = 0; i < _activeRegions.Count; i++) 
			{
				ActiveRectangle reg = (ActiveRectangle)_activeRegions[i];
				if (reg.X1 > x)
					return null;
				if (reg.X2 >= x && reg.Y1 <= y && y <= reg.Y2)
					return reg.Data;
			}

			return null;
		}

		#region helpers
		/// <summary>
		/// Boxed ActiveRectangle values kept sorted by X1; cleared on every PrepareChart so old
		/// regions never answer clicks.
		/// </summary>
		private ArrayList _activeRegions = new ArrayList();

		/// <summary>
		/// X2 and Y2 are x+width and y+height and are tested inclusively, so a region 10 wide
		/// covers 11 pixel columns. A new region goes before the first one with a larger X1, so
		/// regions with equal X1 stay in insertion order and the earlier one wins in GetDataAt.
		/// </summary>
		protected void AddRectangle(int x, int y, int width, int height, object data)
		{
			ActiveRectangle rect;
			rect.X1 = x;
			rect.X2 = x + width;
			rect.Y1 = y;
			rect.Y2 = y + height;
			rect.Data = data;

			// insert the rectangle so that the collection is sorted in ascending order of X1
			for (int i = 0; i < _activeRegions.Count; i++) 
			{
				if (((ActiveRectangle)_activeRegions[i]).X1 > x) 
				{
					_activeRegions.Insert(i, rect);
					return;
				}
			}
			_activeRegions.Add(rect);
		}
		internal struct ActiveRectangle
		{
			public int X1;
			public int X2;
			public int Y1;
			public int Y2;
			public object Data;
		}
		protected void AddRectangle(Rectangle rectangle, object data)
		{
			AddRectangle(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height, data);
		}

		/// <summary>
		/// Never null, because the XSeriesName setter maps null to an empty string.
		/// </summary>
		private string _independentName = "";
		protected enum AxisType { Main = 0, Primary, Secondary }

		protected Chart(CompactChart parent)
		{
			this.Parent = parent;
		}


		// returns true when the chart is valid for drawing
		protected bool PrepareChart(SeriesCollection seriesCollection, Rectangle chartArea)
		{
			// An empty collection returns false before any state is touched.
			int count = seriesCollection.Count;
			if (count < 1)
				return false;

			this.ChartArea = chartArea;
			_activeRegions.Clear();
			
			// Has to run before the loop, because PrepareSeries caps its caching at the DataCount
			// set here.
			PrepareIndependentSeries(seriesCollection);
			
			// find visible series
			this.VisibleCount = 0;
			if (this.VisibleSeries == null || this.VisibleSeries.Length < count)
				this.VisibleSeries = new Series[count];
			for (int i = 0; i < count; i++)
			{
				Series ser = seriesCollection[i];
				if (!ser.IsVisible)
					continue;
				// The index is the position among visible series only: if series 0 is hidden,
				// series 1 gets 0.
				ser.VisibleIndex = this.VisibleCount;
				PrepareSeries(ser);
				this.VisibleSeries[VisibleCount++] = ser;
			}

			// Drawing needs at least one visible series and a non-empty independent series.
			return (this.VisibleCount > 0 && this.DataCount > 0);
		}
		protected virtual void OnCustomizeChartDraw(CustomizeChartDrawEventArgs e)
		{
			if (CustomizeChartDraw != null)
				CustomizeChartDraw(this, e);
		}
		#endregion

		public string XSeriesName
		{
			get { return _independentName; }
			set
			{
				if (value == null)
					value = "";
				_independentName = value;				
				OnPropertyChanged(EventArgs.Empty);
			}
		}
		private bool ShouldSerializeXSeriesName()
		{
			return _independentName.Length > 0;
		}

		/// <summary>
		/// Caches all values of the independent series; its count becomes the number of data points
		/// for every other series.
		/// </summary>
		protected virtual void PrepareIndependentSeries(SeriesCollection seriesCollection)
		{
			// prepare independetn series
			if (_independentName.Length > 0)
				this.IndependentSeries = seriesCollection[_independentName];
			else
				this.IndependentSeries = null;
			if (this.IndependentSeries != null)
			{
				this.DataCount = this.IndependentSeries.Count;
				this.IndependentSeries.CacheValues(0, DataCount, false);
			}
			else
				this.DataCount = 0;
		}
		protected virtual void PrepareSeries(Series series)
		{
			// Caches no more than the series has: with DataCount 10 and a series of 6 values, only
			// 6 are cached.
			series.CacheValues(0, Math.Min(this.DataCount, series.Count), false);
		}

		public event EventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(EventArgs e)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, e);
		}

		protected virtual int LegendMarkerWidth { get { return _LegendMarkerWidth; } }

		protected virtual int LegendMarkerMinOffset	{ get { return _LegendMarkerMinOffset; } }

		protected virtual int LegendMarkerMinSize { get { return _LegendMarkerMinSize; } }

		/// <summary>
		/// The alignment and column count come from the owning control unless a subclass overrides
		/// them.
		/// </summary>
		protected virtual LegendAlignment LegendAlign { get { return Parent.LegendAlign; } }

		protected virtual int LegendColumns { get { return Parent.LegendColumns; } }
		/// <summary>
		/// The margins surround the legend block and are added to the space it takes from the chart
		/// area.
		/// </summary>
		public virtual Rectangle DrawLegend(Graphics graphics, SeriesCollection seriesCollection,
			Rectangle chartArea, MarginPadding legendMargin)
		{
			// DpiX/96 is the scale relative to the 96 DPI base sizes.
			float dpi = graphics.DpiX / 96;
			int markerWidth = (int)Math.Ceiling(LegendMarkerWidth * dpi);
			int markerSize = (int)Math.Ceiling(LegendMarkerMinSize * dpi);

			// The area comes back unchanged when there is nothing to draw, so the chart then gets
			// the full area.
			if (!PrepareChart(seriesCollection, chartArea))
				return chartArea;
			if (this.VisibleCount == 0)
				return chartArea;

			// prepare strings
			string[] strings = new string[this.VisibleCount];
			Size[] sizes = new Size[this.VisibleCount];
			Font font = this.Parent.Font;
			for (int i = 0; i < this.VisibleCount; i++)
			{
				strings[i] = this.VisibleSeries[i].Name;
				SizeF size = graphics.MeasureString(strings[i], font);
				sizes[i].Width = (int)Math.Ceiling(size.Width);
				sizes[i].Height = (int)Math.Ceiling(size.Height);
			}
			// calculate legend rectangle dimensions
			int columnWidth = markerSize;
			for (int i = 0; i < this.VisibleCount; i++)
			{
				columnWidth = Math.Max(columnWidth, sizes[i].Width);
			}
			columnWidth += markerSize;
			if (columnWidth > chartArea.Width)
				columnWidth = chartArea.Width;
			// A value below 1 means auto: one column for side legends, otherwise as many as fit.
			// For example, 300/67 gives 4, reduced to 3 when only 3 series are visible.
			int columns = LegendColumns;
			if (columns < 1)
			{
				if (this.LegendAlign == LegendAlignment.Left ||
					this.LegendAlign == LegendAlignment.Right)
					columns = 1;
				else
					columns = chartArea.Width / columnWidth;
			}
			if (columns > this.VisibleCount)
				columns = this.VisibleCount;
			int legendWidth = columns * columnWidth;
			// This is ceiling division: 5 series in 2 columns give 2 rows, and 2*2<5 raises it to
			// 3.
			int rows = this.VisibleCount / columns;
			if (rows * columns < this.VisibleCount)
				rows++;
			int[] rowHeights = new int[rows];
			int legendHeight = 0;
			// Each row's height is the tallest name in it, never below the marker size; a row
			// closes at every columns-th item or at the last item.
			int currentHeight = markerSize;
			for (int i = 0; i < this.VisibleCount; i++)
			{
				int p = sizes[i].Height;
				if (currentHeight < p)
					currentHeight = p;
				if (i == this.VisibleCount - 1 || i % columns == columns - 1) // last in row
				{
					rowHeights[i / columns] = currentHeight;
					legendHeight += currentHeight;
					currentHeight = markerSize;
				}
			}
			// The unclamped-to-margins original height is kept to stop the draw loop below.
			int areaHeight = chartArea.Height;
			if (legendHeight > chartArea.Height)
				legendHeight = chartArea.Height;

			// get legend rectangle
			int left = chartArea.Left;
			int top = chartArea.Top;
			// The legend takes its extent plus margins from one side of the chart area. Right and
			// Left center it vertically, and Top, Default and Bottom center it horizontally.
			switch (this.LegendAlign)
			{
				case LegendAlignment.Right:
					left += chartArea.Width - legendWidth - legendMargin.Left - legendMargin.Right;
					top += (chartArea.Height - legendHeight)/2;
					chartArea.Width -= legendWidth + legendMargin.Left + legendMargin.Right;
					break;
				case LegendAlignment.Left:
					top += (chartArea.Height - legendHeight)/2;
					chartArea.X += legendWidth + legendMargin.Left + legendMargin.Right;
					chartArea.Width -= legendWidth + legendMargin.Left + legendMargin.Right;
					break;
				case LegendAlignment.Top:
				case LegendAlignment.Default:
					left += (chartArea.Width - legendWidth)/2;
					chartArea.Y += legendHeight + legendMargin.Top + legendMargin.Bottom;
					chartArea.Height -= legendHeight + legendMargin.Top + legendMargin.Bottom;
					break;
				case LegendAlignment.Bottom:
					left += (chartArea.Width - legendWidth)/2;
					top += chartArea.Height - legendHeight - legendMargin.Top - legendMargin.Bottom;
					chartArea.Height -= legendHeight + legendMargin.Top + legendMargin.Bottom;
					break;
			}
			// we are actually drawing now
			int currentTop = top;
			for (int row = 0; row < rows; row++)
			{
				int rowHeight = rowHeights[row];
				for (int col = 0; col < columns; col++)
				{
					// Items are laid out row by row, so item index = row*columns + col.
					int col1 = row * columns + col;
					if (col1 >= this.VisibleCount)
						break;
					int currentLeft = left + columnWidth * col;

					// Centers the marker in the row, but never closer than the minimum offset; for
					// a row 18 high and marker 8 this gives 5.
					int dy = Math.Max(_LegendMarkerMinOffset, (rowHeight - markerWidth)/2); // marker offset from top of cell

					// draw marker
					graphics.FillRectangle(Utility.GetBrush(
						this.VisibleSeries[col1].Color), currentLeft + _LegendMarkerMinOffset +
						legendMargin.Left, currentTop + dy + legendMargin.Top, markerWidth, markerWidth);
					// draw rectangle
					graphics.DrawRectangle(Utility.GetPen(
						this.Parent.ForeColor),	currentLeft + _LegendMarkerMinOffset + legendMargin.Left, currentTop + dy + legendMargin.Top,
						markerWidth, markerWidth);
					// draw text
					graphics.DrawString(strings[col1], font,	Utility.GetBrush(this.Parent.ForeColor),
						currentLeft + markerSize + legendMargin.Left, currentTop + legendMargin.Top);
				}
				currentTop += rowHeight;

				// Rows past the original area height are not drawn.
				if (currentTop - top > areaHeight)
				{
					break;
				}
			}
			return chartArea;
		}

		/// <summary>
		/// Does nothing by default; CompactChart.ScaleControl calls it on every chart kind.
		/// </summary>
		public virtual void Scale(System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
		}
	}
}
