using System.Drawing;

namespace Renvaren.UICharts
{
	/// <summary>
	/// One grid line of an axis: its value, its pixel position on the axis and its label text and size.
	/// </summary>
	public class GridHelper
	{
		readonly UIAxis m_axis;
		readonly double m_value;
		string m_label = string.Empty;
		Size m_labelSize;

		public GridHelper(UIAxis axis, double value)
		{
			m_axis = axis;
			m_value = value;
		}

		/// <summary>The axis value of the grid line.</summary>
		public double Value { get { return m_value; } }

		/// <summary>The pixel position of the grid line on the axis as it is placed now.</summary>
		public int Position { get { return m_axis.ValueToPixelPosition(m_value); } }

		/// <summary>The label text set by <see cref="SetText"/>.</summary>
		public string Label { get { return m_label; } }

		/// <summary>The size of the label in the font given to <see cref="SetText"/>.</summary>
		public Size LabelSize { get { return m_labelSize; } }

		/// <summary>Formats the label of the value for the series and measures it.</summary>
		public void SetText(Graphics g, Series series, Font font, string format)
		{
			m_label = m_axis.Label(series, m_value, format) ?? string.Empty;
			SizeF size = g.MeasureString(m_label, font);
			m_labelSize = new Size((int)(size.Width + 0.999), (int)(size.Height + 0.999));
		}
	}
}
