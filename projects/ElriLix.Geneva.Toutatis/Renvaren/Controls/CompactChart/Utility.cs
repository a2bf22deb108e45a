namespace Renvaren.Controls.CompactChart
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;

	/// <summary>
	/// Provides methods and constants for common drawing and arithmetic operations.
	/// </summary>
	internal class Utility
	{
		internal delegate Rectangle PlaceTextDelegate(Graphics gr, string text, Font font, int x, int y, int maxWidth);

		private const int HorizontalSpace = 2;
		private const int VerticalSpace = 1;

		static SolidBrush GlobalBrush;
		static Pen GlobalPen;
		static Bitmap GlobalPixel;

		/// <summary>
		/// Creates or returns existing brush of a specified color. Using a single instance
		/// of the brush in the application saves time of a brush object allocation.
		/// </summary>
		/// <param name="color"></param>
		/// <returns></returns>
		internal static Brush GetBrush(Color color) 
		{
				if (GlobalBrush == null) 
				{
					return GlobalBrush = new SolidBrush(color);
				}
				GlobalBrush.Color = color;
				return GlobalBrush;
		}
		internal static Pen GetPen(Color color)
		{
			if (GlobalPen == null)
			{
				return GlobalPen = new Pen(color);
			}
			GlobalPen.Color = color;

			return GlobalPen;
		}
		internal static void SetPenSize(float width)
		{
			if (GlobalPen != null)
			{
				GlobalPen.Width = width;
			}
		}
		internal static void SetPenDashStyle(DashStyle dashStyle)
		{
			if (GlobalPen != null)
			{
				GlobalPen.DashStyle = dashStyle;
			}
		}
		internal static void DrawPixel(Graphics gr, Color c, int x, int y)
		{
			if (GlobalPixel == null)
			{
				GlobalPixel = new Bitmap(1, 1);
			}
			GlobalPixel.SetPixel(0,0,c);
			gr.DrawImage(GlobalPixel,x,y);
		}


		internal static void Dispose()
		{
			if(GlobalBrush != null)
				GlobalBrush.Dispose();
			GlobalBrush = null;
			if(GlobalPen != null)
				GlobalPen.Dispose();
			GlobalPen = null;
			if(GlobalPixel != null)
				GlobalPixel.Dispose();
			GlobalPixel = null;
		}

		/// <summary>
		/// Positions a text box centered bellow a body at position x, y. 
		/// </summary>
		/// <param name="gr">The target graphic surface.</param>
		/// <param name="text">A labeling text.</param>
		/// <param name="font">Font used.</param>
		/// <param name="x">Center position.</param>
		/// <param name="y">Upper end in the Y dimension.</param>
		/// <param name="maxWidth">Maximum allowed text width to compute.</param>
		static internal Rectangle PlaceTextBellow(Graphics gr, string text, Font font, 
			int x, int y, int maxWidth) 
		{
			SizeF s = gr.MeasureString(text, font);
			int width = (int) s.Height;
			int length = Math.Min((int) s.Width, maxWidth);
			return new Rectangle(x - length/2, y + VerticalSpace, 
				length + 2 * HorizontalSpace, width + 2 * VerticalSpace);
		}

		/// <summary>
		/// Positions a text box centered above a body at position x, y. 
		/// </summary>
		/// <param name="gr">The target graphic surface.</param>
		/// <param name="text">A labeling text.</param>
		/// <param name="font">Font used.</param>
		/// <param name="x">Center position.</param>
		/// <param name="y">Upper end in the Y dimension.</param>
		/// <param name="maxWidth">Maximum allowed text width to compute.</param>
		static internal Rectangle PlaceTextAbove(Graphics gr, string text, Font font, 
			int x, int y, int maxWidth) 
		{
			SizeF s = gr.MeasureString(text, font);
			int width = (int) s.Height;
			int length = Math.Min((int) s.Width, maxWidth);
			return new Rectangle(x - length/2, y - width - VerticalSpace,
				length + 2 * HorizontalSpace, width + 2 * VerticalSpace);
		}

		/// <summary>
		/// Positions a text box in front of a body at position x, y. 
		/// </summary>
		/// <param name="gr">The target graphic surface.</param>
		/// <param name="text">A labeling text.</param>
		/// <param name="font">Font used.</param>
		/// <param name="x">Start position.</param>
		/// <param name="y">Center position in the Y dimension.</param>
		/// <param name="maxWidth">Maximum allowed text width to compute.</param>
		static internal Rectangle PlaceTextLeft(Graphics gr, string text, Font font, 
			int x, int y, int maxWidth) 
		{
			SizeF s = gr.MeasureString(text, font);
			int width = (int) s.Height;
			int length = Math.Min((int) s.Width, maxWidth);
			return new Rectangle(x - length - HorizontalSpace, y - width/2,
				length + 2 * HorizontalSpace, width + 2 * VerticalSpace);
		}

		/// <summary>
		/// Positions a text box behind a body at position x, y. 
		/// </summary>
		/// <param name="gr">The target graphic surface.</param>
		/// <param name="text">A labeling text.</param>
		/// <param name="font">Font used.</param>
		/// <param name="x">Start position.</param>
		/// <param name="y">Center position in the Y dimension.</param>
		/// <param name="maxWidth">Maximum allowed text width to compute.</param>
		static internal Rectangle PlaceTextRight(Graphics gr, string text, Font font, 
			int x, int y, int maxWidth) 
		{
			SizeF s = gr.MeasureString(text, font);
			int width = (int) s.Height;
			int length = Math.Min((int) s.Width, maxWidth);
			return new Rectangle(x + HorizontalSpace, y - width/2,
				length + 2 * HorizontalSpace, width + 2 * VerticalSpace);
		}
	}
}
