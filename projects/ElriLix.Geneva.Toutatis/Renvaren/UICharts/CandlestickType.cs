/*
 * Named drawing styles such as candlesticks, OHLC bars, line and step line.
 */
namespace Renvaren.UICharts
{
	public enum CandlestickType
	{
		Candlesticks,
		OHLC_Bars,
		Line,
		StepLine,
		HeikenAshi
	}
}
