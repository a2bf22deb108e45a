/*
 * Stores users in the tbl_users table of a SQL Server Compact database. UserDao holds the SQL for
 * creating, reading, updating and deleting users on an already open connection. UsersSqlDataAccess
 * implements the user repository on top of it. Each of its calls logs the operation under the
 * "DATABASE" category, then opens a fresh connection from ToutatisDatabaseHelper.ConnectionString,
 * runs one UserDao method, and disposes the connection before returning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    internal static class UserDao
    {
        /// <summary>
        /// Get-or-create by name. If a user named "Ann" already has id 5, the call returns 5 and
        /// inserts nothing. Otherwise it inserts the row and looks the id up again by name. It
        /// returns int.MinValue if the insert fails or the second lookup finds nothing.
        /// </summary>
        public static int CreateUser(string name, SqlCeConnection connection)
        {
            int userId = GetUserDatabaseId(name, connection);

            if (userId != int.MinValue)
            {
                return userId;
            }

            using (SqlCeCommand command = new SqlCeCommand("tbl_users", connection) { CommandType = CommandType.TableDirect })
            using (SqlCeResultSet resultSet = command.ExecuteResultSet(ResultSetOptions.Scrollable | ResultSetOptions.Updatable))
            {
                SqlCeUpdatableRecord record = resultSet.CreateRecord();

                record.SetString(record.GetOrdinal("name"), name);

                if (!ToutatisDatabaseHelper.Insert(resultSet, record))
                {
                    return int.MinValue;
                }

                return GetUserDatabaseId(name, connection);
            }
        }

        /// <summary>
        /// Reads the whole table into a list before the reader is disposed, so the result stays
        /// usable after the caller closes the connection.
        /// </summary>
        public static IEnumerable<User> GetAllUsers(SqlCeConnection connection)
        {
            List<User> result = new List<User>();

            using (SqlCeCommand command = new SqlCeCommand("tbl_users", connection) { CommandType = CommandType.TableDirect })
            using (SqlCeDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    result.Add(new User(reader.GetString(reader.GetOrdinal("name"))) { DatabaseId = reader.GetInt32(reader.GetOrdinal("id")) });
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null when no row has the given id. Only the first row is read.
        /// </summary>
        public static User GetUserById(int userId, SqlCeConnection connection)
        {
            using (SqlCeCommand command = new SqlCeCommand("SELECT * FROM tbl_users WHERE id='" + userId + "'", connection))
            using (SqlCeDataReader reader = command.ExecuteReader(CommandBehavior.SingleRow))
            {
                if (!reader.Read())
                {
                    return null;
                }

                return new User(reader.GetString(reader.GetOrdinal("name"))) { DatabaseId = reader.GetInt32(reader.GetOrdinal("id")) };
            }
        }

        /// <summary>
        /// The new name is passed as a parameter, and a null name is written as a database null.
        /// The method returns true only when exactly one row changed, so an unknown id gives false.
        /// </summary>
        public static bool UpdateUser(User user, SqlCeConnection connection)
        {
            using (SqlCeCommand command = new SqlCeCommand("UPDATE tbl_users SET name = @name WHERE id = " + user.DatabaseId, connection))
            {
                command.Parameters.AddWithValue("@name", (object)user.Name ?? DBNull.Value);
                var changeCount = command.ExecuteNonQuery();
                return changeCount == 1;
            }
        }

        /// <summary>
        /// Returns true only when exactly one row was removed; an id that matches no row gives
        /// false.
        /// </summary>
        public static bool DeleteUser(int userId, SqlCeConnection connection)
        {
            using (SqlCeCommand command = new SqlCeCommand("DELETE FROM tbl_users WHERE id = " + userId, connection))
            {
                int changeCount = command.ExecuteNonQuery();
                return changeCount == 1;
            }
        }

        /// <summary>
        /// A null name is searched as an empty string. ExecuteScalar gives the id of the first
        /// matching row, or null when none matches, which is reported as int.MinValue. The cast
        /// assumes the id column holds a 32-bit integer.
        /// </summary>
        private static int GetUserDatabaseId(string name, SqlCeConnection connection)
        {
            string query = "SELECT id FROM tbl_users WHERE name=@name";

            using (SqlCeCommand command = new SqlCeCommand(query, connection) { CommandType = CommandType.Text })
            {
                command.Parameters.AddWithValue("@name", name ?? string.Empty);
                object result = command.ExecuteScalar();

                if (result != null)
                {
                    return (int)result;
                }
            }

            return int.MinValue;
        }
    }

    /// <summary>
    /// Opens a new connection for every call, so no connection or open transaction is shared
    /// between calls.
    /// </summary>
    public class UsersSqlDataAccess : IUsersRepository
    {
        private readonly ILogger _logger;

        public UsersSqlDataAccess(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Because CreateUser reuses an existing row, saving a user whose name already exists
        /// returns that row's id rather than adding a duplicate.
        /// </summary>
        public int Save(User user)
        {
            _logger.Log(LoggerSeverity.Notice, string.Format(CultureInfo.InvariantCulture, "CreateUser({0})", user.Name), "DATABASE");

            using (SqlCeConnection connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                return UserDao.CreateUser(user.Name, connection);
            }
        }

        /// <summary>
        /// Each read of this property queries the database again and returns a new list. The list
        /// is complete before the connection is disposed.
        /// </summary>
        public IEnumerable<User> AllItems
        {
            get
            {
                _logger.Log(LoggerSeverity.Notice, "GetAllUsers", "DATABASE");

                using (SqlCeConnection connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
                {
                    connection.Open();
                    return UserDao.GetAllUsers(connection);
                }
            }
        }

        /// <summary>
        /// Returns null when the id is not found.
        /// </summary>
        public User GetItemById(int itemId)
        {
            _logger.Log(LoggerSeverity.Notice, string.Format(CultureInfo.InvariantCulture, "GetUserById({0})", itemId), "DATABASE");

            using (SqlCeConnection connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                return UserDao.GetUserById(itemId, connection);
            }
        }

        /// <summary>
        /// The row to change is chosen by user.DatabaseId, and only the name column is written.
        /// </summary>
        public bool Update(User user)
        {
            _logger.Log(LoggerSeverity.Notice, string.Format(CultureInfo.InvariantCulture, "UpdateUser({0})", user.Name), "DATABASE");

            using (SqlCeConnection connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                return UserDao.UpdateUser(user, connection);
            }
        }

        /// <summary>
        /// Returns false when no row has the given id.
        /// </summary>
        public bool Delete(int userId)
        {
            _logger.Log(LoggerSeverity.Notice, string.Format(CultureInfo.InvariantCulture, "DeleteUser({0})", userId), "DATABASE");
            using (SqlCeConnection connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                return UserDao.DeleteUser(userId, connection);
            }
        }
    }
}
