/*
 * Keeps the chart's ordered list of series and ties each member to its owning chart. The
 * CollectionBase hooks reject anything that is not a Series or that already has a Parent. On
 * insert or replace they set Parent and subscribe to the series' Changed event, and on remove,
 * replace or clear they undo both. Every add, replace, remove and clear, and every later change of
 * a member, clears the owner's Valid flag.
 */
using System;
using System.Collections;

namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// Represents a collection of <see cref="T:Renvaren.Controls.CompactChart.Series"/> to display.
	/// </summary>
	public class SeriesCollection : CollectionBase
	{
		/// <summary>
		/// Copied into each member's Parent on registration, and marked invalid whenever the
		/// collection or a member changes.
		/// </summary>
		private CompactChart Parent;

		public SeriesCollection(CompactChart parent)
		{
			Parent = parent;
		}

		/// <summary>
		/// Removes a specific series from the collection
		/// </summary>
		/// <param name="series">The Series to remove from the collection</param>
		public void Remove(Series series)
		{
			List.Remove(series);
		}

		/// <summary>
		/// Adds a Series to the end of the collection
		/// </summary>
		/// <param name="series">The Series to be added to the end of the collection</param>
		/// <returns>The position into which the new element was inserted</returns>
		public int Add(Series series)
		{
			return List.Add(series);
		}
		
		/// <summary>
		/// Inserts the Series at specified index
		/// </summary>
		/// <param name="index"></param>
		/// <param name="series"></param>
		public void Insert(int index, Series series) 
		{ 
			List.Insert(index, series); 
		} 

		/// <summary>
		/// determines whether the collection contains a specific series
		/// </summary>
		/// <param name="series">The Series to locate in the collection</param>
		/// <returns></returns>
		public bool Contains(Series series)
		{
			return InnerList.Contains(series);
		}

		/// <summary>
		/// Gets a Series by its index.
		/// </summary>
		public Series this[int index]
		{
			get
			{
				return (Series) InnerList[index];
			}
		}

		/// <summary>
		/// Gets a Series by its name.
		/// </summary>
		public Series this[string name]
		{
			get
			{
				// A linear search that returns the first exact Name match, so with duplicate names
				// the earlier series wins.
				foreach(Series series in InnerList)
				{
					if(series.Name == name)
						return series;
				}
				// An unknown name throws instead of returning null, so XYChart's lookup of
				// Y1SeriesName and Y2SeriesName fails on a name that is not in the collection.
				throw new IndexOutOfRangeException();
			}
		}

        /// <summary>
        /// Gets count of visible series.
        /// </summary>
        public int VisibleCount
        {
            get
            {
                int count = 0;
                foreach (Series item in InnerList)
                {
                    if (item.IsVisible) count++;
                }
                return count;
            }
        }

		#region Overrides

		/// <summary>
		/// Removes all series from the collection
		/// </summary>
		protected override void OnClear()
		{
			// Members are unregistered before the base clear empties the inner list, since after
			// that they can no longer be reached to reset Parent and drop the handler.
			foreach (Series series in InnerList)
			{
				Unregister(series);
			}
			base.OnClear ();
		}

		/// <summary>
		/// Before a new item is inserted
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnInsert(int index, Object value) 
		{ 
			Series series = value as Series;
			if (series == null)
				throw new ArgumentException();
			// A series can belong to only one chart at a time, which also stops the same series
			// from being added twice, because its first insertion already set Parent.
			if (series.Parent != null)
				throw new ArgumentException();
			base.OnInsert (index, value);
		} 

		/// <summary>
		/// Before the value in the existing key is updated or before a new value in the key is added
		/// </summary>
		/// <param name="index"></param>
		/// <param name="oldValue"></param>
		/// <param name="newValue"></param>
		protected override void OnSet (int index, Object oldValue, Object newValue) 
		{
			Series series = newValue as Series;
			if (series == null)
				throw new ArgumentException();
			// Same ownership rule as insertion, so assigning a slot the series already in it also
			// throws, because that series still has Parent set.
			if (series.Parent != null)
				throw new ArgumentException();
			base.OnSet(index, oldValue, newValue);
		}

		/// <summary>
		/// After a new item is inserted
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnInsertComplete(int index, Object value)
		{
			base.OnInsertComplete(index, value);
			// Registration runs only after the base insert succeeded, so a rejected insertion
			// leaves the series untouched.
			Register(value as Series);
		}

		/// <summary>
		/// After the value in the existing key is updated or after a new value in the key is added
		/// </summary>
		/// <param name="index"></param>
		/// <param name="oldValue"></param>
		/// <param name="newValue"></param>
		protected override void OnSetComplete(int index, Object oldValue, Object newValue)
		{
			base.OnSetComplete (index, oldValue, newValue);
			// The replaced series is released before the new one is attached, so a series holds
			// Parent only while it is in the list.
			Unregister(oldValue as Series);
			Register (newValue as Series);
		}

		/// <summary>
		/// Before an item is removed 
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnRemove (int index, Object value) 
		{ 
			// Detached before it leaves the list; the chart is invalidated afterwards, in
			// OnRemoveComplete.
			Unregister(value as Series);
			base.OnRemove (index, value); 
		} 

		/// <summary>
		/// After an item is removed
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnRemoveComplete(int index, Object value)
		{
			OnSeriesChanged(value as Series);
		}

		/// <summary>
		/// After the collection was cleared
		/// </summary>
		protected override void OnClearComplete()
		{
			OnSeriesChanged(null);
		}

		private void Register(Series series)
		{
			// The data-bound series types read Parent to reach their rows and columns, so it must
			// be set before they are read.
			series.Parent = Parent;
			series.Changed += new EventHandler(OnSeriesChanged);
			OnSeriesChanged(series);
		}

		private void Unregister(Series series)
		{
			series.Parent = null;
			// A new delegate for the same instance and method compares equal, so this removes the
			// handler that Register added.
			series.Changed -= new EventHandler(OnSeriesChanged);
		}

		private void OnSeriesChanged(object sender, EventArgs e)
		{
			OnSeriesChanged(sender as Series);
		}

		private void OnSeriesChanged(Series series)
		{
			// Every change path ends here, and it only clears the flag.
			Parent.Valid = false;
		}

		#endregion
	}
}
