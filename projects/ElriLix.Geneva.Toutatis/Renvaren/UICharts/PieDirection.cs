namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for PieDirection.
	/// </summary>
	public enum PieDirection
	{
		Clockwise = -2,
		Anticlockwise = +2
	}
}
