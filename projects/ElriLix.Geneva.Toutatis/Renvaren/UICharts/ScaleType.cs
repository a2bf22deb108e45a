/*
 * Scale kinds used by axes; Auto is zero and the rest follow in order.
 */
using System;

namespace Renvaren.UICharts
{
	public enum ScaleType
	{
		Auto = 0,
		String,
		Numeric,
		DateTime,
		Hybrid
	}
}
