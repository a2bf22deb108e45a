using System;

namespace Renvaren.UICharts
{
	[Flags]
	internal enum AxisInternalFlags : uint
	{
		EnableScrolling = 0x001,
		EnableZooming = 0x002,
		IsArgumentAxis = 0x200,	// for internal use
		IsHorizontal = 0x400,	// for internal use
		WorkdaysOnly = 0x800,
		ZoomToFit = 0x1000,
		ShowCrossValue = 0x10000,
	}
}
