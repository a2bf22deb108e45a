using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Reads financial bars from a text file, one bar a line: time, open, high, low, close and an optional
	/// volume, separated by commas, semicolons or tabs (numbers in invariant culture). Bars of the same
	/// period (in seconds; 0 or less keeps every bar) are merged into one.
	/// </summary>
	internal static class FinancialBarLoader
	{
		public static FinancialBarItem[] Load(string sourceDataFile, int period)
		{
			if (!File.Exists(sourceDataFile))
				return null;
			List<FinancialBarItem> bars = new List<FinancialBarItem>();
			foreach (string line in File.ReadAllLines(sourceDataFile))
			{
				string[] parts = line.Split(new[] { ',', ';', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				DateTime time;
				double open, high, low, close, volume = 0;
				if (parts.Length < 5 || !DateTime.TryParse(parts[0], CultureInfo.InvariantCulture, DateTimeStyles.None, out time)
					|| !Number(parts[1], out open) || !Number(parts[2], out high) || !Number(parts[3], out low) || !Number(parts[4], out close)
					|| parts.Length > 5 && !Number(parts[5], out volume))
					continue;
				uint seconds = FinancialBarItem.ToTimestamp(time);
				if (period > 0)
					seconds -= (uint)(seconds % period);
				int last = bars.Count - 1;
				if (period > 0 && last >= 0 && bars[last].Time == seconds)
				{
					FinancialBarItem bar = bars[last];
					bar.High = Math.Max(bar.High, high);
					bar.Low = Math.Min(bar.Low, low);
					bar.Close = close;
					bar.Volume += volume;
					bars[last] = bar;
				}
				else
					bars.Add(new FinancialBarItem(seconds, open, close, low, high, volume));
			}
			return bars.ToArray();
		}

		static bool Number(string text, out double value)
		{
			return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}
	}
}
