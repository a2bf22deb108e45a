/*
 * Appends a value and then a tab to a StringBuilder, so repeated calls build a tab-separated row.
 */
using System.Text;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    internal static class Extension
    {
        private const string ListSeparator = "\t";

        public static void AddInCsv(this StringBuilder sb, string data)
        {
            sb.Append(data);
            sb.Append(ListSeparator);
        }
    }
}
