using System;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for AggregateType.
	/// </summary>
	public enum AggregateType
	{
		Average,
		Sum,
		Min,
		Max,
		Range
	}
}
