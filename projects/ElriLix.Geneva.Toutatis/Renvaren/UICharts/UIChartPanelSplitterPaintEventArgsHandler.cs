/*
 * Splitter paint callback given a rectangle and selection state, returning a bool.
 */
using System.Drawing;

namespace Renvaren.UICharts
{
	public delegate bool UIChartPanelSplitterPaintEventArgsHandler(object sender, 
		Renvaren.UIElements.UIPaintEventArgs e, Rectangle r, bool bSelected);
}
