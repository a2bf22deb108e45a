namespace ElriLix.Geneva.WinCE.Tools
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Useful extension methods for manipulating a char.
    /// </summary>
    public static class CharExtensions
    {
        /// <summary> Gets the character unicode value. </summary>
        ///
        /// <param name="character"> The character. </param>
        ///
        /// <returns> The character unicode value. </returns>
        public static string GetUnicodeValue(this char character)
        {
            return string.Format(CultureInfo.InvariantCulture, "U+{0:X4}", (int)character);
        }

        /// <summary> Converts a character to a string that may or may not be human readable. </summary>
        ///
        /// <param name="character"> The character. </param>
        ///
        /// <returns> The string that was written. </returns>
        public static string DisplayValue(this char character)
        {
            if (Char.IsControl(character) || Char.IsSeparator(character) || Char.IsSurrogate(character))
                return GetUnicodeValue(character);

            return string.Format(CultureInfo.InvariantCulture, "'{0}'", character);
        }
    }
}
