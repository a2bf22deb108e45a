/*
 * Reads and writes applications in the SQL Server Compact database, opening a new connection from
 * ToutatisDatabaseHelper.ConnectionString for every call and disposing it when the call ends. It
 * also keeps one flag that tells a caching wrapper such as ApplicationsCacheAccess whether stored
 * application XML may be stale: writes raise the flag and an XML read lowers it.
 */
using System.Collections.Generic;
using System.Data.SqlServerCe;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class ApplicationsSqlDataAccess : IApplicationsRepository
    {
        private readonly ILogger _logger;
        /// <summary>
        /// One flag covers all applications, not each name, so a single XML read clears it for
        /// every name. It starts true, so a cache that checks before any XML read treats its
        /// contents as stale.
        /// </summary>
        private bool _cacheApplicationXmlFileInvalidated;

        public ApplicationsSqlDataAccess(ILogger logger)
        {
            _logger = logger;
            _cacheApplicationXmlFileInvalidated = true;
        }
        #region IRepository Members

        public int Save(ToutatisApplication application)
        {
            using (var connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                // The flag is raised before the insert runs, so it stays raised even if
                // CreateApplication throws.
                _cacheApplicationXmlFileInvalidated = true;
                return ApplicationDao.CreateApplication(application, connection);
            }
        }

        
        public IEnumerable<ToutatisApplication> AllItems
        {
            get
            {
                using (var connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
                {
                    connection.Open();
                    return ApplicationDao.GetInstalledApplications(connection, _logger);
                }
            }
        }

        public ToutatisApplication GetItemById(int itemId)
        {
            using (var connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                return ApplicationDao.GetApplicationById(itemId, connection, _logger);
            }
        }

        public bool Update(ToutatisApplication application)
        {
            using (var connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                // Same order as in Save: any update, whether it succeeds or returns false, marks
                // cached XML stale.
                _cacheApplicationXmlFileInvalidated = true;
                return ApplicationDao.UpdateApplication(application, connection);
            }
        }

        public bool Delete(int applicationId)
        {
            using (var connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                _cacheApplicationXmlFileInvalidated = true;
                return ApplicationDao.DeleteApplication(applicationId, connection);
            }
        }

        public ToutatisApplication GetApplicationByName(string applicationName)
        {
            using (var connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                return ApplicationDao.GetApplicationByName(applicationName, connection, _logger);
            }
        }

        #endregion

        #region IApplicationsRepository Members

        public string GetApplicationXMLFileByName(string applicationName)
        {
            using (var connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                // The flag is cleared before the query, so a failing query still leaves it false.
                // ApplicationsCacheAccess calls this method inside its refresh loop, and that call
                // is what lowers the flag again.
                _cacheApplicationXmlFileInvalidated = false;
                return ApplicationDao.GetApplicationXmlFileByName(applicationName, connection, _logger);
            }
        }

        public bool AreApplicationsXMLFilesInCacheInvalid()
        {
            return _cacheApplicationXmlFileInvalidated;
        }

        #endregion
    }
}
