// Stand-in for SQL Server Compact (System.Data.SqlServerCe.SqlCeException): the error of a database operation.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// A database error.
    /// </summary>
    [Serializable]
    public class SqlCeException : DbException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCeException"/> class.
        /// </summary>
        public SqlCeException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        internal static void Wrap(Action action)
        {
            Wrap(() => { action(); return 0; });
        }

        internal static T Wrap<T>(Func<T> function)
        {
            try
            {
                return function();
            }
            catch (SqliteException ex)
            {
                throw new SqlCeException(ex.Message, ex);
            }
        }
    }
}
