// Stand-in for SQL Server Compact (System.Data.SqlServerCe.SqlCeDataReader), reading a SQLite reader.
using System.Data.SqlTypes;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Reads the rows of a query, forwards only.
    /// </summary>
    public class SqlCeDataReader : IDisposable
    {
        private readonly SqlCeConnection _connection;
        private SqliteCommand _command;
        private SqliteDataReader _reader;

        internal SqlCeDataReader(SqlCeConnection connection, SqliteCommand command, SqliteDataReader reader)
        {
            _connection = connection;
            _command = command;
            _reader = reader;
            _connection.Register(this, true);
        }

        /// <summary>
        /// Gets the number of columns.
        /// </summary>
        public int FieldCount
        {
            get { return _reader.FieldCount; }
        }

        /// <summary>
        /// Moves to the next row.
        /// </summary>
        public bool Read()
        {
            return SqlCeException.Wrap(() => _reader.Read());
        }

        /// <summary>
        /// Gives the name of a column.
        /// </summary>
        public string GetName(int ordinal)
        {
            return _reader.GetName(ordinal);
        }

        /// <summary>
        /// Gives the position of a column, by its name in any case.
        /// </summary>
        public int GetOrdinal(string name)
        {
            for (var i = 0; i < _reader.FieldCount; i++)
            {
                if (string.Equals(_reader.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }

            throw new IndexOutOfRangeException(name);
        }

        /// <summary>
        /// Gives the value of a column; SQLite's 64-bit integers come as int where they fit, as SQL Server Compact's int.
        /// </summary>
        public object GetValue(int ordinal)
        {
            return FromDatabaseValue(_reader.GetValue(ordinal));
        }

        /// <summary>
        /// Tells whether a column is null.
        /// </summary>
        public bool IsDBNull(int ordinal)
        {
            return _reader.IsDBNull(ordinal);
        }

        /// <summary>
        /// Gives an int column.
        /// </summary>
        public int GetInt32(int ordinal)
        {
            return Convert.ToInt32(NotNull(GetValue(ordinal)), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gives a float column; SQLite stores a NaN as NULL, so a NULL float reads back as the NaN that SQL Server
        /// Compact keeps.
        /// </summary>
        public double GetDouble(int ordinal)
        {
            return IsDBNull(ordinal) ? double.NaN : Convert.ToDouble(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gives a bit column.
        /// </summary>
        public bool GetBoolean(int ordinal)
        {
            return Convert.ToBoolean(NotNull(GetValue(ordinal)), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gives a text column.
        /// </summary>
        public string GetString(int ordinal)
        {
            return Convert.ToString(NotNull(GetValue(ordinal)), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gives a datetime column.
        /// </summary>
        public DateTime GetDateTime(int ordinal)
        {
            return ToDateTime(NotNull(GetValue(ordinal)));
        }

        /// <summary>
        /// Gives a datetime column that may be null.
        /// </summary>
        public SqlDateTime GetSqlDateTime(int ordinal)
        {
            return IsDBNull(ordinal) ? SqlDateTime.Null : new SqlDateTime(GetDateTime(ordinal));
        }

        /// <summary>
        /// Closes the reader.
        /// </summary>
        public void Close()
        {
            if (_reader != null)
            {
                _reader.Dispose();
                _command.Dispose();
                _reader = null;
                _command = null;
                _connection.Register(this, false);
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Close();
        }

        internal static object FromDatabaseValue(object value)
        {
            if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
            {
                return (int)(long)value;
            }

            return value;
        }

        internal static DateTime ToDateTime(object value)
        {
            return value is DateTime ? (DateTime)value : DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        internal static object NotNull(object value)
        {
            if (value == null || value is DBNull)
            {
                throw new SqlNullValueException();
            }

            return value;
        }
    }
}
