/*
 * Holds the label settings of one UIAxis and draws that axis's tick labels. Each setter acts only
 * when the value actually changes, and then notifies the owning axis through OnPropertyChanged,
 * OnFontChanged or Invalidate. Font and ForeColor fall back to chart-level defaults when unset.
 * DrawHLabel and DrawVLabel read the axis grid helpers, skip ticks outside the clip range, and
 * draw only labels whose absolute grid index passes the step filter. Either method may then draw a
 * highlighted cross value at the mouse position, and DrawVLabel also draws the values of visible
 * levels. The font height is measured lazily and cached, and Scale clears that cache.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Renvaren.UIElements;
using System.Xml.Serialization;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Encapsulates labels properties of UIAxis. 
	/// </summary>
	[UIElements.Design.FilterElement("Renvaren.UIElements.Design.FilterElement")]
	public class AxisLabels : IDisposable
	{
		/// <summary>
		/// Owning axis: the constructor sets it, every setter notifies it, and Dispose sets it to
		/// null.
		/// </summary>
		private UIAxis m_axis;
		private AxisLabelDisplay m_displayType = AxisLabelDisplay.NextToAxis;
		private AxisLabelPosition m_position;
		private int m_labelStep = 1;
		private string m_format;
		private Font m_font;
		/// <summary>
		/// A null or fully transparent brush means the labels inherit the chart's fore color. The
		/// ForeColor setter creates this brush, and both that setter and Dispose dispose it.
		/// </summary>
		internal SolidBrush m_foreBrush;
		private Color m_highlightBackColor = Color.Empty;
		private Color m_highlightForeColor = Color.Empty;
		/// <summary>
		/// Zero means the height has not been measured yet; Scale resets it to zero.
		/// </summary>
		internal int m_fontHeight;
		internal int m_distanceFromAxis = 1;
		private int m_highlightTextHPadding = 2;
		private int m_highlightTextVPadding = 2;

		internal AxisLabels(UIAxis axis)
		{
			m_axis = axis;
		}

		/// <summary>
		/// Releases the label brush resources
		/// </summary>
		public virtual void Dispose()
		{
			m_axis = null;
			if(m_foreBrush != null)
				m_foreBrush.Dispose();
		}

		/// <summary>
		/// Gets or sets how the labels are displayed
		/// </summary>
		/// <value>
		/// Should labels be displayed above, below or next to the axis
		/// </value>
		[DefaultValue(AxisLabelDisplay.NextToAxis)]
		public AxisLabelDisplay DisplayType
		{
			get { return m_displayType; }
			set 
			{ 
				if(m_displayType != value)
				{
					m_displayType = value;
					// Changing the display type sends SizeChange, while the other label settings
					// send ViewChange.
					m_axis.OnPropertyChanged(PropertyChangedFlags.SizeChange, "Labels.DisplayType");
				}
			}
		}
		/// <summary>
		/// Follows the component-model ShouldSerialize naming convention, so the value is persisted
		/// only when it differs from the default.
		/// </summary>
		private bool ShouldSerializeDisplayType()
		{
			return (m_displayType != AxisLabelDisplay.NextToAxis);
		}

		/// <summary>
		/// Gets or sets how the labels are distributed
		/// </summary>
		/// <value>
		/// Should labels be displayed on tickmark centers or end points 
		/// </value>
		[DefaultValue(AxisLabelPosition.OnTickmarkCenter)]
		public AxisLabelPosition Position
		{
			get { return m_position; }
			set 
			{ 
				if(m_position != value)
				{
					m_position = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Labels.Position");
				}
			}
		}
		private bool ShouldSerializePosition()
		{
			return (m_position != AxisLabelPosition.OnTickmarkCenter);
		}

		/// <summary>
		/// Gets or sets how many labels are skipped between shown labels
		/// </summary>
		[DefaultValue(1)]
		public int Step
		{
			get { return m_labelStep; }
			set 
			{
				// Values below 1 are clamped, so assigning 0 or -3 stores 1.
				if(value < 1) value = 1;
				if(m_labelStep != value)
				{
					m_labelStep = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Labels.Step");
				}
			}
		}

		/// <summary>
		/// Gets or sets the string with a standard or custom number format specifier
		/// </summary>
		/// <remarks>
		/// The value of this property is used as string format in Axis.Label.Format method
		/// </remarks>
		public string StringFormat
		{
			get { return m_format; }
			set 
			{
				if(m_format != value)
				{
					m_format = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Labels.StringFormat");
				}
			}
		}
		private bool ShouldSerializeStringFormat()
		{
			// Null and empty strings both count as the default, unset format.
			return !String.IsNullOrEmpty(m_format);
		}
		private void ResetStringFormat()
		{
			StringFormat = null;
		}

		/// <summary>
		/// Gets or sets the distance from axis to label surrounding rectangle
		/// </summary>
		[DefaultValue(1)]
		public int DistanceFromAxis
		{
			get { return m_distanceFromAxis; }
			set 
			{
				if(m_distanceFromAxis != value)
				{
					m_distanceFromAxis = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Labels.DistanceFromAxis");
				}
			}
		}

		internal int FontHeight
		{
			get
			{
				if(m_fontHeight == 0)
				{
					// Measures once, using a temporary graphics object from the chart, then reuses
					// the cached value. Adding .99 rounds a fractional height up: 13.2 becomes 14.
					using(UIGraphics ug = m_axis.m_chart.CreateGraphicsEx())
						m_fontHeight = (int) (ug.Graphics.MeasureString("Qq", this.Font).Height + .99);
				}
				return m_fontHeight;
			}
		}

		
		/// <summary>
		/// Gets or sets the axis labels font
		/// </summary>
		[XmlIgnore]
		public Font Font
		{
			// The font is chosen in this order: the label's own font, then the chart view template
			// default, then the global template default when there is no chart.
			get 
			{ 
				if(m_font != null)
					return m_font; 
				if(m_axis.m_chart != null)
					return m_axis.m_chart.ViewTemplate.DefaultAxisFont;
				return ChartTemplate.Default.DefaultAxisFont;
			}
			set 
			{
				if(!UIControl.EqualFonts(m_font, value))
				{
					float emSize = this.Font.Size;
					m_font = value;
					m_axis.OnFontChanged();
				}
			}
		}
		private bool ShouldSerializeFont()
		{
			// Without a chart, any explicitly set font is serialized. With a chart, a font equal
			// to the template default is not serialized.
			if(m_axis.m_chart == null)
				return m_font != null;
			return m_font != null && !m_font.Equals(m_axis.m_chart.ViewTemplate.DefaultAxisFont);
		}
		/// <summary>
		/// Resets axis labels font attribute to its default value
		/// </summary>
		public virtual void ResetFont()
		{
			this.Font = null;
		}

		/// <summary>
		/// Gets or sets the axis lables color
		/// </summary>
		public Color ForeColor
		{
			get 
			{
				// An alpha of 0 is treated as unset. The getter then returns the chart's
				// ForeColor, or Color.Empty when there is no chart.
				if(m_foreBrush == null || m_foreBrush.Color.A == 0)
				{
					if(m_axis.m_chart == null)
						return Color.Empty;
					return m_axis.m_chart.ForeColor;
				}
				return m_foreBrush.Color;
			}
			set 
			{
				// The comparison uses the effective color, so assigning the currently inherited
				// color does nothing and leaves the brush null.
				if(this.ForeColor != value)
				{
					// A transparent value, including Color.Empty, drops the brush and returns the
					// labels to the inherited color. Any other value either creates the brush or
					// recolors the existing one.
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
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Labels.ForeColor");
				}
			}
		}
		private bool ShouldSerializeForeColor()
		{
			if(m_foreBrush != null)
				return m_foreBrush.Color.A > 0;
			return false;
		}
		private void ResetForeColor()
		{
			ForeColor = Color.Empty;
		}

		/// <summary>
		/// Gets or sets text color of a highlighted label
		/// </summary>
		public Color HighlightForeColor
		{
			get { return m_highlightForeColor; }
			set 
			{ 
				if(m_highlightForeColor != value)
				{
					m_highlightForeColor = value;
					// Highlight colors only trigger a repaint and send no property-change
					// notification.
					m_axis.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets backgroung color of a highlighted label
		/// </summary>
		public Color HighlightBackColor
		{
			get { return m_highlightBackColor; }
			set 
			{
				if(m_highlightBackColor != value)
				{
					m_highlightBackColor = value;
					m_axis.Invalidate();
				}
			}
		}

		/// <summary>
		/// Measures the width and height size of a specified string
		/// </summary>
		public Size MeasureString(string str)
		{
			using(UIGraphics ug = m_axis.m_chart.CreateGraphicsEx())
			{
				SizeF size = ug.Graphics.MeasureString(str, this.Font);
				// Each dimension is rounded up: a width of 40.1 becomes 41, but a height of
				// exactly 13.0 stays 13.
				return new Size((int)(size.Width+.99), (int)(size.Height+.99));
			}
		}

		/// <summary>
		/// Stores the label row Y or column X passed to the most recent draw call.
		/// </summary>
		private int m_labelPos;
		internal void DrawHLabel(Graphics g, int labelPosY, int clipX1, int clipX2, Brush foreBrush)
		{
			// A zero grid width means there is no tick spacing, and the step calculation below
			// divides by it.
			if(m_axis.m_gridWidth == 0)
				return;

			GridHelper[] grid = m_axis.GridHelper;
			if(grid == null || grid.Length == 0)
				return;

			int width;
			int count=0, pos=0, fontHeight=this.FontHeight, fontHeightHalf = fontHeight/2;
			int lw;
			int shift = 0;
			// Counts from the axis's first grid index, not from 0, so whether a label passes the
			// step filter depends on its absolute index.
			int lineNo = m_axis.m_firstGridIdx;

            m_labelPos = labelPosY;

			string format = m_axis.LabelFormat;
			Font f = this.Font;
			
			int count2 = grid.Length;
			// When labels spaced at the configured step would be closer than w+5 pixels, a larger
			// step is computed. Example: gridWidth 20, w 50, step 1 gives 20 < 55, so lStep =
			// 101/20 = 5 and every fifth label is drawn.
			int lStep = m_labelStep;

			// In BetweenTickmarks mode a label sits in the interval to the right of its tick, so
			// the shift is one grid width.
			if(m_position == AxisLabelPosition.BetweenTickmarks)
				shift = m_axis.m_gridWidth;

			// Calculate width of label
			width = (int) (g.MeasureString(m_axis.Label(m_axis.m_series, 0, format), f).Width+.999);
			// Measures the labels for 0 and for grid.Length and keeps the wider of the two as the
			// width estimate w.
			int w = (int) (g.MeasureString(m_axis.Label(m_axis.m_series, grid.Length, format), f).Width+.999);
			if(w < width)
				w = width;

			// Calculate label step
			if(m_labelStep*m_axis.m_gridWidth < w+5)
				lStep = (2*w + 1)/m_axis.m_gridWidth;

			// Skip labels left of the clip area
			for(; count < count2; count++, lineNo++)
			{
				lw = grid[count].LabelSize.Width;
				pos = grid[count].Position;
				// Stops skipping at the first label whose right extent passes clipX1. That extent
				// is pos+lw/2 when centered, pos+shift when between ticks, and pos+lw otherwise.
				// The loop advances lineNo as well, so it stays in step with count.
				if(m_position == AxisLabelPosition.OnTickmarkCenter)
				{
					if(pos + lw/2 > clipX1)
						break;
				}
				else if(m_position == AxisLabelPosition.BetweenTickmarks)
				{
					if(pos + shift > clipX1)
						break;
				}
				else if(pos + lw > clipX1)
					break;
			}

			// Draw labels	
			while(count < count2 && (pos = grid[count].Position) <= clipX2)
			{
				// Drawing continues while the tick position is at or before clipX2. The step
				// filter uses the absolute index.
				if(lineNo % lStep == 0)
				{
					lw = grid[count].LabelSize.Width;
					// Converts the tick position to the label's left edge. For a label between
					// ticks with pos 100, shift 40 and lw 20, the left edge is 100+10 = 110.
					if(m_position == AxisLabelPosition.OnTickmarkCenter)
						pos -= lw/2;
					else if(m_position == AxisLabelPosition.BetweenTickmarks)
						pos += (shift-lw)/2;
					
					g.DrawString(grid[count].Label, f, foreBrush, pos, labelPosY);
				}
				lineNo++;
				count++;
			}
			
			// A negative mouse position means there is no cross line to label.
			pos = m_axis.m_crossMousePosition;
			if(pos >= 0 && (m_axis.m_flags & AxisInternalFlags.ShowCrossValue) == AxisInternalFlags.ShowCrossValue)
			{
				double value = m_axis.PixelPositionToValue(pos);
				string str = m_axis.GetSeriesValue(m_axis.m_series, value);

				SizeF size = g.MeasureString(str, this.Font);
				int sizeWidth = (int) (size.Width+.999);
				// Centers the value text horizontally on the mouse X.
				pos -= (int)sizeWidth/2;

				Color c = this.HighlightBackColor;
				Color tc = this.HighlightForeColor;

				// An empty highlight back color falls back to the cross-line pen color.
				SolidBrush b = new SolidBrush(c.IsEmpty ? m_axis.m_chart.CrossLines.LinePen.Color : c);

				int top = labelPosY - m_highlightTextVPadding;
				Rectangle cr = m_axis.m_chart.ChartArea;
				int cr1 = cr.Top;
				int cr2 = m_axis.m_chart.ChartArea.Bottom;
				// If the label row is below the chart area but the padded top would reach into it,
				// the top is clamped to the chart bottom. The mirror case applies to labels above
				// the chart area.
				if(labelPosY >= cr2 && top < cr2)
					top = cr2;
				if(labelPosY <= cr1 && top > cr1)
					top = cr1;

				// The box extends by the horizontal padding on the left and right and by the
				// vertical padding on the top and bottom.
				g.FillRectangle(b, new Rectangle(pos-m_highlightTextHPadding, top, sizeWidth+2*m_highlightTextHPadding, (int) size.Height + 2*m_highlightTextVPadding));
				b.Dispose();

				// An empty highlight fore color uses the normal label brush.
				if(tc.IsEmpty)
					g.DrawString(str, this.Font, foreBrush, pos, labelPosY);
				else
				{
					b = new SolidBrush(tc);
					g.DrawString(str, this.Font, b, pos, labelPosY);
					b.Dispose();
				}
			}
		}

		internal void DrawVLabel(Graphics g, int labelPosX, int textSize, int clipY1, int clipY2, Brush foreBrush, StringAlignment alignment)
		{
			int gridWidth = m_axis.m_gridWidth;
			if(gridWidth == 0)
				return;

			GridHelper[] grid = m_axis.GridHelper;
			if(grid == null || grid.Length == 0)
				return;

            m_labelPos = labelPosX;

			// NoClip and NoWrap let each label overflow its fixed-height rectangle instead of
			// wrapping or being cut off.
			using(StringFormat sf = new StringFormat(StringFormatFlags.NoClip | StringFormatFlags.NoWrap))
			{
				string format = m_axis.LabelFormat;
				Font f = this.Font;
				
				int count=grid.Length;
				int i=0, pos=0, fontHeight=this.FontHeight;
				int fontHeightHalf = fontHeight/2, align=0;
				int k=0;
				// The step is raised when labels would be closer than half a font height. Example:
				// gridWidth 3, fontHeightHalf 8, step 1 gives lStep = 17/3 = 5.
				int lStep = m_labelStep;

				sf.Alignment = alignment;

				// The clip range is widened by half a font height, so labels whose tick lies just
				// outside it are still drawn.
				clipY1 -= fontHeightHalf;
				clipY2 += fontHeightHalf;
				
				// align is the offset from the tick to the top of the text rectangle. Example:
				// fontHeight 16 and gridWidth 40 in BetweenTickmarks mode give 12+8-2 = 18.
				if(m_position == AxisLabelPosition.OnTickmarkCenter)
					align = fontHeightHalf;
				else if(m_position == AxisLabelPosition.BetweenTickmarks)
					align = (gridWidth-fontHeight)/2+fontHeightHalf-fontHeight/8;
				else
					align = fontHeight-fontHeight/8;

				// Calculate label step
				if(m_labelStep*gridWidth < fontHeightHalf)
					lStep = (2*fontHeightHalf + 1)/gridWidth;

				// Grid positions decrease as i grows. The first loop skips ticks below clipY2, and
				// the second draws while ticks are at or above clipY1; k tracks the absolute
				// index.
				k = m_axis.m_firstGridIdx;
				// Skip tickmarks outside the chart control
				for(;i<count && (pos=grid[i].Position) > clipY2;)
				{
					i++;
					k++;
				}
				// One rectangle is reused for all labels, and only its Y changes per label.
				Rectangle r = new Rectangle(labelPosX, pos, textSize, fontHeight);
				for(;i<count && (pos=grid[i].Position) >= clipY1;)
				{
					if(k % lStep == 0)
					{
						r.Y = pos - align;
						g.DrawString(grid[i].Label, f, foreBrush, r, sf);
					}
					i++;
					k++;
				}

				// Draw level lables on Y axis
				if(m_axis.m_levels != null && m_axis.m_levels.Visible)
				{
					// Levels inside the visible range are drawn at their value's pixel position in
					// the level's own color, with the same alignment and no step filter.
					ValueRange vr = m_axis.VisibleRange;
					foreach(Level level in m_axis.m_levels)
					{
						double value = level.Value;
						if(vr.m_min <= value && vr.m_max >= value)
						{
							string str = m_axis.Label(m_axis.m_series, value, format);
							pos = m_axis.ValueToPixelPosition(value);
							r.Y = pos - align;

							// The brush is disposed in the finally block, even if DrawString
							// throws.
							SolidBrush brush = new SolidBrush(level.Color);
							try
							{
								g.DrawString(str, f, brush, r, sf);
							}
							finally
							{
								if(brush != null) brush.Dispose();
							}
						}
					}
				}
				
				pos = m_axis.m_crossMousePosition;
				if(pos >= 0 && (m_axis.m_flags & AxisInternalFlags.ShowCrossValue) == AxisInternalFlags.ShowCrossValue)
				{
					double value = m_axis.PixelPositionToValue(pos);
					string str = m_axis.GetSeriesValue(m_axis.m_series, value);

					Color c = this.HighlightBackColor;
					Color tc = this.HighlightForeColor;

					Color mlc = c.IsEmpty ? m_axis.m_chart.CrossLines.LinePen.Color : c;

					SizeF size = g.MeasureString(str, f);
					// On a vertical axis the roles swap: top holds the box's left X, and the
					// horizontal padding applies there.
					int top = labelPosX - m_highlightTextHPadding;
					Rectangle cr = m_axis.m_chart.ChartArea;
					int cr1 = cr.Left;
					int cr2 = m_axis.m_chart.ChartArea.Right;

					SolidBrush b = new SolidBrush(mlc);
					try
					{
						int sizeWidth = textSize;
						pos -= (int) fontHeight/2;

						// When the label column lies outside the chart area, the box edge is
						// clamped to the chart's left or right edge. The width gets extra padding
						// only when no clamp applies.
						if(labelPosX >= cr2 && top < cr2)
							top = cr2;
						else if(labelPosX <= cr1 && top > cr1)
							top = cr1;
						else 
							sizeWidth += 2*m_highlightTextHPadding;
						g.FillRectangle(b, new Rectangle(top, pos-m_highlightTextVPadding, sizeWidth, (int) size.Height+2*m_highlightTextVPadding));

						if(tc.IsEmpty)
							g.DrawString(str, f, foreBrush, new Rectangle(labelPosX, pos, textSize, fontHeight), sf);
						else
						{
							SolidBrush tb = new SolidBrush(tc);
							try
							{
								g.DrawString(str, f, tb, new Rectangle(labelPosX, pos, textSize, fontHeight), sf);
							}
							finally
							{
								if(tb != null) tb.Dispose();
							}
						}

					}
					finally
					{
						if(b != null) b.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Scales visual settings of label
		/// </summary>
		/// <param name="fx">Scale factor</param>
		protected internal virtual void Scale(float fx)
		{
			// Clearing the cache forces a re-measure. The integer casts truncate, so a distance of
			// 1 scaled by 1.5 stays 1, and a padding of 2 becomes 3.
			m_fontHeight = 0;
			m_distanceFromAxis = (int)(m_distanceFromAxis * fx);
			m_highlightTextVPadding = (int)(m_highlightTextVPadding * fx);
			m_highlightTextHPadding = (int)(m_highlightTextHPadding * fx);
		}
	}
}
