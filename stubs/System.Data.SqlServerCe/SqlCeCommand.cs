// Stand-in for SQL Server Compact (System.Data.SqlServerCe.SqlCeCommand): runs SQL Server Compact SQL,
// turned into SQLite's dialect by SqlCeDialect, on the connection's SQLite file.
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// A statement, or a table name when <see cref="CommandType"/> is TableDirect.
    /// </summary>
    public sealed class SqlCeCommand : IDisposable
    {
        private readonly string _commandText;
        private readonly SqlCeConnection _connection;

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCeCommand"/> class.
        /// </summary>
        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            _commandText = commandText;
            _connection = connection;
            CommandType = CommandType.Text;
            Parameters = new SqlCeParameterCollection();
        }

        /// <summary>
        /// Gets or sets how the command text is read.
        /// </summary>
        public CommandType CommandType { get; set; }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        public SqlCeParameterCollection Parameters { get; private set; }

        /// <summary>
        /// Runs the statement(s) and gives the number of rows changed.
        /// </summary>
        public int ExecuteNonQuery()
        {
            var changes = 0;
            foreach (var statement in Statements)
            {
                using (var command = CreateSqliteCommand(statement))
                {
                    changes += SqlCeException.Wrap(() => command.ExecuteNonQuery());
                }
            }

            return changes;
        }

        /// <summary>
        /// Gives the first column of the first row, or null when there is no row.
        /// </summary>
        public object ExecuteScalar()
        {
            using (var reader = ExecuteReader())
            {
                return reader.Read() ? reader.GetValue(0) : null;
            }
        }

        /// <summary>
        /// Runs the query and gives a reader of its rows.
        /// </summary>
        public SqlCeDataReader ExecuteReader()
        {
            var command = CreateSqliteCommand(SelectText);
            return new SqlCeDataReader(_connection, command, SqlCeException.Wrap(() => command.ExecuteReader()));
        }

        /// <summary>
        /// Runs the query and gives a reader of its rows (the behaviour is not used by the stand-in).
        /// </summary>
        public SqlCeDataReader ExecuteReader(CommandBehavior behavior)
        {
            return ExecuteReader();
        }

        /// <summary>
        /// Gives an updatable set of the rows of one table (TableDirect, or SELECT * FROM a table).
        /// </summary>
        public SqlCeResultSet ExecuteResultSet(ResultSetOptions options)
        {
            var table = CommandType == CommandType.TableDirect ? _commandText : SqlCeDialect.GetTableName(_commandText);
            return new SqlCeResultSet(_connection, table, SqlCeDialect.WithRowId(SelectText), Parameters);
        }

        /// <inheritdoc />
        public void Dispose()
        {
        }

        private string SelectText
        {
            get { return CommandType == CommandType.TableDirect ? "SELECT * FROM [" + _commandText + "]" : SqlCeDialect.Translate(_commandText)[0]; }
        }

        private IEnumerable<string> Statements
        {
            get { return CommandType == CommandType.TableDirect ? new[] { SelectText } : SqlCeDialect.Translate(_commandText); }
        }

        private SqliteCommand CreateSqliteCommand(string text)
        {
            return SqlCeDialect.CreateCommand(_connection, text, Parameters.Values);
        }
    }
}
