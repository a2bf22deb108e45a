/*
 * Draws an axis's grid lines and alternating interlaced bands across a plot rectangle, using pixel
 * positions the axis supplies through GridHelper. The H methods treat positions as x coordinates
 * and draw vertical lines between x1 and x2; the V methods treat them as y coordinates walked from
 * y2 up toward y1 and draw horizontal lines. Settings live in two pens and a lazily created
 * UIBrush, and each setter notifies the axis with ViewChange only when the value differs. Band
 * parity starts from the axis's m_firstGridIdx, so which gaps get filled follows the axis's grid
 * numbering.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for Grids.
	/// </summary>
	
	[Renvaren.UIElements.Design.FilterElement("Renvaren.UIElements.Design.FilterElement")]
	public class Grids : IDisposable
	{
		internal Grids(UIAxis axis)
		{
			m_axis = axis;
			m_displayType = MarksDisplay.MajorOnly;
			m_gridPen = new Pen(Color.DarkGray);
			m_minorGridPen = new Pen(Color.LightGray);
			m_minorGridPen.DashStyle = DashStyle.Dash;
		}

		/// <summary>
		/// m_gridPen doubles as the disposed marker: it is nulled here, so a second call does
		/// nothing. The brush handler is detached before the brush is disposed.
		/// </summary>
		public void Dispose()
		{
			if (m_gridPen != null)
			{
				m_axis = null;
				m_gridPen.Dispose();
				m_gridPen = null;
				m_minorGridPen.Dispose();
				
				if (m_interlacedBrush != null)
				{
					m_interlacedBrush.PropertyChanged -= new Renvaren.UIElements.UIBrushEventHandler(OnBrushPropertyChanged);
					m_interlacedBrush.Dispose();
				}
			}
		}
		private UIAxis m_axis;

		//----------------
		// properties
		//----------------
		internal Pen m_gridPen;
		internal Pen m_minorGridPen;
		internal MarksDisplay m_displayType = MarksDisplay.MajorOnly;
		private Renvaren.UIElements.UIBrush m_interlacedBrush;
		//--------------------
		// public interface
		//--------------------

		public Color Color // color
		{
			get
			{
				return m_gridPen.Color;
			}
			set
			{
				if (m_gridPen.Color != value)
				{
					m_gridPen.Color = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Grids.Color");
				}
			}
		}

		public DashStyle Style// style
		{
			get
			{
				return m_gridPen.DashStyle;
			}
			set
			{
				if (m_gridPen.DashStyle != value)
				{
					m_gridPen.DashStyle = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Grids.Style");
				}
			}
		}
		/// <summary>
		/// Designer serialization hook: Style is written only when it differs from Solid, the
		/// default of a new Pen.
		/// </summary>
		private bool ShouldSerializeStyle()
		{
			return this.Style != DashStyle.Solid;
		}

		public MarksDisplay DisplayType// display type
		{
			get
			{
				return m_displayType;
			}
			set
			{
				if (m_displayType != value)
				{
					m_displayType = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Grids.DisplayType");
				}
			}
		}
		private bool ShouldSerializeDisplayType()
		{
			return m_displayType != MarksDisplay.MajorOnly;
		}

		public Color MinorColor // color
		{
			get
			{
				return m_minorGridPen.Color;
			}
			set
			{
				if (m_minorGridPen.Color != value)
				{
					m_minorGridPen.Color = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Grids.MinorColor");
				}
			}
		}

		public DashStyle MinorStyle // style
		{
			get
			{
				return m_minorGridPen.DashStyle;
			}
			set
			{
				if (m_minorGridPen.DashStyle != value)
				{
					m_minorGridPen.DashStyle = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Grids.MinorStyle");
				}
			}
		}
		/// <summary>
		/// Dash matches the style set in the constructor, so only a changed minor style is
		/// serialized.
		/// </summary>
		private bool ShouldSerializeMinorStyle()
		{
			return this.MinorStyle != DashStyle.Dash;
		}

		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.DesignerSerializationVisibility
		(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public Renvaren.UIElements.UIBrush InterlacedBrush 
		{
			// Merely reading this property allocates and hooks a brush; the draw methods check
			// UIBrushBase.IsNull before painting with it.
			get
			{
				if (m_interlacedBrush == null)
				{
					m_interlacedBrush = new Renvaren.UIElements.UIBrush();
					m_interlacedBrush.PropertyChanged += new Renvaren.UIElements.UIBrushEventHandler(OnBrushPropertyChanged);
				}

				return m_interlacedBrush;
			}
		}
		private bool ShouldSerializeInterlacedBrush()
		{
			return !Renvaren.UIElements.UIBrushBase.IsNull(m_interlacedBrush);
		}
		/// <summary>
		/// Designer reset hook: detaches the handler before disposing so the old brush stops
		/// notifying the axis, and nulls the field so the next read builds a fresh brush.
		/// </summary>
		private void ResetInterlacedBrush()
		{
			if (m_interlacedBrush != null)
			{
				m_interlacedBrush.PropertyChanged -= new Renvaren.UIElements.UIBrushEventHandler(OnBrushPropertyChanged);
				m_interlacedBrush.Dispose();
				m_interlacedBrush = null;
			}
		}
		internal void OnBrushPropertyChanged(object sender, Renvaren.UIElements.UIBrushEventArgs e)
		{
			m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Grids.InterlacedBrush");
		}

		// paint method
		internal void DrawHInterlaced(Renvaren.UIElements.UIPaintEventArgs e, int x1, int y1, int x2, int y2)
		{
			// Fills every other gap between consecutive positions. Example: positions 100, 200,
			// 300, 400, x1 0, x2 350, first index 0: gap to 100 is index 1 and skipped, 100–200 is
			// index 2 and filled from 101 with width 99, 200–300 is skipped, and the loop stops at
			// 400, which is clamped to 350, so index 4 fills 301 to 350.
			if (!Renvaren.UIElements.UIBrushBase.IsNull(m_interlacedBrush))
			{
				GridHelper[] grids = m_axis.GridHelper;
				
				int count = grids.Length;
				
				int current = 0;
				
				int gridIndex = m_axis.m_firstGridIdx;
				
				int left = x1;

				// intended vertical gridlines
				for(int i = 0; i < count && (current = grids[i++].Position) < x2; )
				{
					// The index is incremented before the test, so the parity belongs to the gap
					// ending at current; a filled band starts one pixel right of the previous
					// position, and a position left of x1 clamps it to x1.
					if ((gridIndex=gridIndex+1)%2 == 0)
					{
						left = (left<x1) ? x1 : left+1;
						m_interlacedBrush.Draw(e, new Rectangle(left, y1, current-left, y2 - y1));
					}
					left = current;
				}
				
				// Clamps the final band to x2 when the loop stopped at a position past the right
				// edge; that trailing gap takes the next parity.
				if (current> x2)
					current = x2;
				if ((gridIndex=gridIndex+1)%2 == 0)
				{
					if ((left=left+1) < current)
						m_interlacedBrush.Draw(e, new Rectangle(left, y1, current-left, y2 - y1));
				}
				
			}
		}
		internal void DrawHGrids(Graphics g, int x1, int y1, int x2, int y2)
		{
			if (m_displayType != MarksDisplay.Hidden)
			{
				GridHelper[] grids = m_axis.GridHelper;
				int count = grids.Length;
				int current;
				int gridSpec = 0;
				// Minor intended vertical gridlines
				int minors = m_axis.Tickmarks.GetActualMinorCount();
				// Minor lines need MajorAndMinors mode, more than one minor division, a minor pen
				// that is not fully transparent and a grid step equal to ActualGridSpacing.
				if (minors > 1 && m_displayType == MarksDisplay.MajorAndMinors) // minor gridlines?)
				{
					
					if (m_minorGridPen.Color.A > 0 && m_axis.m_gridStep == m_axis.ActualGridSpacing)
					{
						// Minor spacing in pixels is step times Scale over minors; step 10, Scale
						// 4 and minors 4 give 10, so lines fall at +10, +20, +30 and stop one
						// pixel short of the next major line. grids[0] and grids[1] are read
						// before any bound check, so at least two positions are needed.
						double mstep = m_axis.m_gridStep * m_axis.Scale / minors;
						double pos = grids[gridSpec++].Position;

						do
						{
							int nextPos = grids[gridSpec++].Position;

							while ((int)(pos += mstep) < nextPos - 1)
							{
								if (pos >= x1)
									g.DrawLine(m_minorGridPen, (int)pos, y1, (int)pos, y2);
							}
							pos = nextPos;
						}
						while (gridSpec < count && pos + mstep < x2);
					}
				}
				// intended vertical gridlines
                for (gridSpec = 0; gridSpec<count && (current=grids[gridSpec].Position) < x1; gridSpec++);
                // The empty-bodied loop above skips positions left of x1; this one draws major
                // lines up to and including x2.
                for (;gridSpec<count && (current=grids[gridSpec++].Position) <= x2; )
				{
					g.DrawLine(m_gridPen, current, y1, current, y2);
				}
			}
		}
		internal void DrawVInterlaced(Renvaren.UIElements.UIPaintEventArgs e, int x1, int y1, int x2, int y2)
		{
			// Vertical counterpart of DrawHInterlaced: positions decrease from y2 toward y1, and
			// each band spans from a position up to the previous one, held in top, starting at the
			// bottom edge y2.
			if (!Renvaren.UIElements.UIBrushBase.IsNull(m_interlacedBrush))
			{
				GridHelper[] grids = m_axis.GridHelper;
				
				int count = grids.Length;
				
				int current = 0;
				
				int top = y2;
				
				int gridIndex = m_axis.m_firstGridIdx;
				
				// intended horizontal gridlines
				for(int i = 0; i < count && (current = grids[i++].Position) > y1; )
				{
					// A position below y2 is clamped to y2; otherwise the band starts one pixel
					// below the line, with height top minus current.
					if ((gridIndex=gridIndex+1)%2 == 0)
					{
						if (current > y2)
							current = y2;
						else
							++current;
						if (top > y2)
							top = y2;
						
						m_interlacedBrush.Draw(e, new Rectangle(x1, current, x2-x1, top - current));
					}
					top = current;
				}
				
				// The test compares top with y1 - 1 before the increment, then the trailing band
				// is drawn from y1 with height top - y1.
				current = y1-1;
				if ((gridIndex=gridIndex+1)%2 == 0)
				{
					if (top - current++ > 0)
						m_interlacedBrush.Draw(e, new Rectangle(x1, current, x2-x1, top - current));
				}
				
			}
		}
		internal void DrawVGrids(Graphics g, int x1, int y1, int x2, int y2)
		{
			if (m_displayType != MarksDisplay.Hidden)
			{
				GridHelper[] grids = m_axis.GridHelper;
				int count = grids.Length;
				int current;
				int gridSpec = 0;
				int minors = m_axis.Tickmarks.GetActualMinorCount();
				if (minors > 1 && m_displayType == MarksDisplay.MajorAndMinors) // minor gridlines?
				{
					
					if (m_minorGridPen.Color.A > 0 && m_axis.m_gridStep == m_axis.ActualGridSpacing)
					{
						// Same spacing rule as DrawHGrids but stepping upward: pos decreases by
						// mstep while its integer part stays at or above the next major position,
						// and only rows above y2 are drawn.
						double mstep = m_axis.m_gridStep * m_axis.Scale / minors;
						double pos = grids[gridSpec++].Position;

						do
						{
							int nextPos = grids[gridSpec++].Position;

							while ((int)(pos -= mstep) > nextPos - 1)
							{
								if (pos < y2)
									g.DrawLine(m_minorGridPen, x1, (int)pos, x2, (int)pos);
							}
							pos = nextPos;
						}
						while (gridSpec < count && pos - mstep > y1);
					}
				}
				// intended Horizontal gridlines
                for (gridSpec = 0; gridSpec<count && (current=grids[gridSpec].Position) > y2; gridSpec++);
                // After skipping positions below y2, draws major lines up to and including y1.
                for (; gridSpec<count && (current=grids[gridSpec++].Position) >= y1; )
				{
					g.DrawLine(m_gridPen, x1, current, x2, current);
				}
			}
		}
	}
}
