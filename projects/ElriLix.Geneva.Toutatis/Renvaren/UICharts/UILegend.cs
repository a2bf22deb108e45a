/*
 * Lays out and paints a chart legend, with one marker square and one name per item, arranged in
 * columns. MeasureContentSize gets the item list from the parent chart and narrows the available
 * width. CalculateSize then measures each name, picks a column count, gives each item its column
 * width, and caches the content size. OnPaint places item j in column j modulo the column count
 * and row j divided by it, and records each item's Location for HitTest. Property changes call
 * SetAutoSizeInvalid, which drops the cached list so CalculatePosition measures again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

using Renvaren.UIElements;
using Renvaren.Drawing;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Control representing UILegend in <see cref="UIChart"/>.
	/// </summary>
	public class UILegend : UIRectangle
	{
		/// <summary>
		/// Current values and the constructor-supplied defaults. ShouldSerializeAlign and
		/// ShouldSerializeColumns compare the two.
		/// </summary>
		internal LegendAlign	m_LegendAlign, m_defLegendAlign;
		internal int					m_columns, m_defColumns;
		private bool				m_RightAligment;


		/// <summary>
		/// Constructs <see cref="UILegend"/>.
		/// </summary>
		/// <param name="align">Align.</param>
		/// <param name="columns">Columns.</param>
		/// <param name="hAlignment">Alignment.</param>
		/// <param name="vAlignment">Alignment.</param>
		public UILegend(LegendAlign align, int columns, Renvaren.UIElements.HAlignment hAlignment, Renvaren.UIElements.VAlignment vAlignment)
		{
			m_LegendAlign = m_defLegendAlign = align;
			m_columns = m_defColumns = columns;
			m_layout.VerticalAlignment = vAlignment;
			m_layout.HorizontalAlignment = hAlignment;
			// The legend starts hidden.
			base.Visible = false;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public UILegend()  : this(LegendAlign.OverTheChartControl, 0, Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Top)
		{
		}

		/// <summary>
		/// Releases the cached border pen, bold font and fore brush. Each is recreated on demand
		/// later.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(m_bordePen != null)
				m_bordePen.Dispose();
			m_bordePen = null;
			if(m_selFont != null)
				m_selFont.Dispose();
			m_selFont = null;
			if(m_foreBrush != null)
				m_foreBrush.Dispose();
			m_foreBrush=null;
			base.Dispose (disposing);
		}

		public override LayoutBehaviorRules LayoutBehavior
		{
			get { return LayoutBehaviorRules.HorizontalResizable | LayoutBehaviorRules.VerticalResizable; }
		}

		internal override ElementInternalFlags DefaultFlags()
		{
			return ElementInternalFlags.Selectable | ElementInternalFlags.OverrideInvalidate;
		}

		/// <summary>
		/// The <see cref="UIChartBase"/> object.
		/// </summary>
		protected UIChartBase Chart
		{
			get { return m_parent as UIChartBase; }
		}

		protected void UpdateChart()
		{
			if(m_parent != null)
				m_parent.Invalidate();
		}

		[DefaultValue(LegendAlign.OverTheChartControl)]
		public LegendAlign Align
		{
			get { return m_LegendAlign; } 
			set 
			{ 
				// An Align change raises LayoutChange and also invalidates the parent, while
				// Columns and RightAligment only raise ViewChange.
				if(m_LegendAlign != value)
				{
					m_LegendAlign = value;
					OnPropertyChange(PropertyChangedFlags.LayoutChange, "Align");
					UpdateChart();
				}
			}
		}

		protected virtual bool ShouldSerializeAlign()
		{
			return !(m_defLegendAlign == m_LegendAlign);
		}

		[DefaultValue(0)]
		public int Columns
		{
			get { return m_columns; }
			set 
			{ 
				// Negative values clamp to 0. In CalculateSize, 0 means the column count is chosen
				// from the available width.
				if(value < 0)
					value = 0;
				if(m_columns != value)
				{
					m_columns = value;
					OnPropertyChange(PropertyChangedFlags.ViewChange, "Columns");
				}
			}
		}

		protected virtual bool ShouldSerializeColumns()
		{
			return !(m_defColumns == m_columns);
		}

		/// <summary>
		/// Gets or sets the RightAligment.
		/// </summary>
		[DefaultValue(false)]
		public bool RightAligment
		{
			get { return m_RightAligment; }
			set
			{
				if (m_RightAligment != value)
				{
					m_RightAligment = value;
					OnPropertyChange(PropertyChangedFlags.ViewChange, "RightAligment");
				}
			}
		}

		[XmlIgnore]
		new public Color ForeColor 
		{
			get 
			{ 
				// With no own brush the color comes from the parent.
				if(m_foreBrush != null)
					return m_foreBrush.Color;
				return base.Parent.ForeColor; 
			} 
			set 
			{ 
				// The comparison uses the effective color, so setting the parent's current color
				// without an own brush does nothing.
				if(this.ForeColor != value)
				{
					// A zero alpha, including Color.Empty from ResetForeColor, removes the own
					// brush so the getter falls back to the parent.
					if(value.A == 0)
					{
						if(m_foreBrush != null)
							m_foreBrush.Dispose();
						m_foreBrush = null;
					}
					else if(m_foreBrush == null)
						m_foreBrush = new SolidBrush(value);
					else
						m_foreBrush.Color = value;
					base.Invalidate ();
				}
			}
		}

		private bool ShouldSerializeForeColor() 
		{
			return m_foreBrush != null && m_foreBrush.Color != base.Parent.ForeColor;
		}
		
		public void ResetForeColor()
		{
			this.ForeColor = Color.Empty;
		}

		[XmlIgnore]
		new public Font Font
		{
			get
			{
				// Font falls back from the own font to the parent's font, then to the parent's
				// ActualDrawObjects font.
				if(m_font != null)
					return m_font;
				Font myFont = base.Parent.Font;
				if(myFont == null)
					myFont = base.Parent.ActualDrawObjects.Font;
				return myFont;
			}
			set
			{
				if(!UIControl.EqualFonts(m_font, value))
				{
					// The bold copy is derived from Font, so it is discarded. Text sizes change,
					// so autosize is invalidated.
					if(m_selFont != null)
						m_selFont.Dispose();
					m_selFont = null;
					m_font = value;
					SetAutoSizeInvalid();
					base.Invalidate ();
				}
			}
		}

		/// <summary>
		/// Lazily built bold copy of Font. CalculateSize measures every item with it, so the box
		/// also fits selected items. DrawText reads m_selFont directly, so CalculateSize must have
		/// run first.
		/// </summary>
		private Font SelectedFont
		{
			get 
			{
				if(m_selFont == null)
				{
					Font f = Font;
					m_selFont = new Font(f.Name, f.Size, FontStyle.Bold);
				}
				return m_selFont;
			}
		}

		private bool ShouldSerializeFont() 
		{
			return m_font != null && !UIControl.EqualFonts(base.Parent.Font, m_font);
		}

		public void ResetFont()
		{
			this.Font = null;
		}

		public event ChartPropertyChangedHandler PropertyChanged;

		/// <summary>
		/// Occurs when a property changes inside the control.
		/// </summary>
		protected internal virtual void OnPropertyChange(PropertyChangedFlags changeType, string propertyName)
		{
			// Every property change drops the cached items, forcing a new measurement.
			SetAutoSizeInvalid();
			if(PropertyChanged != null)
				PropertyChanged(this, new ChartPropertyChangedEventArgs(changeType, propertyName));
		}

		/// <summary>
		/// Returns A requested size for given graphics.
		/// </summary>
		/// <param name="graphics">Graphics available for drawing.</param>
		/// <param name="availableWidth">Available width.</param>
		/// <returns>An requested size for given graphics and parent size.</returns>
		private Size CalculateSize(Graphics graphics, int availableWidth)
		{
			int columnWidth = 0, fullWidth = 0, fullHeight = 0;
			bool destroyGraphics = false;
			Font font = SelectedFont;
			
			// Without a Graphics, one is created from the container control and disposed after
			// measuring.
			if(graphics == null && ElementContainer != null)
			{
				graphics = ((Control)ElementContainer).CreateGraphics();
				destroyGraphics = true;
			}
			if(graphics == null)
				return Size.Empty;

			// An explicit positive marker size wins. Otherwise it is 70% of the bold "M" height,
			// e.g. 16 px gives 11.
			m_actMarkerSize = m_markerSize > 0 ? m_markerSize : (int)(graphics.MeasureString("M", font).Height * 7F / 10F);
			
			// zmerim sirku kazdeho textu
			for(int i = 0; i < m_visibleItemCount; i++)
			{
				LegendItem item = m_visibleItems[i];
				SizeF titleSize = graphics.MeasureString(item.Name, font);
				// Item width is marker, marker spacing and the rounded-up text width. Height is at
				// least the marker size.
				int width = m_actMarkerSize + m_markerSpace + (int)(titleSize.Width + 0.999);
				int height = (int)(titleSize.Height + 0.999);


				item.Size = new Size(width, (height < m_actMarkerSize) ? m_actMarkerSize : height);
				if(columnWidth < width)
					columnWidth = width;
			}

			if(destroyGraphics)
				graphics.Dispose();

			// The widest item is capped at the available width. A width of zero or less yields an
			// empty size.
			if(columnWidth > availableWidth)
				columnWidth = availableWidth;
			if(columnWidth <= 0)
				return Size.Empty;
			// vypocet sloupcov
			m_actColumnCount = m_columns;
			// With Columns at 0, the count is availableWidth / (columnWidth + columnSpace),
			// clamped to between 1 and the item count. Example: 300 / (70 + 4) gives 4 columns,
			// reduced to 3 if there are only 3 items. An explicit count is only capped at the item
			// count.
			if(m_actColumnCount <= 0)
			{
				if(m_actColumnCount < 1)
					m_actColumnCount = availableWidth / (columnWidth + m_columnSpace);
				
				if(m_actColumnCount > m_visibleItemCount)
					m_actColumnCount = m_visibleItemCount;
				else if(m_actColumnCount < 1)
					m_actColumnCount = 1;
			}
			if(m_actColumnCount > m_visibleItemCount)
				m_actColumnCount = m_visibleItemCount;

			// vypocet sirky jednotlivych sloupcov
			for(int i = 0; i < m_actColumnCount; i++)
			{
				// Column i holds items i, i+n, i+2n. Its width is the widest of them, stored on
				// each, and fullWidth sums widths plus spacing.
				int tempMax = m_visibleItems[i].Size.Width;
				int j = i + m_actColumnCount;
				while(j < m_visibleItemCount)
				{
					if(tempMax < m_visibleItems[j].Size.Width)
						tempMax = m_visibleItems[j].Size.Width;
					j += m_actColumnCount;
				}
				
				j = i;
				while(j < m_visibleItemCount)
				{
					m_visibleItems[j].ColumnWidth = tempMax;
					j += m_actColumnCount;
				}
				fullWidth += tempMax + m_columnSpace;
			}
			
			// zmerim vysku celej pohladu

			int rows = m_visibleItemCount / m_actColumnCount;
			// Rows are rounded up, e.g. 7 items in 3 columns give 3 rows.
			if(rows * m_actColumnCount < m_visibleItemCount)
				rows++;
			// Every row is given the first item's height. The trailing row and column spacing is
			// removed in the returned size.
			fullHeight = rows * (m_visibleItems[0].Size.Height + m_rowSpace);
			return m_lastContentSize = new Size(fullWidth - m_columnSpace, fullHeight - m_rowSpace);
		}

		/// <summary>
		/// Returns maximal size of control.
		/// </summary>
		/// <param name="graphics">Graphics object.</param>
		/// <param name="parentSize">The parent size.</param>
		/// <returns>Size</returns>
		protected internal override Size MeasureContentSize(Graphics graphics, Size parentSize)
		{
			UIChartBase chart = Chart;
			int availableWidth = parentSize.Width;

			// Counts are reset first, so OnPaint and HitTest see an empty legend on an early
			// return.
			m_visibleItemCount = m_actColumnCount = 0;

			m_visibleItems = chart.GetLegentItems();
			if(m_visibleItems == null || (m_visibleItemCount = m_visibleItems.Count) == 0 )
				return Size.Empty;
			
			// OverTheChartArea uses the chart area width once that is laid out (width above 0),
			// otherwise the parent width.
			if( m_LegendAlign == LegendAlign.OverTheChartArea)
			{
				Rectangle chartSize = chart.ChartArea;
				if(chartSize.Width > 0)
					availableWidth = chart.ChartArea.Width;		
			}
			// Padding and border are taken off both sides before the layout narrows the width
			// further.
			availableWidth -= m_padding.Horizontal + 2 * BorderOffset;
			availableWidth = m_layout.EstimateWidth(availableWidth);

			return CalculateSize(graphics, availableWidth);
		}

		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleElement (factor, specified);

			if(specified != BoundsSpecified.None)
			{
				// A negative marker size means automatic and is left unscaled.
				if(m_markerSize > 0)
					m_markerSize = (int)(m_markerSize * factor.Width);
				m_markerSpace = (int)(m_markerSpace * factor.Width);
				m_columnSpace = (int)(m_columnSpace * factor.Width);
				m_rowSpace = (int)(m_rowSpace * factor.Height);
			}
		}


		protected internal override void OnVisibleChanged(EventArgs e)
		{
			UpdateChart();
		}

		internal override void SetAutoSizeInvalid()
		{
			// -1 marks the cached items as stale. CalculatePosition checks for it before laying
			// out.
			m_visibleItemCount = -1;
			m_visibleItems = null;
			base.SetAutoSizeInvalid();
		}

		internal Point CalculatePosition(Rectangle parentContent)
		{
			Size oldSize = m_Bounds.Size;
			// Remeasures when stale, then takes the bounds from the layout.
			if(m_visibleItemCount < 0 || (m_privateFlags & ElementInternalFlags.ValidAutosize) == 0)
				ValidateAutoSize();
			m_Bounds = m_layout.GetBounds(parentContent);
			if(m_Bounds.Size != oldSize)
			{
				// The count is set to -1 during OnResize so its size comparison is skipped, then
				// restored.
				int myItemCount = m_visibleItemCount;
				m_privateFlags |= ElementInternalFlags.OverrideInvalidate;
				m_visibleItemCount = -1;
				OnResize(m_Bounds.Size);
				m_visibleItemCount = myItemCount;
			}
			m_privateFlags &= unchecked(~ElementInternalFlags.SuppressInvalidate);

			return m_Bounds.Location;
		}

		/// <summary>
		/// If the new size differs from the cached content size plus border and padding, only the
		/// base autosize is invalidated and the item list is kept.
		/// </summary>
		protected override void OnResize(Size newCtrlSize)
		{
			base.OnResize (newCtrlSize);
			if(m_visibleItemCount > 0)
			{
				Size resizedSize = m_lastContentSize;
				AddBorderAndPadding(ref resizedSize);
				if(resizedSize != newCtrlSize)
					base.SetAutoSizeInvalid();
			}
		}

		/// <summary>
		/// Draws the legend items.
		/// </summary>
		/// <param name="e">Graphic event arguments object.</param>
		/// <param name="rect">Drawing rectangle.</param>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Graphics graphics = e.Graphics;
			SolidBrush foreBrush = m_foreBrush;
			Font font = this.Font;
			// Nothing is drawn until CalculateSize has produced items and columns.
			if(m_visibleItemCount <= 0 || m_actColumnCount == 0 || m_visibleItems == null)
				return;
			if(foreBrush == null)
				foreBrush = Parent.ActualDrawObjects.ForeBrush;
			int col = rect.Left;
			int widthOfMarkerAndText = m_actMarkerSize + m_markerSpace;
			int originalCol = col;
			int originalY = rect.Top;
			// The border pen is reused and recolored to the foreground color on each paint.
			if(m_bordePen == null)
				m_bordePen = new Pen(foreBrush.Color);
			else
				m_bordePen.Color = foreBrush.Color;
			for(int i = 0; i < m_actColumnCount; i++)
			{
				int row = originalY;
				for(int j = i; j < m_visibleItemCount; j += m_actColumnCount)
				{
					LegendItem item = m_visibleItems[j];

					// pociatocna pozicia
					int height = item.Size.Height;

					// Right-aligned items put the marker at the column's right edge and the text
					// to its left. Location is the item's left edge, col + ColumnWidth - item
					// width, relative to the content origin.
					if(m_RightAligment)
					{
						int posX = col + item.ColumnWidth - m_actMarkerSize;
						DrawMarker(graphics, item, posX, row, height);
						posX -= item.Size.Width - m_actMarkerSize;
						item.Location = new Point(posX - originalCol, row - originalY);
						DrawText(graphics, item, font, foreBrush, posX, row, Alignment.TopRight);
					}
					else
					{						
						item.Location = new Point(col - originalCol, row - originalY);
						DrawMarker(graphics, item, col, row, height);
						DrawText(graphics, item, font, foreBrush, col + widthOfMarkerAndText, row, Alignment.TopLeft);
					}

					// iteracie
					row += height + m_rowSpace;
				}

				// All items in a column share one ColumnWidth, so the first item's value advances
				// to the next column.
				col += m_visibleItems[i].ColumnWidth + m_columnSpace;
			}
		}
		private void DrawMarker(Graphics graphics, LegendItem item, int x, int y, int h)
		{
			Series serie = item.Series;
			// The marker is centered vertically in the row height and outlined with the border
			// pen.
			y += (h - m_actMarkerSize) / 2;
			
			if(serie.IsSelected)
				using (SolidBrush markerBrush = new SolidBrush(serie.SelectedColor))
					graphics.FillRectangle(markerBrush, x, y, m_actMarkerSize, m_actMarkerSize);
			else
				using (SolidBrush markerBrush = new SolidBrush(serie.Color))
					graphics.FillRectangle(markerBrush, x, y, m_actMarkerSize, m_actMarkerSize);
			
			graphics.DrawRectangle(m_bordePen, x, y, m_actMarkerSize, m_actMarkerSize);
		}
		private void DrawText(Graphics graphics, LegendItem item, Font font, SolidBrush brush, int x, int y, Alignment a)
		{
			Size size = item.Size;
			// Selected series use the bold font built by SelectedFont.
			if(item.Series != null && item.Series.IsSelected)
				GraphicsEx.DrawAlignedString(graphics, item.Name, m_selFont, brush, null, new Rectangle(x, y, size.Width - (m_markerSpace + m_actMarkerSize), size.Height), a, Renvaren.Drawing.DrawStringOptions.Default);
			else
				GraphicsEx.DrawAlignedString(graphics, item.Name, font, brush, null, new Rectangle(x, y, size.Width - (m_markerSpace + m_actMarkerSize), size.Height), a,  Renvaren.Drawing.DrawStringOptions.Default);
		}
		/// <summary>
		/// Returns series item hit at given position or null if there is no hit.
		/// </summary>
		/// <param name="p">Mouse point.</param>
		/// <returns>Series item hit or null if there is no hit.</returns>
		public Series HitTest(Point p)
		{
			// A stale count of -1 skips the loop and returns null. Otherwise the first item whose
			// Contains accepts the point wins.
			if(m_visibleItemCount == 0 || m_actColumnCount == 0)
				return null;

			for(int i = 0; i < m_visibleItemCount; i++)
				if(m_visibleItems[i].Contains(p))
					return m_visibleItems[i].Series;
			return null;
		}

		internal override void SetDefaultAppearance(UIElementAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
			m_padding = new Thickness(5);
			p.SetBrush(Color.White, Color.DarkGray, 1);
		}

		private int m_visibleItemCount = -1;
		/// <summary>
		/// -1 means the marker size is derived from the font.
		/// </summary>
		private int m_markerSize = -1;
		private Size m_lastContentSize = new Size();

		private int m_markerSpace = 2;
		private int m_columnSpace = 4;
		private int m_rowSpace = 2;

		private int m_actColumnCount;
		private int m_actMarkerSize;

		private SolidBrush	m_foreBrush;
		private Font		m_font, m_selFont;

		private Pen			m_bordePen;

		private List<LegendItem>	m_visibleItems;
	}
}
