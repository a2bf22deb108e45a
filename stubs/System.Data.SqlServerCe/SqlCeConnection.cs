// Stand-in for SQL Server Compact (System.Data.SqlServerCe.SqlCeConnection): the called members only,
// handing on to a SQLite file through Mono.Data.Sqlite.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// An open link to a database file ("Data Source=path"), kept in SQLite.
    /// </summary>
    public sealed class SqlCeConnection : IDisposable
    {
        private readonly List<SqlCeDataReader> _readers = new List<SqlCeDataReader>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCeConnection"/> class.
        /// </summary>
        public SqlCeConnection(string connectionString)
        {
            FileName = GetFileName(connectionString);
        }

        internal string FileName { get; private set; }

        internal SqliteConnection Sqlite { get; private set; }

        internal SqliteTransaction Transaction { get; set; }

        /// <summary>
        /// Opens the database file; as with SQL Server Compact, the file must exist.
        /// </summary>
        public void Open()
        {
            Sqlite = new SqliteConnection("Data Source=" + FileName + ";FailIfMissing=True");
            SqlCeException.Wrap(() => Sqlite.Open());
        }

        /// <summary>
        /// Starts a transaction; every command of this connection takes part in it.
        /// </summary>
        public SqlCeTransaction BeginTransaction()
        {
            Transaction = Sqlite.BeginTransaction();
            return new SqlCeTransaction(this, Transaction);
        }

        /// <summary>
        /// Closes the readers left open and the file.
        /// </summary>
        public void Close()
        {
            foreach (var reader in _readers.ToArray())
            {
                reader.Close();
            }

            if (Sqlite != null)
            {
                Sqlite.Dispose();
                Sqlite = null;
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Close();
        }

        internal void Register(SqlCeDataReader reader, bool open)
        {
            if (open)
            {
                _readers.Add(reader);
            }
            else
            {
                _readers.Remove(reader);
            }
        }

        internal static string GetFileName(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            var path = (string)builder["Data Source"];
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }
    }
}
