/*
 * Callback returning the double value at a given index.
 */
namespace Renvaren.UICharts
{
	public delegate double SeriesValueDelegate(int idx);
}
