using System;
using System.Drawing;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Date-time and color helpers of the charts. Date-time values are seconds after <see cref="NullDateTime"/>.
	/// </summary>
	internal static class Helper
	{
		/// <summary>The date that date-time values count their seconds from.</summary>
		public static readonly DateTime NullDateTime = new DateTime(1970, 1, 1);

		static double Seconds(DateTime date)
		{
			return (date - NullDateTime).TotalSeconds;
		}

		/// <summary>The start of the year of the given time.</summary>
		public static double AlignByYears(double seconds)
		{
			DateTime d = NullDateTime.AddSeconds(seconds);
			return Seconds(new DateTime(d.Year, 1, 1));
		}

		/// <summary>The start of the month of the given time.</summary>
		public static double AlignByMonths(double seconds)
		{
			DateTime d = NullDateTime.AddSeconds(seconds);
			return Seconds(new DateTime(d.Year, d.Month, 1));
		}

		/// <summary>The start of the week (beginning on startDay) of the given time.</summary>
		public static double AlignByWeeks(DayOfWeek startDay, double seconds)
		{
			DateTime d = NullDateTime.AddSeconds(seconds).Date;
			int back = ((int)d.DayOfWeek - (int)startDay + 7) % 7;
			return Seconds(d.AddDays(-back));
		}

		/// <summary>A label format that suits a date-time range of the given length in seconds.</summary>
		public static string CalculateDateTimeFormat(double rangeSeconds)
		{
			if (rangeSeconds >= 2 * 365 * 86400.0) return "yyyy";
			if (rangeSeconds >= 60 * 86400.0) return "MM/yyyy";
			if (rangeSeconds >= 2 * 86400.0) return "dd/MM";
			if (rangeSeconds >= 3600.0) return "HH:mm";
			return "HH:mm:ss";
		}

		/// <summary>The color darkened by shift, for text drawn in a series color.</summary>
		public static Color FromTextAlpha(int shift, Color color)
		{
			return SeriesColor.Shift(color, shift);
		}

		/// <summary>The color darkened by shift, for lines and borders drawn in a series color.</summary>
		public static Color GradientColor(Color color, int shift)
		{
			return SeriesColor.Shift(color, shift);
		}
	}
}
