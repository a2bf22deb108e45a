/*
 * Event handler signature taking the sender and a ChartPropertyChangedEventArgs payload.
 */
namespace Renvaren.UICharts
{
	public delegate void ChartPropertyChangedHandler(object sender, ChartPropertyChangedEventArgs e);
}
