/*
 * Carries the text and location of a tooltip about to appear; handlers may change either, and the
 * inherited Cancel flag lets them ask for it not to be shown.
 */
using System.Drawing;
using System.ComponentModel;

namespace Renvaren.Controls.CompactChart
{
    /// <summary>
    /// Provides Event Argument for TooltipPopup.
    /// </summary>
    public class TooltipPopupEventArgs : CancelEventArgs
    {
        public TooltipPopupEventArgs(string text, Point location)
        {
            this.Text = text;
            this.Location = location;
        }
        /// <summary>
        /// Gets or sets tooltip to be displayed.
        /// </summary>
        public string Text
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets tooltip's location.
        /// </summary>
        public Point Location
        {
            get;
            set;
        }
    }
}
