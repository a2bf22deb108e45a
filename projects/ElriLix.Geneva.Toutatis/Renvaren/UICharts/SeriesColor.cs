using System;
using System.Drawing;
using Renvaren.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	/// <summary>
	/// The colors of a series: its color and selected color, and the second (gradient end) color of each.
	/// Made from one color and a shift, the other colors are that color darkened by the shift.
	/// </summary>
	public class SeriesColor
	{
		/// <summary>No colors: a series with it takes the next color of its chart's template.</summary>
		public static readonly SeriesColor Empty = new SeriesColor(Color.Empty);

		Color m_color, m_selectedColor, m_color2, m_selectedColor2;
		internal int m_shift;

		public SeriesColor(Color color) : this(color, color, Color.Empty, Color.Empty)
		{
		}

		public SeriesColor(Color color, Color selectedColor, Color color2, Color selectedColor2)
		{
			m_color = color;
			m_selectedColor = selectedColor;
			m_color2 = color2;
			m_selectedColor2 = selectedColor2;
		}

		public SeriesColor(Color color, int shift)
			: this(color, Shift(color, shift), Shift(color, shift), Shift(color, 2 * shift))
		{
			m_shift = shift;
		}

		public SeriesColor(SeriesColor other)
			: this(other.m_color, other.m_selectedColor, other.m_color2, other.m_selectedColor2)
		{
			m_shift = other.m_shift;
		}

		/// <summary>The color darkened by shift (0 to 255).</summary>
		internal static Color Shift(Color color, int shift)
		{
			return Color.FromArgb(color.A, Math.Max(0, color.R - shift), Math.Max(0, color.G - shift), Math.Max(0, color.B - shift));
		}

		public Color Color { get { return m_color; } set { m_color = value; } }
		public Color SelectedColor { get { return m_selectedColor; } set { m_selectedColor = value; } }
		public Color Color2 { get { return m_color2; } }
		public Color SelectedColor2 { get { return m_selectedColor2; } }

		/// <summary>True when no color is set.</summary>
		public bool IsEmpty { get { return m_color.IsEmpty || m_color.A == 0 && m_selectedColor.A == 0; } }

		public static bool IsNullOrEmpty(SeriesColor colors)
		{
			return colors == null || colors.IsEmpty;
		}

		/// <summary>Gives the brush the (selected) color, as a gradient when there is a second color.</summary>
		public void SetBrush(UIBrush brush, bool selected)
		{
			Color color = selected ? m_selectedColor : m_color;
			Color color2 = selected ? m_selectedColor2 : m_color2;
			brush.BackColor = color;
			brush.Gradient = color2.A > 0 ? new GradientColor(color, color2, FillDirection.Vertical) : null;
			brush.BorderColor = Shift(color, Math.Max(m_shift, 30));
		}

		/// <summary>Gives the brush another color, shaded by this color's shift.</summary>
		public void SetBrush(UIBrush brush, Color color)
		{
			brush.BackColor = color;
			brush.Gradient = m_shift != 0 ? new GradientColor(color, Shift(color, m_shift), FillDirection.Vertical) : null;
			brush.BorderColor = Shift(color, Math.Max(m_shift, 30));
		}
	}
}
