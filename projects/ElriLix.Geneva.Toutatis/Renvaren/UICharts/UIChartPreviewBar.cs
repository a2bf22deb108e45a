/*
 * Declares a chart scroll bar for an axis that adds no behaviour of its own, so all layout and
 * drawing come from UIChartScrollBar.
 */
using System.Windows.Forms;
using Renvaren.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	internal class UIChartPreviewBar : UIChartScrollBar
	{
		#region Defaults
		#endregion

		#region Constructor and Dispose

		public UIChartPreviewBar(UIAxis axis) : base(axis)
		{
        }

		#endregion

		#region public properties

		#endregion

		#region public functions

		#endregion

		#region Layout

		#endregion

		#region Drawing

		#endregion
	}
}
