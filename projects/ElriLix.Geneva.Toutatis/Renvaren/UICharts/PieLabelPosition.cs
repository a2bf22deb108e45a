/*
 * Where pie labels sit: default, outside, inside, or inside centered.
 */
namespace Renvaren.UICharts
{
	public enum PieLabelPosition
	{
		Default,
		Outside,
		Inside,
		InsideCentered
	}
}
