using System;
using System.Globalization;

namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Display of dates that may never have been set.
    /// </summary>
    public static class TimeExtensions
    {
        /// <summary>
        /// Formats a date in the current culture, or gives an empty text for a date that was never set
        /// (<see cref="DateTime.MinValue"/>).
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns>The date as text.</returns>
        public static string ToStringChecked(this DateTime date)
        {
            return date == DateTime.MinValue ? string.Empty : date.ToString(CultureInfo.CurrentCulture);
        }
    }
}
