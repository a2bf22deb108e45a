/*
 * Label display choices; Default is zero, so an unset value means Default.
 */
namespace Renvaren.UICharts
{
	public enum LabelView
	{
		Default = 0,
		SimpleValue = 1,
		ValueWithLink = 2
	}
}
