namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for PointLocation.
	/// </summary>
	public enum PointLocation
	{
		Default,
		OnTickmark,
		BetweenTickmarks
	}
}
