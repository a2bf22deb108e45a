namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for MouseAction.
	/// </summary>
	public enum MouseAction
	{
		None,
		Scrolling,
		Zooming,
		CrossMoving,
		Selecting		
	}
}
