/*
 * Callback turning a double value and a format string into display text.
 */
namespace Renvaren.UICharts
{
	public delegate string SeriesTextDelegate(double value, string format);
}
