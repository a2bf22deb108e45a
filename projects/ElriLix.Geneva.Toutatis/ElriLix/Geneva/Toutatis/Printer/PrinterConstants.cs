/*
 * Shared separator strings and the printer port name used to lay out printed text. "LPT1:" is the
 * Windows device name for the first parallel port.
 */
using System.Runtime.CompilerServices;

namespace ElriLix.Geneva.Toutatis.Printer
{
	internal static class PrinterConstants
	{
		/// <summary>
		/// The value is " - ", a spaced dash, despite the name.
		/// </summary>
		public const string UnderscoreSeparator = " - ";

		public const string HashSeparator = " # ";

		public const string LineSeparator = "----------------------------------------------------";

		public const string ColonSeparator = ": ";

		public const string TabSeparator = "    ";

		public const string SpaceSeparator = " ";

		public const string EqualSeparator = "=";

		public const string CommaSeparator = ",";

		public const string PortName = "LPT1:";
	}
}
