namespace ElriLix.Geneva.WinCE.Tools
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Add multiple access to date time.
    /// </summary>
    public static class DateExtensions
    {
        /// <summary>
        /// Gets the start (00:00) of the day.
        /// </summary>
        /// <param name="current">The date.</param>
        /// <returns>The date at midnight.</returns>
        public static DateTime Midnight(this DateTime current)
        {
            return current.Date;
        }

        /// <summary>
        /// Retrieves the first day in the current month.
        /// </summary>
        /// <param name="current">Current Data.</param>
        /// <returns>First day of the current month.</returns>
        public static DateTime First(this DateTime current)
        {
            DateTime day = current.AddDays(1 - current.Day);
            return day;
        }

        /// <summary>
        /// Retrieves the first day in the current month.
        /// </summary>
        /// <param name="current">Current Data.</param>
        /// <param name="dayOfWeek">Day of week.</param>
        /// <returns>First day of the current month.</returns>
        public static DateTime First(this DateTime current, DayOfWeek dayOfWeek)
        {
            DateTime result = current.First();

            if (result.DayOfWeek != dayOfWeek)
            {
                result = result.Next(dayOfWeek);
            }

            return result;
        }

        /// <summary>
        /// Retrieves the last day in the current month.
        /// </summary>
        /// <param name="current">Current Data.</param>
        /// <returns>Last day of the current month.</returns>
        public static DateTime Last(this DateTime current)
        {
            int numberOfDaysPerMonth = DateTime.DaysInMonth(current.Year, current.Month);
            return new DateTime(current.Year, current.Month, numberOfDaysPerMonth);
        }

        /// <summary>
        /// Retrieves the last day in the current month.
        /// </summary>
        /// <param name="current">Current Data.</param>
        /// <param name="dayOfWeek">Day of week.</param>
        /// <returns>Last day of the current month.</returns>
        public static DateTime Last(this DateTime current, DayOfWeek dayOfWeek)
        {
            DateTime last = current.Last();

            while (dayOfWeek != last.DayOfWeek)
            {
                last = last.AddDays(-1);
            }

            return last;
        }

        /// <summary>
        /// Retrive the first day of week follow by the current day.
        /// </summary>
        /// <param name="current">Current Data.</param>
        /// <param name="dayOfWeek">Given day.</param>
        /// <returns>the next week day.</returns>
        public static DateTime Next(this DateTime current, DayOfWeek dayOfWeek)
        {
            int offsetDays = dayOfWeek - current.DayOfWeek;
            if (offsetDays <= 0)
            {
                offsetDays += 7;
            }

            DateTime result = current.AddDays(offsetDays);
            return result;
        }

        /// <summary>
        /// Retrieve the number of day after the monday say specified date.
        /// </summary>
        /// <param name="date">date.</param>
        /// <returns>Number of day after monday.</returns>
        public static int NumberOfDayAfterMonday(this DateTime date)
        {
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    return 0;
                    
                case DayOfWeek.Tuesday:
                    return 1;
                    
                case DayOfWeek.Wednesday:
                    return 2;

                case DayOfWeek.Thursday:
                    return 3;

                case DayOfWeek.Friday:
                    return 4;

                case DayOfWeek.Saturday:
                    return 5;

                default:
                    return 6;
            }
        }

        /// <summary>
        /// Retourner un string de date.
        /// </summary>
        /// <param name="current">La date</param>
        /// <param name="format">Format à utiliser.</param>
        /// <returns>Format de la date.</returns>
        public static string ToString(this DateTime current, DateTimeFormat format)
        {
            switch (format)
            {
                case DateTimeFormat.ddmmyyyy:
                    return string.Format(CultureInfo.InvariantCulture, "{0}/{1}/{2}", current.Day, current.Month, current.Year);
                case DateTimeFormat.mmddyyyy:
                    return string.Format(CultureInfo.InvariantCulture, "{0}/{1}/{2}", current.Month, current.Day, current.Year);
                default:
                    return string.Empty;
            }
        }
    }
}
