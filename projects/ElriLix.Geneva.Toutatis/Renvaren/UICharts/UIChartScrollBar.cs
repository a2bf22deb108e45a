/*
 * Scroll bar for a chart axis: horizontal for argument axes and vertical for any other.
 */
using Renvaren.UIElements;

namespace Renvaren.UICharts {
    public class	UIChartScrollBar : UIScrollBar
    {
        public UIChartScrollBar (UIAxis axis)
            : base (axis.IsArgumentAxis ? System.Windows.Forms.Orientation.Horizontal : System.Windows.Forms.Orientation.Vertical)
        {
        }

    }
}
