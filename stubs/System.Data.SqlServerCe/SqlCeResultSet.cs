// Stand-in for SQL Server Compact (System.Data.SqlServerCe.SqlCeResultSet): an updatable set of the rows of one
// SQLite table, each row known by its row id.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// The rows of one table, read on demand; the current row can be changed and new rows inserted.
    /// </summary>
    public sealed class SqlCeResultSet : SqlCeUpdatableRecord, IDisposable
    {
        private readonly SqlCeConnection _connection;
        private readonly string _table;
        private readonly string _select;
        private readonly SqlCeParameterCollection _parameters;
        /// <summary>
        /// The stub runs the whole query at the first Read and serves later Read calls from that
        /// list of rows until ReadFirst drops it, whereas the SQL Server Compact result set moves a
        /// cursor over the table; here, rows written after the load are seen only after ReadFirst.
        /// </summary>
        private List<KeyValuePair<long, object[]>> _rows;
        private int _position;
        private long _rowId;

        internal SqlCeResultSet(SqlCeConnection connection, string table, string select, SqlCeParameterCollection parameters)
            : base(GetColumnNames(connection, table))
        {
            _connection = connection;
            _table = "[" + table + "]";
            _select = select;
            _parameters = parameters;
        }

        /// <summary>
        /// Gives an empty row of the table, to be inserted.
        /// </summary>
        public SqlCeUpdatableRecord CreateRecord()
        {
            return new SqlCeUpdatableRecord(Names);
        }

        /// <summary>
        /// Inserts the columns set in the record as a new row.
        /// </summary>
        public void Insert(SqlCeUpdatableRecord record, DbInsertOptions options)
        {
            var columns = Enumerable.Range(0, Names.Length).Where(i => record.Changed[i]).ToList();
            var values = columns.ToDictionary(i => "@p" + i.ToString(CultureInfo.InvariantCulture), i => record.Values[i]);
            var sql = columns.Count == 0
                ? "INSERT INTO " + _table + " DEFAULT VALUES"
                : "INSERT INTO " + _table + " (" + string.Join(", ", columns.Select(i => "[" + Names[i] + "]")) + ") VALUES (" + string.Join(", ", values.Keys) + ")";
            Execute(sql, values);

            if (options == DbInsertOptions.PositionOnInsertedRow)
            {
                var row = Load("SELECT rowid AS [__rowid], * FROM " + _table + " WHERE rowid = last_insert_rowid()", new Dictionary<string, object>()).Single();
                SetCurrent(row);
            }
        }

        /// <summary>
        /// Moves to the first row.
        /// </summary>
        public bool ReadFirst()
        {
            _rows = null;
            return Read();
        }

        /// <summary>
        /// Moves to the next row.
        /// </summary>
        public bool Read()
        {
            if (_rows == null)
            {
                _rows = Load(_select, _parameters.Values);
                _position = -1;
            }

            if (++_position >= _rows.Count)
            {
                return false;
            }

            SetCurrent(_rows[_position]);
            return true;
        }

        /// <summary>
        /// Writes the columns changed in the current row.
        /// </summary>
        public void Update()
        {
            var columns = Enumerable.Range(0, Names.Length).Where(i => Changed[i]).ToList();
            if (columns.Count == 0)
            {
                return;
            }

            var values = columns.ToDictionary(i => "@p" + i.ToString(CultureInfo.InvariantCulture), i => Values[i]);
            values["@rowid"] = _rowId;
            Execute("UPDATE " + _table + " SET " + string.Join(", ", columns.Select(i => "[" + Names[i] + "] = @p" + i.ToString(CultureInfo.InvariantCulture))) + " WHERE rowid = @rowid", values);
            Array.Clear(Changed, 0, Changed.Length);
        }

        /// <inheritdoc />
        public void Dispose()
        {
        }

        private void SetCurrent(KeyValuePair<long, object[]> row)
        {
            _rowId = row.Key;
            Array.Copy(row.Value, Values, Values.Length);
            Array.Clear(Changed, 0, Changed.Length);
        }

        private void Execute(string sql, IDictionary<string, object> values)
        {
            using (var command = SqlCeDialect.CreateCommand(_connection, sql, values))
            {
                SqlCeException.Wrap(() => command.ExecuteNonQuery());
            }
        }

        private List<KeyValuePair<long, object[]>> Load(string sql, IDictionary<string, object> values)
        {
            var rows = new List<KeyValuePair<long, object[]>>();
            using (var command = SqlCeDialect.CreateCommand(_connection, sql, values))
            using (var reader = SqlCeException.Wrap(() => command.ExecuteReader()))
            {
                while (reader.Read())
                {
                    var row = new object[Names.Length];
                    for (var i = 0; i < row.Length; i++)
                    {
                        row[i] = SqlCeDataReader.FromDatabaseValue(reader.GetValue(i + 1));
                    }

                    rows.Add(new KeyValuePair<long, object[]>(reader.GetInt64(0), row));
                }
            }

            return rows;
        }

        private static string[] GetColumnNames(SqlCeConnection connection, string table)
        {
            var names = new List<string>();
            using (var command = SqlCeDialect.CreateCommand(connection, "PRAGMA table_info([" + table + "])", new Dictionary<string, object>()))
            using (var reader = SqlCeException.Wrap(() => command.ExecuteReader()))
            {
                while (reader.Read())
                {
                    names.Add(reader.GetString(reader.GetOrdinal("name")));
                }
            }

            if (names.Count == 0)
            {
                throw new SqlCeException("The specified table does not exist: " + table, null);
            }

            return names.ToArray();
        }
    }
}
