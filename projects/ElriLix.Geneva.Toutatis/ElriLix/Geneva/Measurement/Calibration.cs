/*
 * Holds serial and version numbers and formats them as text using the current culture.
 */
namespace ElriLix.Geneva.Measurement
{
	public class IntellicalSerialNumber
	{
		public int Day { get; internal set; }
		public int Year { get; internal set; }
		public int DeviceId { get; internal set; }

		public int NumberInTheDay { get; internal set; }

		public override string ToString()
		{
			// Fields are zero-padded to widths 2, 3, 3 and 4, so Year 9, Day 45, DeviceId 7 and
			// NumberInTheDay 12 give "090450070012".
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:D2}{1:D3}{2:D3}{3:D4}", this.Year, this.Day, this.DeviceId, this.NumberInTheDay);
		}
	}

	public class IntellicalBootVersion
	{
		public int Version { get; internal set; }

		public override string ToString()
		{
			// The stored hundredths become a decimal, so 123 shows as 1.23 in a culture with two
			// default decimals.
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:F}", Version / 100.0);
		}
	}

	public class IntellicalApplicationVersion
	{
		public int Major { get; internal set; }
		public int Minor { get; internal set; }

		public override string ToString()
		{
			// Minor counts hundredths, so Major 2 with Minor 5 shows as 2.05.
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:F}", Major + Minor / 100.0);
		}
	}
}
