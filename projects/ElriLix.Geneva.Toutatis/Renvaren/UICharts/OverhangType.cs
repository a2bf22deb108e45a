namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for OverhangType.
	/// </summary>
	public enum OverhangType
	{
		NoOverhang,
		PercentageOfRange,
		NumberOfUnits,
		FixedValue,
		AlignedToGrid
	}
}
