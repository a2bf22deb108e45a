namespace Renvaren.Controls.CompactChart
{
    /// <summary>
    /// Represents the method that allows the user to customize the popup text.
    /// </summary>
    /// <param name="sender">Chart view that raised the event</param>
    /// <param name="e">Information relevant to the popup event</param>
    public delegate void TooltipPopupEventHandler(object sender, TooltipPopupEventArgs e);
}
