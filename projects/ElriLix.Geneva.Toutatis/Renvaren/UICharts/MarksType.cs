namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for MarksType.
	/// </summary>
	public enum MarksType
	{
		Outside,
		Inside,
		Cross,
		Invisible
	}
}
