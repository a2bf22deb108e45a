// Stand-in for SQL Server Compact (System.Data.SqlServerCe.SqlCeEngine): creates the (SQLite) database file.
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Database file operations.
    /// </summary>
    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string _fileName;

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCeEngine"/> class.
        /// </summary>
        public SqlCeEngine(string connectionString)
        {
            _fileName = SqlCeConnection.GetFileName(connectionString);
        }

        /// <summary>
        /// Creates a new, empty database file; fails if the file already exists.
        /// </summary>
        public void CreateDatabase()
        {
            if (File.Exists(_fileName))
            {
                throw new SqlCeException("File already exists: " + _fileName, null);
            }

            SqliteConnection.CreateFile(_fileName);
        }

        /// <inheritdoc />
        public void Dispose()
        {
        }
    }
}
