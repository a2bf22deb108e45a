using System.Windows.Forms;
using System.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	/// <summary>
	/// The <see cref="UIChartPaintEventArgs"/> type defines information passed to all paint event handlers.
	/// </summary>
	public class UIChartPaintEventArgs : UIPaintEventArgs
	{
		private UIChart m_chart;
		internal UIAxis m_axisX, m_axisY;

		/// <summary>
		/// Constructs <see cref="UIChartPaintEventArgs"/>.
		/// </summary>
		/// <param name="e">Paint event arguments.</param>
		/// <param name="clip">Clip rectangle.</param>
		/// <param name="chart">Chart.</param>
		/// <param name="axisY">Vertical axis.</param>
		public UIChartPaintEventArgs(UIPaintEventArgs e, Rectangle clip, UIChart chart, UIAxis axisY) : base(e.Graphics, e.OutGraphics, clip)
		{
			m_chart = chart;
			m_axisX = chart.AxisX;
			m_axisY = axisY;
		}

		/// <summary>
		/// The <see cref="UIChart"/> that is being repainted.
		/// </summary>
		public UIChart Chart { get { return m_chart; } }
		/// <summary>
		/// The horizontal <see cref="UIAxis"/>.
		/// </summary>
		public UIAxis AxisX{ get { return m_axisX; }}
		/// <summary>
		/// The vertical <see cref="UIAxis"/>.
		/// </summary>
		public UIAxis AxisY{ get { return m_axisY; }}
	}
}
