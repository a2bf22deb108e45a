using System;

namespace Renvaren.UICharts
{
	[Flags]
	internal enum SeriesInternalFlags : uint
	{
		IsSorted = 0x0001, // series description objects are sorted
		IsSortable = 0x0002, // series description objects can be sorted
		IsSelectable = 0x0004, // series description objects can be selected
		IsSelected = 0x0008,
		IsEmpty = 0x0010,
		ShowInLegend = 0x0020,  // show source in legend
		InternalGroup = 0x0040,  // for internal use
		UseForAxisAutoRange = 0x0080,
		Drawable = 0x0100,
		SeriesAccess = 0x0200,  // for internal use

		AllSelected = IsSelectable + IsSelected,
		SortFlags = IsSorted + IsSortable,
	}
}
