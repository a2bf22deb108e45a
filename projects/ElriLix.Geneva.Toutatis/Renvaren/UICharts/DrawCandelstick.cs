/*
 * Signature for a callback that draws one candlestick onto a Graphics surface.
 */
using System.Drawing;

namespace Renvaren.UICharts
{
	public delegate void DrawCandelstick(Graphics gx, int x, int yHigh, int yLow, int yOpen, int yClose, int barWidth);
}
