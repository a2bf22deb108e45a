namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for BoundsType.
	/// </summary>
	public enum BoundsType
	{
		PointArea,
		ItemArea
	}
}
