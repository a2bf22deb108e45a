/*
 * Draws a bordered box with multi-line text as a child of the chart. Show measures the text, sizes
 * the box, places it above the given point within the parent's width and brings it to the front.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Renvaren.Controls.CompactChart
{
	class ToolTip : Control
	{
		public ToolTip()
		{
			Visible = false;
			BackColor = SystemColors.Info;
			ForeColor = SystemColors.InfoText;
			Text = "";
		}
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle rect = ClientRectangle;
			// Shrinking by one keeps the right and bottom border lines inside the control; the
			// text is then inset 4 by 2 pixels.
			rect.Width -= 1;
			rect.Height -= 1;
			using (Pen pen = new Pen(ForeColor))
			{
				e.Graphics.DrawRectangle(pen, rect);
			}
			rect.X += 4;
			rect.Y += 2;
			rect.Width -= 4;
			rect.Height -= 2;

			using (SolidBrush brush = new SolidBrush(ForeColor))
			{
				e.Graphics.DrawString(Text, Font, brush, rect);
			}
		}
		public void Show(Point pt)
		{
			// Lines are limited to the parent width minus 20. Height and width start at 6 and 8
			// pixels of padding, and each newline-separated line adds its measured height. A line
			// wider than the limit adds one more line height per break, with the break placed at
			// whitespace before the limit or else at the next whitespace after it.
			int maxwidth = Parent.Width - 20;
			Graphics g = CreateGraphics();
			string text = Text;
			string[] lines = text.Split('\n');
			int height = 6;
			int width	 = 8;
			foreach (string line in lines)
			{
				SizeF size = g.MeasureString(line, Font);
				width = (int)Math.Max(width, Math.Min(maxwidth, size.Width) + 8);
				height += (int)size.Height;

				int lineend = line.Length;
				int start = 0;
				while (size.Width > maxwidth) // dalsi radka
				{					
					int i = 0;
					do
					{
						i++;
						size = g.MeasureString(line.Substring(start, i), Font);
					}
					while (size.Width < maxwidth);
					int j = start + i - 1;
					while (j > start + 1)
					{
						if (Char.IsWhiteSpace(line[j]))
							break;
						j--;
					}
					if (j == start + 1) // nebylo mezeru
					{
						j = start + i - 1;
						while (j < lineend)
						{
							if (Char.IsWhiteSpace(line[j]))
								break;
							j++;
						}
					}
					start = j;
					size = g.MeasureString(line.Substring(start), Font);
					height += (int)size.Height;
				}
			}
			// The box sits above the point, centered on it, and is moved left to end at the width
			// limit. Y is clamped at 0, and any X at or below 0 becomes 10; for point X 50 and
			// width 120, X becomes -10 and then 10.
			pt.Y -= height;
			if (pt.Y < 0)
				pt.Y = 0;
			pt.X -= width/2;
			if (pt.X + width > maxwidth)
				pt.X -= (pt.X + width - maxwidth) ;
			if (pt.X <= 0)
				pt.X = 10;
			g.Dispose();
			Height = height;
			Width = width;
			Location = pt;
			Visible = true;
			BringToFront();
		}
	}
}
