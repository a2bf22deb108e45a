/*
 * Computes and paints the value labels of pie slices. The constructor resolves the settings once:
 * font, connector pen, padding, whether labels sit outside the pie, and the number format.
 * SetLabels runs before painting. For outside labels it measures each slice's text, stores it on
 * the DrawItem, and returns a radius small enough for every label box to fit the chart area.
 * PaintLabel then draws each slice's box, connector line and text, and measures the text itself if
 * SetLabels left it null.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	internal class PieDrawLabels
	{
		private PieChartLabels	m_labels;
		private string			m_labelFormat;
		private Font			m_font;
		private Pen				m_pen;
		private bool			m_bOutsideLabels;
		private int				m_txtPadding, m_labelOffset;

		public PieDrawLabels(UIPieChart chart, PieChartLabels labels, int R)
		{
			PieLabelPosition position = labels.Position;
			m_labels = labels;
			m_labelOffset = labels.PointDistance;
			m_pen = labels.LinePen;
			m_font = labels.Font;
			m_txtPadding = labels.TextPadding;

			// Labels go outside when Outside is chosen, or when Default is chosen and the radius
			// is under 50 DPI-scaled pixels. Otherwise m_bOutsideLabels keeps false.
			if(position == PieLabelPosition.Outside)
				m_bOutsideLabels = true;
			else if(position == PieLabelPosition.Default && R < Constants.DPIScaleX(50))
				m_bOutsideLabels = true;

			// Inside labels get no connector line, so the padding below is not widened by a pen
			// width.
			if(position == PieLabelPosition.Inside || position == PieLabelPosition.InsideCentered)
				m_pen = null;

			if(m_font == null)
				m_font = chart.Font;
			// Padding grows by the truncated pen width on every side, and the box size grows by
			// twice that.
			if(m_pen != null)
				m_txtPadding += (int)m_pen.Width;

			m_labelFormat = null;
			// Percent format takes precedence over the data table's value format.
			if(chart.NumericOptions.PercentFormat)
				m_labelFormat = chart.NumericOptions.CalculateFormat();
			else
				m_labelFormat = chart.m_dataTable.ValueFormat;
		}

		// vypocita 'R' tak aby sedel cely ctverec cez pie chart
		// vrati radius
		public int SetLabels(Graphics g, Rectangle chartArea, PieItems items, int centerX, int centerY, int R, int selectionShift)
		{
			// Inside labels never change the radius.
			if(!m_bOutsideLabels)
				return R;

			int itemCount = items.Count;
			int originalR = R;
			// The center arrives relative to chartArea, so it is moved into the same coordinates
			// as the chartArea edges used below.
			centerX += chartArea.X;
			centerY += chartArea.Y;
			
			for(int i = 0; i < itemCount; i++)
			{
				DrawItem item = items[i];

				int posX = centerX, posY = centerY;
				double angle = item.CenterAngle, itemValue = item.Value;
				
				// shifted center
				if(selectionShift > 0)
				{
					// Angles are in radians, counter-clockwise, and screen y grows downward, hence
					// the minus. Adding 0.5 before the cast rounds non-negative products.
					posX += (int)(selectionShift * Math.Cos(angle) + 0.5);
					posY -= (int)(selectionShift * Math.Sin(angle) + 0.5);
				}

				// calculate the size

				item.Text = item.Series.m_GetValueLabel(itemValue, m_labelFormat);
				SizeF textSize = g.MeasureString(item.Text, m_font);
				// Width and height are rounded up almost like a ceiling, e.g. 40.2 becomes 41, and
				// then padding is added on both sides.
				item.TextWidth = (int)(textSize.Width + 0.999) + 2 * m_txtPadding;
				item.TextHeight = (int)(textSize.Height + 0.999) + 2 * m_txtPadding;

				// estimate size
				if(m_bOutsideLabels)
				{
                    // Each box is placed with originalR and not the shrinking R, so every item's
                    // overflow is measured against the same radius.
                    Rectangle rect = CalcOutsideLabelRect(item.TextWidth, item.TextHeight, angle, posX, posY, originalR);
					int offsetX = 0, offsetY = 0;

					// horizontal
					if(rect.Left < chartArea.Left)
						offsetX = chartArea.Left - rect.Left;
					else if(rect.Right > chartArea.Right)
						offsetX = rect.Right - chartArea.Right;
					// vertical
					if(rect.Top < chartArea.Top)
						offsetY = chartArea.Top - rect.Top;
					else if(rect.Bottom > chartArea.Bottom)
						offsetY = rect.Bottom - chartArea.Bottom;

					// The larger of the two overflows is taken from originalR, and R keeps the
					// smallest result over all items. Example: originalR 100 and overflows X 12, Y
					// 5 give 88.
					offsetX = Math.Max(offsetX, offsetY);
					if(originalR - offsetX < R)
						R = originalR - offsetX;
				}
			}
			return R;
		}

		/// <summary>
		/// Uses the same placement rules as the outside branch of GetLabelRect, so measured boxes
		/// match painted ones at equal radius.
		/// </summary>
		private Rectangle CalcOutsideLabelRect(int w, int h, double alpha, int centerX, int centerY, int R)
		{
			double cosA = Math.Cos(alpha), sinA = Math.Sin(alpha);
			R += m_labelOffset;

			// A point above the center puts the box above it, a point level with the center
			// centers the box vertically, and a point below hangs the box down from it.
			int x = centerX + (int)(R * cosA + 0.5), y = centerY - (int)(R * sinA + 0.5);
			if(y < centerY)
				y -= h;
			else if(y == centerY)
				y -= h/2;

			if(x > centerX)
				return new Rectangle(x, y, w, h);
			else if(x < centerX)
				return new Rectangle(x - w, y, w, h);
			else
				return new Rectangle(x - w/2, y, w, h);
		}


		public void PaintLabel(UIPaintEventArgs e, DrawItem item, int centerX, int centerY, int R, int R0, int selectionShift)
		{
			Graphics g = e.Graphics;
			double alpha = item.CenterAngle;
			int x, y;

			if(item.Text == null)
			{
				item.Text = item.Series.m_GetValueLabel(item.Value, m_labelFormat);
				SizeF textSize = g.MeasureString(item.Text, m_font);
				item.TextWidth = (int)(textSize.Width + 0.999) + 2 * m_txtPadding;
				item.TextHeight = (int)(textSize.Height + 0.999) + 2 * m_txtPadding;
			}

			int w = item.TextWidth, h = item.TextHeight;
			if(selectionShift > 0)
			{
				centerX += (int)(selectionShift * Math.Cos(alpha) + 0.5);
				centerY -= (int)(selectionShift * Math.Sin(alpha) + 0.5);
			}
			// Through ref, x and y return the label anchor point. Through out, xR and yR return
			// the point on the slice edge. The connector joins the two.
			Rectangle rect = GetLabelRect(ref centerX, ref centerY, out x, out y, alpha, R + selectionShift, R0 + selectionShift, w, h);
			m_labels.BoxBrush.Draw(e, rect);
			if(m_pen != null)
				g.DrawLine(m_pen, x, y, centerX, centerY);

			// text
			g.DrawString(item.Text, m_font, m_labels.ForeBrush, rect.Left + m_txtPadding, rect.Top + m_txtPadding);
		}

		private Rectangle GetLabelRect(ref int x, ref int y, out int xR, out int yR, double alpha, int R, int R0, int w, int h)
		{
			double cosA = Math.Cos(alpha), sinA = Math.Sin(alpha);
			int resY;
			int pieCenterX = x, pieCenterY = y;
			xR = pieCenterX + (int)(R * cosA + 0.5);
			yR = pieCenterY - (int)(R * sinA + 0.5);
			if(!m_bOutsideLabels)
			{
				// For InsideCentered the box sits midway between R0 and R, e.g. R0 40 and R 100
				// give 70. Otherwise it sits PointDistance inside R, centered on that point.
				R = m_labels.Position == PieLabelPosition.InsideCentered 
					? R0 + (R - R0)/2
					: R - m_labelOffset;
				x = pieCenterX + (int)(R * cosA + 0.5);
				y = pieCenterY - (int)(R * sinA + 0.5);
				return new Rectangle(x - w/2, y - h/2, w, h);
			}
			
			// Outside labels are pushed outward by PointDistance and anchored on the side facing
			// away from the pie center.
			R += m_labelOffset;
			x = pieCenterX + (int)(R * cosA + 0.5);
			y = pieCenterY - (int)(R * sinA + 0.5);

			// y
			if(y < pieCenterY)
				resY = y - h;
			else if(y == pieCenterY)
				resY = y - h/2;
			else
				resY = y;
			// x
			if(x > pieCenterX)
				return new Rectangle(x, resY, w, h);
			else if(x < pieCenterX)
				return new Rectangle(x - w, resY, w, h);
			else
				return new Rectangle(x - w/2, resY, w, h);
		}

	}
}
