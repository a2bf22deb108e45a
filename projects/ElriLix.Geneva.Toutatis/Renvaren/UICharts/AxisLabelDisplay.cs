/*
 * Axis label placements; visible choices use single bits 16, 32 and 64.
 */
namespace Renvaren.UICharts
{
	public enum AxisLabelDisplay
	{
		Invisible = 0,
		FatherChartSide = 16,
		NearChartSide = 32,
		NextToAxis = 64
	}
}
