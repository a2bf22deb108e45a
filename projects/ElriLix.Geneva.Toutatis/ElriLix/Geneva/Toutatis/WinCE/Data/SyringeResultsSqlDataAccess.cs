/*
 * Reads, saves and deletes syringe verification results in the SQL Server CE database through
 * SyringeVerificationResultsDao, opening a new connection for each call. Two filtered reads keep
 * their results in memory and reuse them while AreDataInCache holds. Saving and deleting set
 * _cacheDataInvalidated so the next filtered read reloads, and both also ask the optional
 * full-state indicator to refresh. Filter is the shared input for filtered reads and for deletion;
 * the constructor supplies an empty one, which must be filled in before use.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class SyringeResultsSqlDataAccess : ISyringeVerificationResultsRepository
    {
        private const string ClassName = "SyringeResultsSqlDataAccess";
        /// <summary>
        /// Passed to SyringeVerificationResultsDao.SaveSyringeResult on every save.
        /// </summary>
        public const int NumberOfResultsMaxInDatabase = 100;
        private readonly IResultsSavingFullIndicator _resultsSavingFullIndicator;
        /// <summary>
        /// _cache holds the last GetSyringeResultForDataLog rows and _resultsCache the last
        /// GetSyringeResultsByFilter results. Both are guarded by the same _cacheFullResults and
        /// _cacheDataInvalidated flags.
        /// </summary>
        private IEnumerable<List<string>> _cache;
        private IEnumerable<SyringeTestResults> _resultsCache;
        private bool _cacheFullResults;
        private bool _cacheDataInvalidated;
        private readonly ILogger _logger;

        public SyringeResultsSqlDataAccess(ILogger logger, IResultsSavingFullIndicator resultsSavingFullIndicator)
        {
            _logger = logger;
            Filter = new FilterInformation();
            _resultsSavingFullIndicator = resultsSavingFullIndicator;
            // Called here so the indicator reflects the database state from construction on.
            UpdateDatabaseFullState();
        }

        private void UpdateDatabaseFullState()
        {
            // The indicator is optional; when it is null, no full-state tracking happens.
            if (_resultsSavingFullIndicator != null)
            {
                _resultsSavingFullIndicator.UpdateSyringeResultsSavingFullState();
            }
        }

        IEnumerable<SyringeTestResults> ISyringeVerificationResultsRepository.GetSyringeResults(bool fullResults)
        {
            // This explicit interface member returns a new empty list for either fullResults
            // value; filtered data comes through GetSyringeResultsByFilter.
            return new List<SyringeTestResults>();          
        }

        public int SelectedResultId { get; set; }

        public List<int> SaveSyringeResults(SyringeTestResults result)
        {
            _logger.Log(LoggerSeverity.Information, "DATABASE", "{0}.Save: {1}",
                        ClassName,result.Date);
            MemoryUsage.LogMemoryUsage(false, _logger);
            // This TickCount snapshot is used to log the save duration in milliseconds.
            int tickCount = Environment.TickCount;
            using (SqlCeConnection connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                // Save syringe results
                List<int> idSyringeResultsSaved = SyringeVerificationResultsDao.SaveSyringeResult(result, NumberOfResultsMaxInDatabase, connection, _logger);
                // A new row makes both in-memory caches stale, so the next filtered read goes back
                // to the database.
                _cacheDataInvalidated = true;
                UpdateDatabaseFullState();
                MemoryUsage.LogMemoryUsage(false, _logger);
                _logger.Log(LoggerSeverity.Information, "DATABASE", "{0}.Save: id={1}, duration= {2}ms",
                            ClassName, idSyringeResultsSaved, Environment.TickCount - tickCount);
                return idSyringeResultsSaved;
            }
        }

        public IEnumerable<SyringeTestResults> LoadResult(List<int> results)
        {
            using (SqlCeConnection connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                // The connection is disposed as soon as the DAO call returns.
                return SyringeVerificationResultsDao.GetSyringeResults(results, connection, _logger);
            }
        }

 

        public IEnumerable<SyringeTestResults> GetSyringeResultsByFilter(bool fullResults)
        {
            _logger.Log(LoggerSeverity.Debug, "DATABASE",
                        "{5}.GetToutatisResultsAccordingFilter: user name= {0}, date:{1}-{2} ({3}), app. name={4}",
                        Filter.OperatorName, Filter.DateFrom.ToShortDateString(), Filter.DateTo.ToShortDateString(),
                        Filter.DateFilterType != DateFilterType.All ? "enabled" : "disabled",
                        Filter.ApplicationName, ClassName);
            MemoryUsage.LogMemoryUsage(false, _logger);
            int tickCount = Environment.TickCount;
            using (SqlCeConnection connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                // The cached list is reused only when fullResults matches, nothing has been saved
                // or deleted since, and the filter is not flagged modified. Otherwise the list is
                // reloaded and all three flags are reset.
                if (!AreDataInCache(fullResults))
                {
                    _resultsCache = SyringeVerificationResultsDao.GetSyringeResultsByFilter(Filter, fullResults, connection, _logger);
                    // Clearing IsModified records that the cache now matches the current filter.
                    Filter.IsModified = false;
                    _cacheFullResults = fullResults;
                    _cacheDataInvalidated = false;
                }
            }
            _logger.Log(
                string.Format("{0}.GetToutatisResultsAccordingFilter: Global read duration= {1}ms", ClassName,
                              Environment.TickCount - tickCount));
            MemoryUsage.LogMemoryUsage(false, _logger);
            // When AreDataInCache held, the earlier list is returned unchanged and the connection
            // opened above was not used.
            return _resultsCache;
        }

        public IEnumerable<List<string>> GetSyringeResultForDataLog(bool fullResults)
        {
            _logger.Log(LoggerSeverity.Debug, "DATABASE",
                        "{5}.GetToutatisResultsAccordingFilter: user name= {0}, date:{1}-{2} ({3}), app. name={4}",
                        Filter.OperatorName, Filter.DateFrom.ToShortDateString(), Filter.DateTo.ToShortDateString(),
                        Filter.DateFilterType != DateFilterType.All ? "enabled" : "disabled",
                        Filter.ApplicationName, ClassName);
            MemoryUsage.LogMemoryUsage(false, _logger);
            int tickCount = Environment.TickCount;
            using (SqlCeConnection connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                if (!AreDataInCache(fullResults))
                {
                    // The reload rule is the same as in GetSyringeResultsByFilter, but the rows go
                    // into _cache. Because the flags are shared, a load here also marks
                    // _resultsCache as current.
                    _cache = SyringeVerificationResultsDao.GetSyringeResultsBydatalog(Filter, fullResults, connection, _logger);
                    Filter.IsModified = false;
                    _cacheFullResults = fullResults;
                    _cacheDataInvalidated = false;
                }
            }
            _logger.Log(
                string.Format("{0}.GetToutatisResultsAccordingFilter: Global read duration= {1}ms", ClassName,
                              Environment.TickCount - tickCount));
            MemoryUsage.LogMemoryUsage(false, _logger);
            return _cache;
        }

        public SyringeTestResults GetSyringeResultsByIdForDetaildatalog(int syringeResultsId)
        {
         
            using (SqlCeConnection connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                return SyringeVerificationResultsDao.GetSyringeResultByIdForDatalog(syringeResultsId, connection, _logger);
            }
        }

        public bool AreDataInCache(bool fullResults)
        {
            // For example, after a load with fullResults true, a call with false gets false and
            // forces a reload, as does any call after a save or delete.
            return _cacheFullResults == fullResults && !_cacheDataInvalidated && !Filter.IsModified;
        }

        #region Implementation of ISyringeVerificationResultsRepository

        public FilterInformation Filter { get; set; }

        public bool DeleteSyringeResultsAccordingFilter()
        {
            using (SqlCeConnection connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                // The cache is marked stale before the delete runs, so it stays stale even if the
                // delete throws.
                _cacheDataInvalidated = true;
                bool deleted = SyringeVerificationResultsDao.DeleteToutatisResults(Filter, connection, _logger);
                // The full-state indicator is refreshed after the delete, as it is after a save.
                UpdateDatabaseFullState();
                return deleted;
            }
        }

        #endregion
        #region Implementation of IRepository<SyringeTestResults>

        /// <summary>
        /// Returns 0 and stores nothing; saving goes through SaveSyringeResults.
        /// </summary>
        public int Save(SyringeTestResults item)
        {
            return 0;
        }

        public IEnumerable<SyringeTestResults> AllItems { get; private set; }

        public SyringeTestResults GetItemById(int itemId)
        {
            using (SqlCeConnection connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                // Opens its own connection, like the other reads, for a single lookup by id.
                return SyringeVerificationResultsDao.GetToutatisResultById(itemId, connection, _logger);
            }
        }

        /// <summary>
        /// Update and Delete report false without touching the database; removal goes through
        /// DeleteSyringeResultsAccordingFilter.
        /// </summary>
        public bool Update(SyringeTestResults item)
        {
            return false;
        }

        public bool Delete(int itemId)
        {
            return false;
        }

        #endregion
    }
}
