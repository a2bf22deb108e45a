/*
 * Stores and reads test results in a SQL Server CE database through IResultsRepository, opening a
 * new connection for each call and passing the SQL work to ToutatisResultsDao. It keeps one cached
 * list of filtered results and three staleness flags. Save, Delete and
 * DeleteToutatisResultsAccordingFilter mark the list stale and refresh the optional full-state
 * indicator. The titrant and blank flags are raised by a Save of the matching result type and
 * lowered by GetLastTitrantCalibration or GetLastBlank, so callers can poll them to decide whether
 * to re-read that data.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class ResultsSqlDataAccess : IResultsRepository
    {
        /// <summary>
        /// Passed to ToutatisResultsDao.SaveToutatisResult on every save as its count argument.
        /// </summary>
        public const int NumberOfResultsMaxInDatabase = 100;
        private const string ClassName = "ResultsSqlDataAccess";

        private readonly ILogger _logger;
        /// <summary>
        /// Holds the last list loaded by GetToutatisResultsAccordingFilter; it is only meaningful
        /// for the fullResults mode stored in _cacheFullResults.
        /// </summary>
        private IEnumerable<ToutatisResult> _resultsCache;
        private bool _cacheFullResults;
        private bool _cacheDataInvalidated;
        private bool _cacheTitrantDataInvalidated;
        private bool _cacheBlankDataInvalidated;
        private readonly IResultsSavingFullIndicator _resultsSavingFullIndicator;

        public ResultsSqlDataAccess(ILogger logger, IResultsSavingFullIndicator resultsSavingFullIndicator)
        {
            _logger = logger;
            // Starting stale makes the first filtered read hit the database: _cacheFullResults
            // defaults to false, so without this flag a first call with fullResults=false would
            // return the null cache.
            _cacheDataInvalidated = true;
            _cacheBlankDataInvalidated = true;
            _cacheTitrantDataInvalidated = true;
            Filter = new FilterInformation();
            _resultsSavingFullIndicator = resultsSavingFullIndicator;

            // Refreshes the indicator once at start-up, before any save or delete has run.
            UpdateDatabaseFullState();
        }

        public int Save(ToutatisResult result)
        {
            _logger.Log(LoggerSeverity.Information, "DATABASE", "{0}.Save: {1}", ClassName, result.ApplicationName);

            MemoryUsage.LogMemoryUsage(false, _logger);

            var startTime = Environment.TickCount;

            using (var connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                // The id returned here is also the return value of Save.
                var id = ToutatisResultsDao.SaveToutatisResult(result, NumberOfResultsMaxInDatabase, connection, _logger);

                // Set result in cache invalid...
                _cacheDataInvalidated = true;

                // Only a Blank or TitrantCalibration result raises its own flag; other types leave
                // both flags as they are.
                if (result.Type == ResultType.Blank)
                    _cacheBlankDataInvalidated = true;

                if (result.Type == ResultType.TitrantCalibration)
                    _cacheTitrantDataInvalidated = true;

                // Runs after the insert, so the indicator sees the new row count.
                UpdateDatabaseFullState();

                MemoryUsage.LogMemoryUsage(false, _logger);
                _logger.Log(LoggerSeverity.Information, "DATABASE",
                    "{0}.Save: id={1}, duration= {2}ms",
                    ClassName, id, Environment.TickCount - startTime);

                return id;
            }
        }
        
        /// <summary>
        /// Always null; filtered lists come from GetToutatisResultsAccordingFilter instead.
        /// </summary>
        public IEnumerable<ToutatisResult> AllItems { get { return null; } }

        public ToutatisResult GetItemById(int itemId)
        {
            using (var connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                return ToutatisResultsDao.GetToutatisResultById(itemId, connection, _logger);
            }
        }

        /// <summary>
        /// Stored results are not changed: gives false.
        /// </summary>
        public bool Update(ToutatisResult result)
        {
            return false;
        }

        public bool Delete(int resultId)
        {
            _logger.Log(LoggerSeverity.Debug, "DATABASE", "{0}.Delete[id={1}]", ClassName, resultId);

            using (var connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                // The flag is raised before the delete runs, so the cache counts as stale even if
                // the DAO call throws.
                _cacheDataInvalidated = true;

                var deleted = ToutatisResultsDao.DeleteToutatisResult(resultId, connection, _logger);
                UpdateDatabaseFullState();
                return deleted;
            }
        }

        public IEnumerable<ToutatisResult> GetToutatisResultsAccordingFilter(bool fullResults)
        {
            _logger.Log(LoggerSeverity.Debug, "DATABASE",
                "{5}.GetToutatisResultsAccordingFilter: user name= {0}, date:{1}-{2} ({3}), app. name={4}",
                Filter.OperatorName, Filter.DateFrom.ToShortDateString(), Filter.DateTo.ToShortDateString(),
                Filter.DateFilterType != DateFilterType.All ? "enabled" : "disabled", Filter.ApplicationName, ClassName);

            MemoryUsage.LogMemoryUsage(false, _logger);

            var startTime = Environment.TickCount;


            using (var connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();

                // Example: after a load with fullResults=true, a call with false fails the mode
                // check and reloads, replacing the cache and its mode.
                if (!AreDataInCache(fullResults))
                {
                    _resultsCache = ToutatisResultsDao.GetToutatisResultsByFilter(Filter, fullResults, connection,
                        _logger);
                    // Together with the next two lines, this makes AreDataInCache(fullResults)
                    // true until a write or a filter change.
                    Filter.IsModified = false;
                    _cacheFullResults = fullResults;
                    _cacheDataInvalidated = false;
                }
            }
            // The duration includes opening the connection, which happens even on a cache hit.
            _logger.Log(string.Format("{0}.GetToutatisResultsAccordingFilter: Global read duration= {1}ms", ClassName,
                Environment.TickCount - startTime));

            MemoryUsage.LogMemoryUsage(false, _logger);

            // On a hit, the same cached instance is handed out again.
            return _resultsCache;
        }

        public TitrantInformation GetLastTitrantCalibration(Titrant titrant)
        {
            _logger.Log(LoggerSeverity.Debug, "DATABASE", "{0}.GetLastTitrantCalibration[{1}]", ClassName, titrant);

            MemoryUsage.LogMemoryUsage(false, _logger);

            using (var connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                // Cleared before the query runs, so the flag is lowered even if the read fails.
                _cacheTitrantDataInvalidated = false;
                return ToutatisResultsDao.GetLastTitrantCalibration(connection, titrant, _logger);
            }
        }

        public ToutatisResult GetLastBlank(int applicationId)
        {
            _logger.Log(LoggerSeverity.Debug, "DATABASE", "{0}.GetLastBlank[appId={1}]", ClassName, applicationId);

            using (var connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();
                // Same pattern as the titrant flag: a read lowers the flag that Save of a Blank
                // raises.
                _cacheBlankDataInvalidated = false;
                return ToutatisResultsDao.GetLastBlank(connection, applicationId, _logger);
            }
        }

        public bool DeleteToutatisResultsAccordingFilter()
        {
            using (var connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();

                // Every cached row could match the filter, so the whole list is marked stale, not
                // just the deleted rows.
                _cacheDataInvalidated = true;
                // Deletes the rows selected by the current Filter, the same Filter used for
                // reading.
                var deleted = ToutatisResultsDao.DeleteToutatisResults(Filter, connection, _logger);
                UpdateDatabaseFullState();
                return deleted;
            }
        }

        public System.Collections.Generic.IEnumerable<string> UserNames
        {
            get
            {
                _logger.Log(LoggerSeverity.Debug, "DATABASE", "{0}.UserNames: getter.", ClassName);
                using (var connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
                {
                    connection.Open();
                    return ToutatisResultsDao.GetUserNames(connection);
                }
            }
        }

        public System.Collections.Generic.IEnumerable<string> ApplicationNames
        {
            get
            {
                _logger.Log(LoggerSeverity.Debug, "DATABASE", "{0}.ApplicationNames: getter",
                    ClassName);
                using (var connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
                {
                    connection.Open();
                    return ToutatisResultsDao.GetApplicationNames(connection);
                }
            }
        }

        /// <summary>
        /// The DAO query reads this Filter, and AreDataInCache checks its IsModified flag.
        /// </summary>
        public FilterInformation Filter { get; set; }

        public int SelectedResultId { get; set; }

        /// <summary>
        /// Indicates if the database cache is up-to-date with the actual result collection.
        /// </summary>
        public bool AreDataInCache(bool fullResults)
        {
            // All three checks must pass; for example, fullResults matching but Filter.IsModified
            // true still forces a reload.
            return _cacheFullResults == fullResults && !_cacheDataInvalidated && !Filter.IsModified;
        }

        public bool AreTitrantInformationInCacheInvalid()
        {
            return _cacheTitrantDataInvalidated;
        }

        public bool AreBlankInformationInCacheInvalid()
        {
            return _cacheBlankDataInvalidated;
        }

        private void UpdateDatabaseFullState()
        {
            // The indicator is optional; when it is null, saves and deletes skip the update.
            if (_resultsSavingFullIndicator != null)
            {
                _resultsSavingFullIndicator.UpdateResultsSavingFullState();
            }
        }
    }
}
