namespace ElriLix.Geneva.WinCE.Tools
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Parsing of numbers typed by the user or read from files, without exceptions.
    /// </summary>
    public static class ParseHelper
    {
        /// <summary>Parses an integer in the current culture.</summary>
        public static bool TryParse(string s, out int result)
        {
            return TryParse(s, out result, CultureInfo.CurrentCulture);
        }

        /// <summary>Parses an integer in the given culture.</summary>
        public static bool TryParse(string s, out int result, IFormatProvider provider)
        {
            return int.TryParse(s, NumberStyles.Integer, provider, out result);
        }

        /// <summary>Parses a number in the current culture.</summary>
        public static bool TryParse(string s, out double result)
        {
            return TryParse(s, out result, CultureInfo.CurrentCulture);
        }

        /// <summary>Parses a number in the given culture.</summary>
        public static bool TryParse(string s, out double result, IFormatProvider provider)
        {
            return double.TryParse(s, NumberStyles.Float, provider, out result);
        }
    }
}
