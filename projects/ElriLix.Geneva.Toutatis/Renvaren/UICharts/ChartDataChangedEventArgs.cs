using System;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Provides data for the data source changed notification of a chart.
	/// </summary>
	public class ChartDataChangedEventArgs : EventArgs
	{
		private bool m_bDataSourceUpdated;

		/// <summary>
		/// Create an instance of the event arguments.
		/// </summary>
		/// <param name="bSrcUpdated">True if the data source was updated.</param>
		public ChartDataChangedEventArgs(bool bSrcUpdated)
		{
			m_bDataSourceUpdated = bSrcUpdated;
		}

		/// <summary>
		/// Gets a value indicating whether the data source was updated.
		/// </summary>
		public bool DataSourceUpdated
		{
			get { return m_bDataSourceUpdated; }
		}
	}
}
