namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for LegendAlign.
	/// </summary>
	public enum LegendAlign
	{
		OverTheChartControl,
		OverTheChartArea,
		OutOfChartArea
	}
}
