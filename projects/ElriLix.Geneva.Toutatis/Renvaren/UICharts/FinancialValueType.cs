/*
 * Names the price fields, two combined pairs of them, and Volume.
 */
namespace Renvaren.UICharts
{
	public enum FinancialValueType
	{
		Open,
		Low,
		High,
		Close,
		CloseOpen,
		HighLow,
		Volume
	}
}
