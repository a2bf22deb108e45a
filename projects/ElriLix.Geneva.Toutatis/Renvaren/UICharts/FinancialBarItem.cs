/*
 * One price bar with open, low, high, close and volume. Its timestamp is stored as whole seconds
 * after Helper.NullDateTime, and the bar has a validity check and date conversions.
 */
using System;

namespace Renvaren.UICharts {
public struct FinancialBarItem
{
	public uint Time;
    public double Open;
	public double Low;
	public double High;
	public double Close;
    public double Volume;

	public double CloseOpen
	{
		get
		{
			return Close - Open;
		}
	}

	public double HighLow
	{
		get
		{
			return High - Low;
		}
	}

	/// <summary>
	/// Arguments come in the order open, close, low, high, which differs from the field order.
	/// </summary>
	public FinancialBarItem(uint time, double open, double close, double low, double high, double volume)
	{
		Time = time;
        Open = open;
		Close = close;
		Low = low;
		High = high;
        Volume = volume;
	}

    public static readonly FinancialBarItem	Empty = new FinancialBarItem(0, 0, 0, 0, 0, 0);

    public bool		IsValid
    {
        get
        {
            // A valid bar has Low <= High, with Open and Close both inside that span. Example: Low
            // 10, High 12, Close 13 fails the second check.
            if (High < Low) {
                return false;
            }

            if (Close > High || Open > High) {
                return false;
            }

            if (Close < Low || Open < Low) {
                return false;
            }

            return true;
        }
    }

    public string		ToDate (string fmt)
    {
        DateTime	dt = DateTime;
        return dt.ToString (fmt);
    }

    public string		ToTime ()
    {
        DateTime	dt = DateTime;
        return dt.ToString ("HH:mm");
    }

    public string		ToDateTimeString (string fmt)
    {
        DateTime	dt = DateTime;
        return dt.ToString (fmt) + " " + dt.ToString ("HH:mm");
    }

	public DateTime DateTime
	{
		get
		{
			return Helper.NullDateTime.AddSeconds(Time);
		}
	}

    public static DateTime FromTimestamp(uint timestamp)
    {
        return Helper.NullDateTime.AddSeconds(timestamp);
    }

    public static uint ToTimestamp(DateTime time)
    {
        // Times before the base clamp to 0. The cast drops fractional seconds, so 90.7 s gives 90.
        if (time < Helper.NullDateTime) {
            return 0;
        }

        return (uint) (time - Helper.NullDateTime).TotalSeconds;
    }
}
}
