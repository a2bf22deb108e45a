/*
 * Callback type returning a ValueRange for count items starting at startIdx.
 */
namespace Renvaren.UICharts
{
	public delegate ValueRange CalculateRangeDelegate(int startIdx, int count);
}
