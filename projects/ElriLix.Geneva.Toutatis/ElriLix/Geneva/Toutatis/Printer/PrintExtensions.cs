/*
 * StringBuilder extensions that write "key: value" text for printouts. Each returns the same
 * builder, so calls can be chained.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ElriLix.Geneva.Toutatis.Printer
{
	public static class PrintExtensions
	{
		public static StringBuilder AppendKeyValue(this StringBuilder builder, string key, object value)
		{
			// string.Format writes a null value as an empty string, so a null value still gives
			// "key: ".
			builder.Append(string.Format("{0}{1}{2}", key, ": ", value));
			return builder;
		}

		public static StringBuilder AppendLineKeyValue(this StringBuilder builder, string key, object value)
		{
			builder.AppendLine(string.Format("{0}{1}{2}", key, ": ", value));
			return builder;
		}

		/// <summary>
		/// Joins the non-empty values with " - " after the key and ends the line. For example,
		/// ("a", null, "", 5) writes "key: a - 5". If every value is filtered out, the result is
		/// "key: ".
		/// </summary>
		public static StringBuilder AppendLineKeyValues(this StringBuilder builder, string key, params object[] values)
		{
			bool isFirst = true;
			StringBuilder valueString = new StringBuilder();
			// Values whose ToString() is null or empty are dropped as well as nulls, so no
			// separator is left dangling.
			IEnumerable<object> entries = Enumerable.Where<object>(values, (object value) => value != null && !string.IsNullOrEmpty(value.ToString()));
			foreach (object entry in entries)
			{
				if (isFirst)
				{
					valueString.Append(entry);
					isFirst = false;
				}
				else
				{
					valueString.Append(" - " + entry);
				}
			}
			builder.AppendLine(string.Format("{0}{1}{2}", key, ": ", valueString.ToString()));
			return builder;
		}
	}
}
