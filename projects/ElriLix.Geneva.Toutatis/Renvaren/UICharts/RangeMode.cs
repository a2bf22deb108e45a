namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for RangeMode.
	/// </summary>
	public enum RangeMode
	{
		FixedRange,
		AutoRange,
		AutoRangeWithOverhang,
		AutoRangeWithZeroAndOverhang
	}
}
