/*
 * Holds Level values for one axis and draws each one inside the visible range as a line, plus a
 * zero line when a numeric visible range spans zero. Insert and remove hooks set or clear each
 * Level's owner and notify the axis with ViewChange; Visible, Color and Thickness do the same when
 * their values change. A shared static default pen serves until Color or Thickness is changed,
 * which creates a per-collection pen; a Level's own pen overrides both when drawing.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
    /// <summary>
    /// Summary description for LevelCollection.
    /// </summary>
    public class LevelCollection : System.Collections.CollectionBase
	{
		internal UIAxis m_axis;
		/// <summary>
		/// Static and shared by every collection; Dispose here releases only the per-collection
		/// m_pen.
		/// </summary>
		static internal Pen m_defaultPen = new Pen(Color.DarkGray);
		
		//-----------------
		// constructor
		//-----------------
		public LevelCollection(UIAxis owner)
		{
			m_axis = owner;
		}
		//-----------------
		// destructor
		//-----------------
		internal void Dispose()
		{
			// Writes through InnerList, which skips CollectionBase's list hooks, so disposing
			// children sends no owner resets or axis notices; slots are left null.
			System.Int32 count = base.Count;
			for(int i = 0; i < count; i++)
			{
				Level child = base.InnerList[i] as Level;
				if (child != null)
				{
					base.InnerList[i] = null;
					child.Dispose();
				}
			}
			if (m_pen != null)
			{
				m_pen.Dispose();
				m_pen = null;
			}
			base.OnClear();
		}
		//-----------------
		// properties
		//-----------------
		Pen m_pen;
		[DefaultValue(true)]
		public bool Visible
		{
			get{return m_bVisible;}
			set
			{
				if (m_bVisible != value)
				{
					m_bVisible = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "LevelCollection.Visible");
				}
			}
		}

		public Color Color
		{
			get 
			{
				if (m_pen == null)
					return m_defaultPen.Color;
				
				return m_pen.Color;
			}
			set 
			{
				// Comparing against the Color property means setting the current color never
				// creates the private pen; a different one does, through the Pen getter.
				if (Color != value) 
				{
					Pen.Color = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "LevelCollection.Color");
				}
			}
		}
		[DefaultValue(1)]
		public int Thickness
		{
			get 
			{
				if (m_pen == null)
					return 1; // default -> it's just here for the designer. It's not really used

				return (int)m_pen.Width;
			}
			set 
			{
				if (Thickness != value) 
				{
					Pen.Width = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "LevelCollection.Width");
				}
			}
		}

		/// <summary>
		/// Lazily creates this collection's pen from the shared default color, starting at Pen's
		/// default width of 1.
		/// </summary>
		Pen Pen 
		{
			get 
			{
				if (m_pen == null)
					m_pen = new Pen(m_defaultPen.Color);
				return m_pen;
			}
		}

		bool m_bVisible = true;
		//------------------
		// public interface
		//------------------
		public int GetChildIndex(Level child)
		{
			return base.List.IndexOf(child);
		}
		public int IndexOf(Level value)
		{
			return(base.List.IndexOf(value));
		}
		public bool Contains(Level value)
		{
			return(base.List.Contains(value));
		}
		public int Add(Level value)
		{
			return (base.List.Add(value));
		}
		public int Add(double value)
		{
			return base.List.Add(new Level(value));
		}
		public int Add(double value, Color color)
		{
			return base.List.Add(new Level(value, color));
		}
		public void Insert(int index, Level value)	
		{
			base.List.Insert(index, value);
		}
		public void Remove(Level value)
		{
			base.List.Remove(value);
		}
		/// <summary>
		/// Out-of-range reads return null instead of throwing, and out-of-range writes are ignored.
		/// </summary>
		public Level this[int index]
		{
			get 
			{
				if (index < 0 || index >= base.List.Count)
					return null;

				return ((Level) (base.InnerList[index]));
			}
			set
			{
				if (index >= 0 && index < base.List.Count)
					base.List[index] = value;
			}
		}
		/// <summary>
		/// Runs after List.Add and Insert; non-Level values get no owner and send no notice.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			Level child = value as Level;
			if (child != null)
			{
				child.m_owner = this;
				m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "LevelCollection.Add");
			}
			
			base.OnInsertComplete (index, value);
		}
		protected override void OnRemoveComplete(int index, object value)
		{
			Level child = value as Level;
			if (child != null)
			{
				child.m_owner = null;
				m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "LevelCollection.Remove");
			}
			
			base.OnRemoveComplete (index, value);
		}
		/// <summary>
		/// Maps each level value inside VisibleRange to an x pixel and draws a vertical line from
		/// y1 to y2.
		/// </summary>
		internal void DrawHorizontal(System.Drawing.Graphics g, int x1, int y1, int x2, int y2)
		{
			if (m_bVisible)
			{
				ValueRange range = m_axis.VisibleRange;

				Pen axisPen = m_pen == null ? m_defaultPen : m_pen;

				int iZero = -1;
				// Drawn only for a Numeric scale whose visible range strictly straddles zero: a
				// range of -5 to 10 draws it, 0 to 10 does not.
				if (range.m_min < 0 && range.m_max > 0 && m_axis.ScaleType == ScaleType.Numeric)
				{
					iZero = m_axis.ValueToPixelPosition(0);
					g.DrawLine(axisPen, iZero, y1, iZero, y2); // zero level
				}

				double value;
				int iPxTmp;
				// Iterates the axis's m_levels; bounds are inclusive, so a level exactly at the
				// range minimum or maximum is drawn.
				foreach(Level level in m_axis.m_levels)
				{
					value = level.Value;
					if (range.m_min <= value && range.m_max >= value)
					{
						iPxTmp = m_axis.ValueToPixelPosition(value);
						// A level's own pen wins; otherwise the collection pen, or the shared
						// default when none was created.
						g.DrawLine(level.m_pen == null ? axisPen : level.m_pen, iPxTmp, y1, iPxTmp, y2);
					}
				}
			}
		}
		internal void DrawVertical(System.Drawing.Graphics g, int x1, int y1, int x2, int y2)
		{
			if (m_bVisible)
			{
				ValueRange range = m_axis.VisibleRange;
				AxisLabels labels = m_axis.Labels;
				Pen axisPen = m_pen == null ? m_defaultPen : m_pen;
				AxisLabelDisplay marksType = labels.DisplayType;
				int count = base.List.Count;

				if (range.m_min < 0 && range.m_max > 0 && m_axis.ScaleType == ScaleType.Numeric)
				{
					int iZero = m_axis.ValueToPixelPosition(0);
					g.DrawLine(axisPen, x1, iZero, x2, iZero); // zero level
				}
				// Walks this collection's list by index, mapping values to y pixels with the same
				// inclusive range test and drawing lines from x1 to x2.
				for(int i = 0; i < count; i++)
				{
					Level level = base.List[i] as Level;

					double dValue = level.Value;

					if (range.m_min <= dValue && range.m_max >= dValue)
					{
						int iLevel = m_axis.ValueToPixelPosition(dValue);
						g.DrawLine(level.m_pen == null ? axisPen : level.m_pen, x1, iLevel, x2, iLevel);
					}
				}
			}
		}
	}
}
