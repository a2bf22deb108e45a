/*
 * Flag values naming what a property change affects; every member contains the ViewChange bit
 * 0x08, so testing for ViewChange matches any of them.
 */
using System;

namespace Renvaren.UICharts
{
	// property changes and their effects on UI objects
	[Flags]
	public enum PropertyChangedFlags : uint
	{
		// view change
		ViewChange = 0x00000008,
		ViewTypeChange = 0x00000018,
		SeriesRoleChange = 0x20000528,
		ScaleTypeChange = 0x200001C8,
		MeasurementUnitChange = 0x20000188,
		GridSpaceChange = 0x00000100 + ViewChange,
		
		/// <summary>
		/// 0x300 plus 0x08 gives 0x308, which also holds GridSpaceChange's 0x100 bit.
		/// </summary>
		ScaleChange = 0x00000300 + ViewChange,
		
		LegendChange = 0x00000400 + ViewChange,
		LabelsChange = 0x00000800 + ViewChange,
		SelectionChange = 0x00001000 + ViewChange,
		MarksChange = 0x00002000 + ViewChange,
		LayoutChange = 0x20000000 + GridSpaceChange,
		
		SizeChange = LayoutChange + 0x40000000,
		
		All = 0xffffffff
	}
}
