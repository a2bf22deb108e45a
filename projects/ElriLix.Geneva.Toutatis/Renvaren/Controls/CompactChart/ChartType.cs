namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// Specifies the type of created chart.
	/// </summary>
	public enum ChartType
	{
		/// <summary>
		/// Pie chart shows relation between series and their values. Pie charts dont treat
		/// values equaly. Each pie has its own sector and multiple series are stacked
		/// next to each other.
		/// </summary>
		Pie,
		/// <summary>
		/// Doughnut chart looks the same as pie chart. Its only difference is in the base
		/// numeric calculation	
		/// </summary>
		Doughnut,
		/// <summary>
		/// Bar chart shows series by bars. Each bar represents a single value.
		/// Multiple series are ether stacked one next to another (where values of single
		/// category are placed just under each other) or next to each other (values in single
		/// category are also next to each other).
		/// </summary>
		Bar,
		/// <summary>
		/// Line shows series by a continuous dashed or solid line.
		/// </summary>
		Line,
		/// <summary>
		/// Area shows series by forming area beneath the line of its value. Area has a similar
		/// meaning as line.
		/// </summary>
		Area,
		/// <summary>
		/// Candle stick is a complex of four graphs - it shows graph of open, high, low and close
		/// values of series. Such a chart is popular in finance.
		/// </summary>
		CandleStick
	}

	/// <summary>
	/// Specifies the way the candle stick data are drawn
	/// </summary>
	public enum CandleStickStyle
	{
		/// <summary>
		/// Candles are filled with background color and are draen as thin rectangles in the perspective of min and max.
		/// </summary>
		Candles,
		/// <summary>
		/// min and max values are delineted by a line. low and high values are delineted as rectangles.
		/// </summary>
		CandlesOpenClose,
		/// <summary>
		/// Same as candles, but candle drown as rectangles. Interior is filled with background color.
		/// </summary>
		CandlesOpenCloseFill,
		/// <summary>
		/// Same as CandlesOpenClose, but low and high rectangles are filled with background color.
		/// </summary>
		CandlesAllColors,
	}

	/// <summary>
	/// Direction of chart drawing
	/// </summary>
	public enum PieDirection
	{
		/// <summary>
		/// Drawing direction is clockwise
		/// </summary>
		Clockwise = -2,
		/// <summary>
		/// Drawing direction is anticlockwise
		/// </summary>
		Anticlockwise = 2,
	}

	/// <summary>
	/// Specifies the way chart series are displayed.
	/// </summary>
	public enum SeriesDisplay
	{
		/// <summary>
		/// Displays series where axes are placed. Such a display is suitable in one chart
		/// displays.
		/// </summary>
		Primary,
		/// <summary>
		/// Multiple charts view series placed on extenal axis. Axes for such series are created
		/// when needed and they are drawn as far on the chart area as poosible.
		/// </summary>
		Secondary,
		/// <summary>
		/// Displays the series on the new axis that are not related to the other series. If the new
		/// axes are created the same way they are drawn and therefore stacked.
		/// </summary>
		Independent,
		/// <summary>
		/// Hidden series are not displayed in the chart, ther are not considered during computations.
		/// </summary>
		Hidden,
	}

	/// <summary>
	/// Specifies the direction of a fill.
	/// </summary>
	public enum FillDirection
	{
		/// <summary>
		/// Horizontal direction.
		/// </summary>
		Horizontal,
		/// <summary>
		/// Vertical direction.
		/// </summary>
		Vertical,
	}
}
