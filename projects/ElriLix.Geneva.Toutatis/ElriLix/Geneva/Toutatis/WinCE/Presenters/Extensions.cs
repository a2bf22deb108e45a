using System.Globalization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    static class Extensions
    {
        public static string GetDescription(this SyringeIdInView syringeIdInView)
        {
            switch (syringeIdInView)
            {
                case SyringeIdInView.One:
                    return EnumHelper.GetDescription(SyringeId.One);
                case SyringeIdInView.Two:
                    return EnumHelper.GetDescription(SyringeId.Two);
                case SyringeIdInView.All:
                    return Resources.AllSyringes;
            }
            return string.Empty;
        }

        /// <summary>
        /// Replaces the format items of a resource string by the given values, in the current culture.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="args">The values.</param>
        /// <returns>The formatted string.</returns>
        public static string FormatWithCulture(this string format, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, format, args);
        }
    }
}
