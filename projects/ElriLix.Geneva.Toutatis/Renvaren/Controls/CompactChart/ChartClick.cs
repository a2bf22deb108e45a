namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// Specifies legend alignment on the chart.
	/// </summary>
	public enum LegendAlignment
	{
		/// <summary>
		/// Legend is drawn at the top of the chart.
		/// </summary>
		Top,
		/// <summary>
		/// Legend is drawn at the left of the chart.
		/// </summary>
		Left,
		/// <summary>
		/// Legend is drawn at the right of the chart.
		/// </summary>
		Right,
		/// <summary>
		/// Legend is drawn at the bottom of the chart.
		/// </summary>
		Bottom,
		/// <summary>
		/// Alignment is automatically choosen depending on the position of chart area.
		/// </summary>
		Default
	}

	/// <summary>
	/// Represents the method that allows the user to customize touching of the chart.
	/// </summary>
	/// <param name="sender">Chart view that raised the event</param>
	/// <param name="e">Information relevant to the touching event</param>
	public delegate void ChartClickEventHandler(object sender, ChartClickEventArgs e);
}
