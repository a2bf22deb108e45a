// Stand-in for SQL Server Compact (System.Data.SqlServerCe.SqlCeTransaction), on a SQLite transaction.
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// A transaction of a connection; rolled back on disposal unless committed.
    /// </summary>
    public sealed class SqlCeTransaction : IDisposable
    {
        private readonly SqlCeConnection _connection;
        private readonly SqliteTransaction _transaction;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction transaction)
        {
            _connection = connection;
            _transaction = transaction;
        }

        /// <summary>
        /// Commits the transaction.
        /// </summary>
        public void Commit()
        {
            SqlCeException.Wrap(() => _transaction.Commit());
            _connection.Transaction = null;
        }

        /// <summary>
        /// Rolls the transaction back.
        /// </summary>
        public void Rollback()
        {
            SqlCeException.Wrap(() => _transaction.Rollback());
            _connection.Transaction = null;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            _transaction.Dispose();
            _connection.Transaction = null;
        }
    }
}
