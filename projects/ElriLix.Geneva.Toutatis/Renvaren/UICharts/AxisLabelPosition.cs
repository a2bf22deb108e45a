namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for AxisLabelPosition.
	/// </summary>
	public enum AxisLabelPosition
	{
		OnTickmarkCenter = 0,
		OnTickmarkBegining = 16 + 1, // flag
		BetweenTickmarks = 16 + 2  // flag
	}
}
