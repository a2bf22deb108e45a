/*
 * Event handler signature taking the sender and a ChartDataChangedEventArgs payload.
 */
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	public delegate void ChartDataChangedHandler(object sender, ChartDataChangedEventArgs e);
}
