/*
 * Presents a set of column series as one series that is neither drawn nor selected as a unit; each
 * column paints and hit-tests itself. The row count is the shortest column's count.
 * ValidateRowCount recomputes it after columns are added or removed, after data or role changes,
 * and after scale-type changes. Columns are sorted lazily into primary and secondary groups, and
 * series with a column view in each group form a bar group drawn side by side or stacked.
 * m_recalculateGroups marks that sorting as stale, and painting and visible-range queries rebuild
 * it. One argument series, from an Arguments column or a FinancialSeries, is shared with the data
 * columns.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;



namespace Renvaren.UICharts
{
	public class TableSeries : Series
	{
		SeriesCollection m_column;
		/// <summary>
		/// Argument series shared by the table: an Arguments column, or the arguments taken from
		/// the first FinancialSeries added while none was set. It is cleared when its source column
		/// is removed.
		/// </summary>
		internal Series m_ownArguments;
		/// <summary>
		/// Column count cached by ValidateRowCount; HasSelectedSeries iterates up to it.
		/// </summary>
		int m_columns;
		/// <summary>
		/// Set by every change that can move a column between groups; RecalculateGroups clears it
		/// on the next paint or visible-range query.
		/// </summary>
		bool m_recalculateGroups = true;
		/// <summary>
		/// Columns with PrimaryData and SecondaryData roles, each with a cached visible range for
		/// the argument range it was computed for.
		/// </summary>
		DataCache m_primary = new DataCache();
		DataCache m_secondary = new DataCache();
		/// <summary>
		/// Column-view series of each group; RecalculateGroups empties a list holding a single
		/// series, so a lone bar is painted as an ordinary series.
		/// </summary>
		List<Series> m_primaryBars = new List<Series>();
		List<Series> m_secondaryBars = new List<Series>();

		#region Constructors
		public TableSeries()
		{
			// The table is a container, so its own selection and drawing flags are cleared.
			m_flags &= ~(SeriesInternalFlags.IsSelectable | SeriesInternalFlags.Drawable);
			m_column = new SeriesCollection(this);
		}

		internal TableSeries(UIChartBase chart)
		{
			m_flags &= ~(SeriesInternalFlags.IsSelectable | SeriesInternalFlags.Drawable);
			m_column = new SeriesCollection(this);
			m_chart = chart;
		}

		/// <summary>
		/// A null array gives an empty table.
		/// </summary>
		public TableSeries(Series[] columns)
		{
			m_flags &= ~(SeriesInternalFlags.IsSelectable | SeriesInternalFlags.Drawable);
			m_column = new SeriesCollection(this);
			if (columns != null)
			{
				for (int i = 0; i < columns.Length; i++)
					m_column.Add(columns[i]);
			}
		}
		#endregion

		#region Destructor
		/// <summary>
		/// Column handlers are detached before the collection is disposed so columns stop calling
		/// back into this table.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_column != null)
				{
					m_columns = 0;
					m_ownArguments = m_arguments = null;
					for(int i = 0; i < m_column.Count; ++ i)
					{
						m_column[i].PropertyChanged -= new ChartPropertyChangedHandler(ColumnPropertyChanged);
						m_column[i].DataSourceChanged -= new ChartDataChangedHandler(ColumnDataSourceChanged);
					}
					m_column.Dispose();
					m_column = null;
				}
			}
			base.Dispose (disposing);
		}
		#endregion

		#region Indexers
		/// <summary>
		/// Returns the shared argument value for a row, or null with no arguments; assignments are
		/// ignored.
		/// </summary>
		public override object this[int index]
		{
			get 
			{
				if (m_arguments == null) return null;
				return m_arguments[index];
			}
			set 
			{
			}
		}

		/// <summary>
		/// Reads row from column col; assignments are ignored.
		/// </summary>
		public virtual object this[int col, int row]
		{
			get { return m_column[col][row]; }
			set { }
		}

		//! One dimensions number of rows
		public int Rows
		{
			get { return m_count; }
		}

		//! Two dimensions number of columns
		public int Columns
		{
			get { return m_columns; }
		}

		//! Collection of series which make up the table series
		public SeriesCollection Column
		{
			get { return m_column; }
		}
		#endregion

		/// <summary>
		/// Marks groups stale before adding so the new column is sorted on the next paint.
		/// </summary>
		public void AddColumn(Series series)
		{
			m_recalculateGroups = true;
			m_column.Add(series);
			ValidateRowCount();
		}

		#region Internals
		internal override void SetOwner(UIChartBase chart)
		{
			m_chart = chart;
			if (m_column != null)
			{
				for(int i = 0; i < m_column.Count; ++ i)
				{
					m_column[i].SetOwner(chart);
				}
			}
		}

		/// <summary>
		/// An Arguments column becomes the shared arguments. For a data column, when no shared
		/// arguments exist, a FinancialSeries' arguments are adopted, subscribed to like a column
		/// and reported to the chart as a series of its own. Data columns without arguments then
		/// receive the shared ones, and the row count is refreshed.
		/// </summary>
		protected internal virtual void OnColumnAdded(Series series)
		{
			m_recalculateGroups = true;
			series.PropertyChanged += new ChartPropertyChangedHandler(ColumnPropertyChanged);
			series.DataSourceChanged += new ChartDataChangedHandler(ColumnDataSourceChanged);
			if (series.m_displayType == DisplayType.Arguments)
			{
				m_ownArguments = m_arguments = series;
				SetArguments(series);
			}
			else
			{
				if (m_ownArguments == null)
				{
					FinancialSeries fs = series as FinancialSeries;
					if (fs != null)
					{
						if ((m_ownArguments = fs.Arguments) != null)
						{
							m_arguments = m_ownArguments;
							SetArguments(m_ownArguments);
							m_ownArguments.PropertyChanged += new ChartPropertyChangedHandler(ColumnPropertyChanged);
							m_ownArguments.DataSourceChanged += new ChartDataChangedHandler(ColumnDataSourceChanged);
							m_chart.OnSeriesAdded(m_ownArguments);
						}
					}
				}
				if (m_ownArguments != null && series.m_arguments == null)
					series.SetArguments(m_ownArguments);
			}
			if (m_chart != null)
				m_chart.OnSeriesAdded(series);
			ValidateRowCount();
		}

		/// <summary>
		/// When the removed column is the argument source, directly or through its FinancialSeries
		/// arguments, the shared arguments are cleared before the column's handlers are detached.
		/// </summary>
		protected internal virtual void OnColumnRemoved(Series series)
		{
			m_recalculateGroups = true;
			if (m_chart != null)
				m_chart.OnSeriesRemoved(series);
			if (m_ownArguments == series)
			{
				m_ownArguments = null;
				SetArguments(null);
			}
			else if (m_ownArguments != null && series is FinancialSeries && m_ownArguments == ((FinancialSeries)series).Arguments)
			{
				m_chart.OnSeriesRemoved(m_ownArguments);
				m_ownArguments.PropertyChanged -= new ChartPropertyChangedHandler(ColumnPropertyChanged);
				m_ownArguments.DataSourceChanged -= new ChartDataChangedHandler(ColumnDataSourceChanged);
				m_ownArguments = null;
				SetArguments(null);
			}
		
			series.PropertyChanged -= new ChartPropertyChangedHandler(ColumnPropertyChanged);
			series.DataSourceChanged -= new ChartDataChangedHandler(ColumnDataSourceChanged);
			ValidateRowCount();
		}
		
		/// <summary>
		/// Recomputes rows first, then forwards the change with the column collection as the value
		/// and the column count.
		/// </summary>
		void ColumnDataSourceChanged(object sender, ChartDataChangedEventArgs e)
		{
			ValidateRowCount();
			base.OnDataSourceChanged(m_column, m_columns, e.DataSourceUpdated);
		}

		/// <summary>
		/// A role or scale-type change can move a column between groups or alter the range, so
		/// groups and rows are rebuilt; every change is forwarded.
		/// </summary>
		void ColumnPropertyChanged(object sender, ChartPropertyChangedEventArgs e)
		{
			if ((e.Flags & PropertyChangedFlags.SeriesRoleChange) == PropertyChangedFlags.SeriesRoleChange || (e.Flags & PropertyChangedFlags.ScaleTypeChange) == PropertyChangedFlags.ScaleTypeChange)
			{
				m_recalculateGroups = true;
				ValidateRowCount();
			}
			OnPropertyChanged(e.Flags, e.PropertyName);
		}

		/// <summary>
		/// Pushes the table's data source into each column, then passes the resulting shortest row
		/// count to the base.
		/// </summary>
		protected override void OnDataSourceChanged(object value, int count, bool bSrcUpdated)
		{
			m_count = 0;
			m_recalculateGroups = true;
			for(int i = m_column.Count - 1; i >= 0; -- i)
			{
				m_column[i].SetDataSource(value, count);
			}
			ValidateRowCount();
			base.OnDataSourceChanged(value, m_count, bSrcUpdated);
		}

		/// <summary>
		/// On a view change, picks the per-row value function: stacked bar uses the sum of absolute
		/// values, full stacked bar uses a constant 100, and other views use the plain sum. Each
		/// test skips reassigning a delegate that is already in place.
		/// </summary>
		protected internal override void OnPropertyChanged(PropertyChangedFlags changeType, string propertyName)
		{
			if (changeType == PropertyChangedFlags.ViewTypeChange)
			{
				ResetCache();
				m_recalculateGroups = true;
				if (ViewType == ViewType.StackedBar && ToDouble != SumOfAbsValues)
					ToDouble = new SeriesValueDelegate(SumOfAbsValues);
				else if (ViewType == ViewType.FullStackedBar && ToDouble != SumOf100)
					ToDouble = new SeriesValueDelegate(SumOf100);
				else if (ViewType != ViewType.StackedBar && ViewType != ViewType.FullStackedBar && ToDouble != SumOfValues)
					ToDouble = new SeriesValueDelegate(SumOfValues);
			}

			base.OnPropertyChanged(changeType, propertyName);
		}

		/// <summary>
		/// Full stacked bars span 0 to 100. Stacked bars use each row's sum of absolute column
		/// values. Other views use the individual values, because each column is independent. For
		/// columns (3, 1) and (-2, 1), the row sums are 5 and 2, giving 2 to 5, while the value
		/// range is -2 to 3. endIdx is clipped to the last row. An empty table or an endIdx of zero
		/// or less returns NULL.
		/// </summary>
		protected override ValueRange OnCalculateRange(int startIdx, int endIdx)
		{
			if (m_viewType == ViewType.FullStackedBar)
				return new ValueRange(0, 100);
			else if (m_viewType == ViewType.StackedBar)
			{
				if (m_count <= 0 || endIdx <= 0) return ValueRange.NULL;
				if (endIdx >= m_count) endIdx = m_count - 1;

				if (m_actualScaleType == ScaleType.Numeric)
				{
					int colCount = m_column.Count;
					if (colCount > 0)
					{
						if (CalculateNumericRange != null)
							return CalculateNumericRange(startIdx, endIdx);

						ValueRange r = new ValueRange();
						// Starting at the int extremes lets the first row's sum replace both
						// bounds.
						r.m_min = int.MaxValue;
						r.m_max = int.MinValue;

						for (int currentIdx = startIdx; currentIdx <= endIdx; currentIdx++)
						{
							double sum = 0d;
							for (int i = 0; i < colCount; i++)
							{
								double value = m_column[i].ToDouble(currentIdx);
								sum += value < 0 ? -value : value;
							}

							if (sum > r.m_max) r.m_max = sum;
							if (sum < r.m_min) r.m_min = sum;
						}
						return r;
					}
				}
			}
			else // dont have to be stacked bar type - for example - it works as scatter - every serie is independent
			{
				if (m_count <= 0 || endIdx <= 0) return ValueRange.NULL;
				if (endIdx >= m_count) endIdx = m_count - 1;

				if (m_actualScaleType == ScaleType.Numeric)
				{
					int colCount = m_column.Count;
					if (colCount > 0)
					{
						if (CalculateNumericRange != null)
							return CalculateNumericRange(startIdx, endIdx);

						ValueRange r = new ValueRange();
						r.m_min = int.MaxValue;
						r.m_max = int.MinValue;

						for (int currentIdx = startIdx; currentIdx <= endIdx; currentIdx++)
						{
							for (int i = 0; i < colCount; i++)
							{
								double value = m_column[i].ToDouble(currentIdx);
								if (value > r.m_max) r.m_max = value;
								if (value < r.m_min) r.m_min = value;
							}
						}
						return r;
					}
				}
			}

			// Reached for a non-numeric scale or a table with no columns: the range comes from the
			// first and last row values.
			return new ValueRange(ToDouble(0), ToDouble(m_count - 1));
		}

		/// <summary>
		/// The primary cache's ArgumentRange records the last argument range seen. When it differs,
		/// the assignments leave each cache with a NULL visible range or an ArgumentRange that does
		/// not match, so CalculateVisibleRange recomputes both groups. Columns already owned by a
		/// chart are notified, then the view.
		/// </summary>
		protected internal override void OnVisibleArgumentRangeChanged(ValueRange arguments)
		{
			if (m_ownArguments != null)
				m_ownArguments.OnVisibleArgumentRangeChanged(arguments);
			base.OnVisibleArgumentRangeChanged(arguments);
			if (m_primary.ArgumentRange != arguments)
			{
				int colCount = m_column.Count;
				m_primary.ArgumentRange = m_secondary.VisibleRange = arguments;
				m_primary.VisibleRange = m_secondary.ArgumentRange = ValueRange.NULL;
				for (int i = 0; i < colCount; i++)
				{
					Series series = m_column[i];
					if (series != null && series.m_chart != null)
						series.OnVisibleArgumentRangeChanged(arguments);
				}
				if (m_view != null)
					m_view.OnVisibleArgumentRangeChanged();
			}
		}

		/// <summary>
		/// Returns the union of the visible ranges of the group's columns, skipping columns with no
		/// rows, with auto-range disabled or with a NULL range; for example, 0..10 and -5..4 give
		/// -5..10. The result is cached until the argument range changes. Any type other than
		/// PrimaryData or SecondaryData yields NULL.
		/// </summary>
		internal ValueRange CalculateVisibleRange(DisplayType type, ValueRange arguments)
		{
			if (m_recalculateGroups)
				RecalculateGroups();
			DataCache cache;
			if (type == DisplayType.PrimaryData) cache = m_primary;
			else if (type == DisplayType.SecondaryData) cache = m_secondary;
			else return ValueRange.NULL;

			if (!cache.VisibleRange.IsNULL && cache.ArgumentRange == arguments)
				return cache.VisibleRange;

			ValueRange range = ValueRange.NULL;
			int colCount = cache.Count;
			// Stored before the loop so that the cached result is tied to these arguments.
			cache.ArgumentRange = arguments;
			for (int i = 0; i < colCount; i++)
			{
				Series series = cache[i];
				if (series.Count <= 0) continue;
				if (series.ApplyForAutoRangeCalculation == false) continue;
				ValueRange r = series.VisibleRange;
				if (r.IsNULL) continue;

				if (range.IsNULL)
				{
					range = r;
				}
				else
				{
					if (range.m_min > r.m_min)
						range.m_min = r.m_min;
					if (range.m_max < r.m_max)
						range.m_max = r.m_max;
				}
			}
			return cache.VisibleRange = range;
		}

		/// <summary>
		/// Rows are the minimum column count: columns of 10, 7 and 12 rows give 7, and no columns
		/// give 0. Cached ranges are reset because they depend on the rows.
		/// </summary>
		void ValidateRowCount()
		{
			m_count = 0;
			ResetCache();

			if ((m_columns = m_column.Count) > 0)
			{
				m_count = m_column[0].Count;
				for (int i = 1; i < m_columns; i++)
				{
					int n = m_column[i].Count;
					if (m_count > n)
						m_count = n;
				}
			}
		}

		/// <summary>
		/// With a stacked bar view, the view hit-tests the point. Hitting the already selected
		/// index clears the selection, and the call returns true when an index stays selected.
		/// Otherwise the bar group, primary if any, and then the ungrouped data columns each get
		/// the point, and the call returns false.
		/// </summary>
		internal override bool Select(Point p)
		{
			int colCount = m_column.Count;
			int index = -1;
			if (!IsVisible) return false;

			if (m_view != null)
			{
				if (m_view is StackedBarView)
				{
					index = m_view.HitTest(p);
					if (m_selectedIndex == index) index = -1;
					SelectedIndex = index;
					return index >= 0;
				}
				else
				{
					List<Series> g = m_primaryBars.Count > 0 ? m_primaryBars : m_secondaryBars;
					int gc = g.Count;
					for (int i = 0; i < gc; ++i)
						g[i].Select(p);
				}
			}
			for (int i = 0; i < colCount; i++)
			{
				Series series = m_column[i];
				if ((series.m_flags & SeriesInternalFlags.InternalGroup) == 0)
				{
					if (series.m_displayType == DisplayType.PrimaryData || series.m_displayType == DisplayType.SecondaryData)
						series.Select(p);
				}
			}
			return false;
		}

		/// <summary>
		/// True when any column is selected as a whole or has a selected point.
		/// </summary>
		internal bool HasSelectedSeries
		{
			get
			{
				for (int i = m_columns - 1; i >= 0; i--)
				{
					Series series = m_column[i];
					if (series.IsSelected || series.SelectedIndex >= 0)
						return true;
				}
				return false;
			}
		}

		internal void ResetCache()
		{
			m_primary.VisibleRange = m_primary.ArgumentRange = ValueRange.NULL;
			m_secondary.VisibleRange = m_secondary.ArgumentRange = ValueRange.NULL;
		}

		/// <summary>
		/// The flag is cleared first, and nested table series are regrouped before their own View
		/// is checked. Every column loses InternalGroup and then regains it if it joins a bar list.
		/// An Arguments column becomes the shared arguments.
		/// </summary>
		private void RecalculateGroups()
		{
			int n = m_column.Count;
			m_recalculateGroups = false;
			m_primary.Clear();
			m_secondary.Clear();
			m_primaryBars.Clear();
			m_secondaryBars.Clear();
			ResetCache();
			for (int i = 0; i < n; ++i)
			{
				Series series = m_column[i];
				TableSeries ts = series as TableSeries;
				if (ts != null && ts.m_recalculateGroups)
					ts.RecalculateGroups();
				series.m_flags &= ~SeriesInternalFlags.InternalGroup;
				if (series.m_displayType == DisplayType.PrimaryData)
				{
					m_primary.Add(series);
					if (series.View is ColumnView)
					{
						series.m_flags |= SeriesInternalFlags.InternalGroup;
						m_primaryBars.Add(series);
					}
				}
				else if (series.m_displayType == DisplayType.SecondaryData)
				{
					m_secondary.Add(series);
					if (series.View is ColumnView)
					{
						series.m_flags |= SeriesInternalFlags.InternalGroup;
						m_secondaryBars.Add(series);
					}
				}
				else if (series.m_displayType == DisplayType.Arguments)
				{
					m_ownArguments = series;
					if (m_arguments != series)
						SetArguments(series);
				}
			}
			
			// if there is just one bar series, there is no use for grouping
			if (m_primaryBars.Count == 1)
			{
				m_primaryBars[0].m_flags &= ~SeriesInternalFlags.InternalGroup;
				m_primaryBars.Clear();
			}
			if (m_secondaryBars.Count == 1)
			{
				m_secondaryBars[0].m_flags &= ~SeriesInternalFlags.InternalGroup;
				m_secondaryBars.Clear();
			}
		}

	
		/// <summary>
		/// Bar groups are painted first, each with the axis matching its group. Ungrouped columns
		/// follow, and e.m_axisY is set before each call because series read the axis from the
		/// event args.
		/// </summary>
		protected internal override void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea, int pointShift, int pointWidth)
		{
			UIChart chart = e.Chart;
			if (chart == null) return;
			int seriesCount = m_column.Count;

			if (m_recalculateGroups)
				RecalculateGroups();

			if (m_primaryBars.Count > 0)
			{
				e.m_axisY = chart.AxisY;
				DrawGroup(e, chartArea, m_primaryBars, pointShift, pointWidth);
			}
			if (m_secondaryBars.Count > 0)
			{
				e.m_axisY = chart.AxisSecondaryY;
				DrawGroup(e, chartArea, m_secondaryBars, pointShift, pointWidth);
			}
			for (int i = 0; i < seriesCount; i++)
			{
				Series series = m_column[i];
				if ((series.m_flags & SeriesInternalFlags.InternalGroup) == 0)
				{
					if (series.m_displayType == DisplayType.PrimaryData)
					{
						e.m_axisY = chart.AxisY;
						series.OnPaint(e, chartArea, pointShift, pointWidth);
					}
					else if (series.m_displayType == DisplayType.SecondaryData)
					{
						e.m_axisY = chart.AxisSecondaryY;
						series.OnPaint(e, chartArea, pointShift, pointWidth);
					}
				}
			}
		}

		/// <summary>
		/// The table's own View decides how a group is laid out, and each member takes the table's
		/// point location.
		/// </summary>
		void DrawGroup(UIChartPaintEventArgs e, Rectangle chartArea, List<Series> series, int pointShift, int pointWidth)
		{
			SeriesView sv = View;
			PointLocation pl = sv.PointLocation;
			Point o = chartArea.Location;
			int n = series.Count;

			if (sv is ColumnView)
			{
				// Side by side, a point's bar width is split among n series. With BarWidth 30 and
				// n 3, each bar gets 10, and pointShift P becomes P-15+5, so the bars sit at P-10,
				// P and P+10. Bars are at least 1 pixel wide.
				if (sv.m_bSharePointSpace)
				{
					ColumnView cv = sv as ColumnView;
					cv.m_origin = o;
					cv.Initialize(e, pointShift, pointWidth);
					int barWidth = cv.BarWidth / n;
					if (barWidth <= 0) barWidth = 1;
					int totalWidth = n * barWidth;
					pointShift -= (int)((.5 + totalWidth) / 2d);
					pointShift += (barWidth / 2);
					for (int i = 0; i < n; i++)
					{
						Series s = series[i];
						ColumnView acv = series[i].View as ColumnView;
						acv.ResetBarSpace();
						acv.m_defaultPointLocation = pl;
						s.OnPaint(e, chartArea, pointShift, barWidth);
						pointShift += barWidth;
					}
					return;
				}
				else if (sv is StackedBarView)
				{
					// Each member view gets the shared origin and is initialized before the
					// stacked view paints the whole group.
					for (int i = 0; i < n; i++)
					{
						SeriesView s = series[i].View;
						s.m_defaultPointLocation = pl;
						s.m_origin = o;
						s.Initialize(e, pointShift, pointWidth);
					}
					sv.m_origin = o;
					sv.Initialize(e, pointShift, pointWidth);
					((StackedBarView)sv).OnPaint(e, series, chartArea);
					return;
				}
			}
			// Other views paint each member at full point width in the same place.
			for (int i = 0; i < n; ++i)
			{
				series[i].View.m_defaultPointLocation = pl;
				series[i].OnPaint(e, chartArea, pointShift, pointWidth);
			}
		}

		/// <summary>
		/// Columns are scaled before the table itself.
		/// </summary>
		protected internal override void ScaleElement(SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			int n = m_column.Count;
			for(int i = 0; i < n; ++ i)
			{
				m_column[i].ScaleElement(factor, specified);
			}
			base.ScaleElement (factor, specified);
		}

		/// <summary>
		/// List of a group's columns plus the argument range and the visible range cached for it.
		/// </summary>
		internal class DataCache : List<Series>
		{
			public ValueRange ArgumentRange;
			public ValueRange VisibleRange;
		}
		#endregion Internals

		#region Stacked bar methods

		internal double SumOf100(int index) { return 100; }

		/// <summary>
		/// Uses the primary bar group when it has members, otherwise the secondary one; values 3
		/// and -2 give 5.
		/// </summary>
		internal double SumOfAbsValues(int index)
		{
			double sum = 0d;
			int barSerieCount = m_primaryBars.Count;
			if (barSerieCount > 0)
			{
				for (int i = 0; i < barSerieCount; i++)
				{
					double n = m_primaryBars[i].ToDouble(index);
					sum += n > 0 ? n : -n;
				}
			}
			else
			{
				barSerieCount = m_secondaryBars.Count;
				for (int i = 0; i < barSerieCount; i++)
				{
					double n = m_secondaryBars[i].ToDouble(index);
					sum += n > 0 ? n : -n;
				}
			}
			return sum;
		}

		/// <summary>
		/// Same group choice as SumOfAbsValues but keeps signs: 3 and -2 give 1. With no bar groups
		/// both return 0.
		/// </summary>
		internal double SumOfValues(int index)
		{
			double sum = 0d;
			int barSerieCount = m_primaryBars.Count;
			if (barSerieCount > 0)
			{
				for (int i = 0; i < barSerieCount; i++)
					sum += m_primaryBars[i].ToDouble(index);
			}
			else
			{
				barSerieCount = m_secondaryBars.Count;
				for (int i = 0; i < barSerieCount; i++)
					sum += m_secondaryBars[i].ToDouble(index);
			}
			return sum;
		}
		#endregion Stacked bar series methods

	}
}
