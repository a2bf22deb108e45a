// Stand-in for SQL Server Compact (System.Data.SqlServerCe.SqlCeParameterCollection): named values of a command.
using System.Collections.Generic;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// The parameters of a command, by name.
    /// </summary>
    public sealed class SqlCeParameterCollection
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        /// <summary>
        /// Adds a parameter and its value.
        /// </summary>
        public void AddWithValue(string parameterName, object value)
        {
            Values[parameterName] = value;
        }
    }
}
