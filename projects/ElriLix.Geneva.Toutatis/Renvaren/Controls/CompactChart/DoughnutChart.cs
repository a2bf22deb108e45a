namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// A pie chart with an empty middle: half of each pie's diameter is left open.
	/// </summary>
	public class DoughnutChart : PieChart
	{
		protected internal DoughnutChart(CompactChart parent) : base(parent)
		{
		}

		protected override float HoleRatio { get { return 0.5f; } }
	}
}
