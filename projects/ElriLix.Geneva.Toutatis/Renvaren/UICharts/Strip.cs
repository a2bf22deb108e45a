using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;
using Renvaren.UIElements;
using Renvaren.UIElements.Design;

namespace Renvaren.UICharts
{
	/// <summary>
	/// A strip is a highlighted section of a chart.
	/// </summary>
	[FilterElement("Renvaren.UIElements.Design.FilterElement")]
	public class Strip : UIBrush
	{

		private ValueRange m_range = ValueRange.NULL;
		private bool m_bVisible = true;

		/// <summary>
		/// Constructor.
		/// </summary>
		public Strip()
		{
		}

		/// <summary>
		/// Value range associated with strip.
		/// </summary>
		public ValueRange Range
		{
			get { return m_range; }
			set 
			{ 
				if(m_range != value)
				{
					m_range = value;
					OnPropertyChanged(BrushProperty.Pattern); 
				}
			}
		}

		/// <summary>
		/// Determines whether strip is visible in the chart or not.
		/// </summary>
		[DefaultValue(true)]
		public bool Visible
		{
			get { return m_bVisible; }
			set
			{
				if(m_bVisible != value)
				{
					m_bVisible = value;
					OnPropertyChanged(BrushProperty.Pattern); 
				}
			}
		}
	}

	/// <summary>
	/// Contains <see cref="Strip"/> used in <see cref="StripCollection"/>.
	/// </summary>
	public class StripCollection :  CollectionBase
	{
		internal UIAxis m_owner;
		private bool m_bVisible = true;

		/// <summary>
		/// Constructs <see cref="StripCollection"/>.
		/// </summary>
		/// <param name="owner"></param>
		public StripCollection(UIAxis owner)
		{
			m_owner = owner;
		}

		internal void Dispose()
		{
			for(int i = 0, count = this.Count; i < count; i++)
			{
				Strip s = InnerList[i] as Strip;
				if(s != null)
				{
					InnerList[i] = null;
					s.Dispose();
				}
			}
			base.OnClear();
		}

		/// <summary>
		/// Determines whether strips are visible in the chart or not.
		/// </summary>
		[DefaultValue(true)]
		public bool Visible
		{
			get { return m_bVisible; }
			set
			{
				if(m_bVisible != value)
				{
					m_bVisible = value;
					m_owner.m_chart.Invalidate();
				}
			}
		}


		/// <summary>
		/// Returns the index of stripcollection's child.
		/// </summary>
		/// <param name="child">Returns the index of stripcollection's child.</param>
		/// <returns>The index of <paramref name="child"/> in StripCollection, if found; otherwise, -1.</returns>
		public int GetChildIndex(Strip child)
		{
			return ((IList)this).IndexOf(child);
		}

		/// <summary>
		/// Return index of specific <see cref="Strip"/>.
		/// </summary>
		/// <param name="value"><see cref="Strip"/> to find.</param>
		/// <returns>Index of specified <see cref="Strip"/>. -1 if <see cref="Strip"/> is not in the collection.</returns>
		public int IndexOf(Strip value)
		{
			return (this.List.IndexOf(value));
		}

		/// <summary>
		/// Determines whether the <see cref="StripCollection"/> contains the specific <see cref="Strip"/>.
		/// </summary>
		/// <param name="value"></param>
		/// <returns>True if specified <see cref="Strip"/> is found in the collection, otherwise false</returns>
		public bool Contains(Strip value) 
		{
			return List.Contains(value);
		}

		/// <summary>
		/// Add specific <see cref="Strip"/> at the end of the collection.
		/// </summary>
		/// <param name="value"><see cref="Strip"/> to add.</param>
		/// <returns>Index of inserted <see cref="Strip"/></returns>
		public int Add(Strip value)
		{
			return List.Add(value);
		}

		/// <summary>
		/// Inserts <see cref="Strip"/> into the collection at a specified index,
		/// </summary>
		/// <param name="index">The insert position.</param>
		/// <param name="value"><see cref="Strip"/> to insert.</param>
		public void Insert(int index, Strip value) 
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Removes specific <see cref="Strip"/> from collection.
		/// </summary>
		/// <param name="value"><see cref="Strip"/> to remove.</param>
		public void Remove(Strip value) 
		{
			List.Remove(value);
		}

		/// <summary>
		/// Gets or sets a <see cref="Strip"/> at the specified collection index.
		/// </summary>
		public Strip this[int index]
		{
			get
			{
				if(index >= 0 && index < List.Count)
					return ((Strip)(List[index]));
				return null;
			}
			set
			{
				if(index >= 0 && index < List.Count)
					List[index] = value;
			}
		}

		/// <summary>
		/// Occurs when an item has been added.
		/// </summary>
		/// <remarks>
		/// This method is called by the <see cref="CollectionBase.Insert"/> method.
		/// </remarks>
		protected override void OnInsertComplete(int index, object value) 
		{
			Strip strip = value as Strip;
			if(strip != null)
			{
				m_owner.m_chart.Invalidate();
			}
			base.OnInsertComplete(index, value);
		}

		/// <summary>
		/// Occurs when an item has been removed.
		/// </summary>
		/// <remarks>
		/// This method is called by the <see cref="CollectionBase.Clear"/> and <see cref="CollectionBase.RemoveAt"/> methods 
		/// and by the indexer <see cref="this"/>.
		/// </remarks>
		protected override void OnRemoveComplete(int index, object value) 
		{
			Strip strip = value as Strip;
			if(strip != null)
			{
				m_owner.m_chart.Invalidate();
			}
			base.OnRemoveComplete(index, value);
		}

		internal void DrawHorizontal(UIPaintEventArgs e, UIAxis axis, int x1, int y1, int x2, int y2)
		{
		
			if(!m_bVisible)
				return;
			double visMin = axis.VisibleRange.m_min, visMax = axis.VisibleRange.m_max;
			foreach(Strip strip in InnerList)
			{
				if(!strip.Visible)
					continue;
				double stripMin = strip.Range.m_min, stripMax = strip.Range.m_max;
				int xMin = x1, xMax = x2;
				if(stripMin > visMax || stripMax < visMin || stripMax - stripMin == 0)
					continue;
				if(stripMin > visMin)
					xMin = axis.ValueToPixelPosition(stripMin);
				if(stripMax < visMax)
					xMax = axis.ValueToPixelPosition(stripMax);

				strip.Draw(e, new Rectangle(xMin, y1, xMax - xMin, y2 - y1));
			}
		}


		internal void DrawVertical(UIPaintEventArgs e, UIAxis axis, int x1, int y1, int x2, int y2)
		{
			if(!m_bVisible)
				return;
			double visMin = axis.VisibleRange.m_min, visMax = axis.VisibleRange.m_max;
			foreach(Strip strip in InnerList)
			{
				if(!strip.Visible)
					continue;
				double stripMin = strip.Range.m_min, stripMax = strip.Range.m_max;
				int yMin = y1, yMax = y2;
				if(stripMin > visMax || stripMax < visMin || stripMax - stripMin == 0)
					continue;
				if(stripMin > visMin)
					yMax = axis.ValueToPixelPosition(stripMin);
				if(stripMax < visMax)
					yMin = axis.ValueToPixelPosition(stripMax);

				strip.Draw(e, new Rectangle(x1, yMin, x2 - x1, yMax - yMin));
			}
		}
	}
}
