namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for CrossLinesDisplayType.
	/// </summary>
	public enum CrossLinesDisplayType
	{
		Hidden,
		Visible,
		VisibleOnMouseDown
	}
}
