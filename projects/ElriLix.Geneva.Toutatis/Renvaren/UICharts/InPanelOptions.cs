namespace Renvaren.UICharts
{
	/// <summary>
	/// The share of a <see cref="UIChartPanel"/> that a chart takes: a fraction of the free height (up to 1)
	/// or a fixed height in pixels (above 1); the panel's splitters resize charts that allow it.
	/// </summary>
	public class InPanelOptions
	{
		internal UIChart m_chart;
		internal float m_percentualSize = 1f;
		internal int m_actualSize;

		public InPanelOptions(UIChart chart)
		{
			m_chart = chart;
			ResizeEnabled = true;
			MinimalSize = 20;
		}

		/// <summary>Share of the panel (up to 1) or height in pixels (above 1).</summary>
		public float Size
		{
			get { return m_percentualSize; }
			set
			{
				m_percentualSize = value;
				UIChartPanel panel = m_chart.Parent as UIChartPanel;
				if (panel != null)
					panel.RearrangeCharts();
			}
		}

		/// <summary>The height given to the chart by the last arrangement.</summary>
		public int ActualSize { get { return m_actualSize; } }
		/// <summary>Whether a splitter may resize the chart.</summary>
		public bool ResizeEnabled { get; set; }
		/// <summary>The height a splitter leaves at least.</summary>
		public int MinimalSize { get; set; }
	}
}
