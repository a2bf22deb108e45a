namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for StepLineStyle.
	/// </summary>
	public enum StepLineStyle
	{
		Default,
		DotVerticalLines,
		NoVerticalLines
	}
}
