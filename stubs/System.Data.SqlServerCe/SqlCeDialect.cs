// Part of the SQL Server Compact stand-in: turns the SQL Server Compact statements that the program sends
// into SQLite's dialect, and its values into SQLite's.
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// SQL Server Compact to SQLite translation.
    /// </summary>
    internal static class SqlCeDialect
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        /// <summary>
        /// Gives the SQLite statements that do what the SQL Server Compact statement does.
        /// </summary>
        internal static IList<string> Translate(string sql)
        {
            var text = sql.Trim().TrimEnd(';').Trim();

            text = Regex.Replace(text, @"\bINFORMATION_SCHEMA\.TABLES\b", "(SELECT name AS TABLE_NAME FROM sqlite_master WHERE type = 'table')", Options);
            // ISNULL(x) of SQL Server Compact gives 1 when x is null, else 0
            text = Regex.Replace(text, @"\bISNULL\(\s*([\w\.\[\]]+)\s*\)", "($1 IS NULL)", Options);
            // An IDENTITY column is SQLite's auto-incremented row id
            text = Regex.Replace(text, @"\bint\s+NOT\s+NULL\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", "INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL", Options);

            var top = Regex.Match(text, @"^SELECT\s+TOP\s*\(?\s*(\d+)\s*\)?\s", Options);
            if (top.Success)
            {
                text = "SELECT " + text.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            }

            var alter = Regex.Match(text, @"^ALTER\s+TABLE\s+(\S+)\s+(.*)$", Options);
            return alter.Success ? TranslateAlterTable(alter.Groups[1].Value, alter.Groups[2].Value) : new List<string> { text };
        }

        /// <summary>
        /// Gives the table that a "SELECT ... FROM table ..." statement reads.
        /// </summary>
        internal static string GetTableName(string sql)
        {
            return Regex.Match(sql, @"\bFROM\s+\[?(\w+)\]?", Options).Groups[1].Value;
        }

        /// <summary>
        /// Puts the row id of each row in the first column of a "SELECT * FROM table" statement.
        /// </summary>
        internal static string WithRowId(string select)
        {
            return Regex.Replace(select, @"^SELECT\s+\*", "SELECT rowid AS [__rowid], *", Options);
        }

        /// <summary>
        /// Creates a SQLite command of the connection (and of its transaction), with the parameters' values.
        /// </summary>
        internal static SqliteCommand CreateCommand(SqlCeConnection connection, string text, IDictionary<string, object> parameters)
        {
            var command = connection.Sqlite.CreateCommand();
            command.CommandText = text;
            command.Transaction = connection.Transaction;
            foreach (var parameter in parameters)
            {
                command.Parameters.AddWithValue(parameter.Key, ToDatabaseValue(parameter.Value));
            }

            return command;
        }

        /// <summary>
        /// Gives the value as SQLite stores it: dates as sortable text, as the program's date filters compare them.
        /// </summary>
        internal static object ToDatabaseValue(object value)
        {
            if (value is SqlDateTime)
            {
                var sqlDateTime = (SqlDateTime)value;
                value = sqlDateTime.IsNull ? (object)DBNull.Value : sqlDateTime.Value;
            }

            if (value is DateTime)
            {
                return ((DateTime)value).ToString("yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture);
            }

            return value ?? DBNull.Value;
        }

        private static IList<string> TranslateAlterTable(string table, string action)
        {
            var statements = new List<string>();
            Match match;

            if ((match = Regex.Match(action, @"^ADD\s+(?:CONSTRAINT\s+(\S+)\s+)?PRIMARY\s+KEY\s*\((.*)\)$", Options)).Success)
            {
                // SQLite adds no key to a table: a unique index does the work (the IDENTITY column is already the key)
                var name = match.Groups[1].Success ? match.Groups[1].Value : "[PK_" + table.Trim('[', ']') + "]";
                statements.Add("CREATE UNIQUE INDEX IF NOT EXISTS " + name + " ON " + table + " (" + match.Groups[2].Value + ")");
            }
            else if ((match = Regex.Match(action, @"^ADD\s+CONSTRAINT\s+(\S+)\s+FOREIGN\s+KEY\s*\((.+?)\)\s*REFERENCES\s+(\S+?)\s*\((.+?)\)(.*)$", Options)).Success)
            {
                // SQLite adds no foreign key to a table: a trigger does the cascaded deletion
                if (Regex.IsMatch(match.Groups[5].Value, @"ON\s+DELETE\s+CASCADE", Options))
                {
                    statements.Add(string.Format(
                        CultureInfo.InvariantCulture,
                        "CREATE TRIGGER IF NOT EXISTS {0} AFTER DELETE ON {1} FOR EACH ROW BEGIN DELETE FROM {2} WHERE {3} = OLD.{4}; END",
                        match.Groups[1].Value,
                        match.Groups[3].Value,
                        table,
                        match.Groups[2].Value,
                        match.Groups[4].Value));
                }
            }
            else if (Regex.IsMatch(action, @"^ALTER\s+COLUMN\s", Options))
            {
                // SQLite keeps any type in any column and cannot change a column's nullability: nothing to do
            }
            else if ((match = Regex.Match(action, @"^ADD\s+(.*)$", Options)).Success)
            {
                foreach (var column in SplitOutsideParentheses(match.Groups[1].Value))
                {
                    statements.Add("ALTER TABLE " + table + " ADD COLUMN " + column);
                }
            }
            else
            {
                statements.Add("ALTER TABLE " + table + " " + action);
            }

            return statements;
        }

        private static IEnumerable<string> SplitOutsideParentheses(string list)
        {
            var depth = 0;
            var item = new StringBuilder();
            foreach (var character in list)
            {
                depth += character == '(' ? 1 : character == ')' ? -1 : 0;
                if (character == ',' && depth == 0)
                {
                    yield return item.ToString().Trim();
                    item.Length = 0;
                }
                else
                {
                    item.Append(character);
                }
            }

            yield return item.ToString().Trim();
        }
    }
}
