/*
 * Internal contract for a series' value range, whole or within an argument range, and for
 * aggregating values.
 */
namespace Renvaren.UICharts
{
	internal interface IDataAggregation
	{
		ValueRange CalculateRange(Series source, ValueRange argumentRange, ScaleType argumentScale);
		ValueRange CalculateRange(Series source);
		double [] AggregateValues(Series source, ValueRange argumentRange, ScaleType argumentScale, double pointSize, AggregateType type);
	}
}
