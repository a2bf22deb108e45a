/*
 * Paint callback given a rectangle, point shift and point width, returning a bool.
 */
using System.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	public delegate bool UIChartPaintEventArgsHandler(object sender, UIChartPaintEventArgs e, 
		Rectangle r, int pointShift, int pointWidth);
}
