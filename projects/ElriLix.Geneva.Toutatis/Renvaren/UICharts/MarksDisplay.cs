namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for MarksDisplay.
	/// </summary>
	public enum MarksDisplay
	{
		Hidden,
		MajorOnly,
		MajorAndMinors
	}
}
