// Stand-in for SQL Server Compact (System.Data.SqlServerCe.SqlCeUpdatableRecord): the values of one row of a table.
using System.Data.SqlTypes;
using System.Globalization;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// A row of a table whose values can be set, to be inserted or updated by a <see cref="SqlCeResultSet"/>.
    /// </summary>
    public class SqlCeUpdatableRecord
    {
        internal SqlCeUpdatableRecord(string[] names)
        {
            Names = names;
            Values = new object[names.Length];
            Changed = new bool[names.Length];
        }

        internal string[] Names { get; private set; }

        internal object[] Values { get; private set; }

        internal bool[] Changed { get; private set; }

        /// <summary>
        /// Gives the position of a column, by its name in any case.
        /// </summary>
        public int GetOrdinal(string name)
        {
            var ordinal = Array.FindIndex(Names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (ordinal < 0)
            {
                throw new IndexOutOfRangeException(name);
            }

            return ordinal;
        }

        /// <summary>
        /// Gives an int column.
        /// </summary>
        public int GetInt32(int ordinal)
        {
            return Convert.ToInt32(SqlCeDataReader.NotNull(Values[ordinal]), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Sets a column.
        /// </summary>
        public void SetValue(int ordinal, object value)
        {
            Values[ordinal] = value;
            Changed[ordinal] = true;
        }

        /// <summary>
        /// Sets a text column.
        /// </summary>
        public void SetString(int ordinal, string value)
        {
            SetValue(ordinal, value);
        }

        /// <summary>
        /// Sets an int column.
        /// </summary>
        public void SetInt32(int ordinal, int value)
        {
            SetValue(ordinal, value);
        }

        /// <summary>
        /// Sets a float column.
        /// </summary>
        public void SetDouble(int ordinal, double value)
        {
            SetValue(ordinal, value);
        }

        /// <summary>
        /// Sets a bit column.
        /// </summary>
        public void SetBoolean(int ordinal, bool value)
        {
            SetValue(ordinal, value);
        }

        /// <summary>
        /// Sets a datetime column.
        /// </summary>
        public void SetDateTime(int ordinal, DateTime value)
        {
            SetValue(ordinal, value);
        }

        /// <summary>
        /// Sets a datetime column that may be null.
        /// </summary>
        public void SetSqlDateTime(int ordinal, SqlDateTime value)
        {
            SetValue(ordinal, value);
        }
    }
}
