using System.Collections;

namespace Renvaren.UICharts
{
	/// <summary>
	/// The argument series of a <see cref="FinancialSeries"/>: the times of its bars, as seconds after
	/// <see cref="Helper.NullDateTime"/> on a date-time scale.
	/// </summary>
	public class FinancialTimeSeries : Series
	{
		public FinancialTimeSeries() : base("Time")
		{
			m_scaleType = m_actualScaleType = ScaleType.DateTime;
			GetText = new SeriesTextDelegate(DateTimeToStringDelegate);
			ToDouble = new SeriesValueDelegate(BarTime);
			IsSorted = true;
		}

		double BarTime(int index)
		{
			IList bars = m_dataSource as IList;
			return bars == null ? index : ((FinancialBarItem)bars[index]).Time;
		}

		protected override ScaleType OnDetectAutoScale(object dataSource)
		{
			return ScaleType.DateTime;
		}
	}
}
