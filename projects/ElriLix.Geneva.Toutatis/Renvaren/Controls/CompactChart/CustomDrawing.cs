namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// Represents the method that allows to insert custom drawing onto the chart.
	/// </summary>
	/// <param name="sender">Chart view that raised the event</param>
	/// <param name="e">Information relevant to the paint event</param>
	public delegate void CustomizeChartDrawEventHandler(object sender, CustomizeChartDrawEventArgs e);
}
