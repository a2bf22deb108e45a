namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for DisplayType.
	/// </summary>
	public enum DisplayType
	{
		Hidden,
		Arguments,
		PrimaryData,
		SecondaryData
	}
}
