namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for TimeFrame.
	/// </summary>
	public enum TimeFrame
	{
		Min1 = 1,
		Min5 = 5,
		Min15 = 15,
		Min30 = 30,
		Hour1 = 60,
		Hour4 = 240,
		Day = 60 * 24,
		Week= 60 * 24 * 7
	}
}
