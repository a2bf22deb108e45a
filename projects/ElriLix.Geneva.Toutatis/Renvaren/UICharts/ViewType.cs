namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for ViewType.
	/// </summary>
	public enum ViewType
	{
		Empty = 0,
		Line,
		StepLine,
		Column,
		TrendBar,
		StackedBar,
		FullStackedBar,
		Candlesticks,
		FinancialBars,
		FinancialLine,
		HeikenAshi,
		Custom
	}
}
