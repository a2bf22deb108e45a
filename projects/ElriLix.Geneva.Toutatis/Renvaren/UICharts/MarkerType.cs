/*
 * Shapes available for point markers, from crosses to circles.
 */
namespace Renvaren.UICharts
{
	public enum MarkerType
	{
		Cross,
		Plus,
		Square,
		Diamond,
		Triangle,
		InvertedTriangle,
		Circle
	}
}
