namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for AxisDisplay.
	/// </summary>
	public enum AxisDisplay
	{
		Hidden,
		OnZeroLevel,
		OnNearSide,
		OnFartherSide
	}
}
