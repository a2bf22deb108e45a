/*
 * Fills a rectangle with a two-color linear gradient, left to right for Horizontal and top to
 * bottom otherwise. Rectangles with no area are skipped.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// Fills a rectangle with a <see cref="GradientColor"/>.
	/// </summary>
	internal static class GradientFill
	{
		public static void Fill(Graphics graphics, Rectangle rectangle, GradientColor gradient)
		{
			if (rectangle.Width <= 0 || rectangle.Height <= 0)
				return;
			float angle = gradient.FillDirection == FillDirection.Horizontal ? 0f : 90f;
			Rectangle area = rectangle;
			// The brush area is one pixel larger on each side than the filled rectangle.
			area.Inflate(1, 1);
			using (LinearGradientBrush brush = new LinearGradientBrush(area, gradient.StartColor, gradient.EndColor, angle))
				graphics.FillRectangle(brush, rectangle);
		}
	}
}
