namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for PointDisplayType.
	/// </summary>
	public enum PointDisplayType
	{
		Invisible = 0,
		VisibleForAllPoints,
		VisibleForSelectedPoint
	}
}
