/*
 * Reads and writes syringe verification results in a SQL Server Compact database spread over three
 * tables: header rows in tbl_syringe_results, one row per tested volume in
 * tbl_syringe_verification_results (linked to its header by fk_Result_id), and replicate
 * measurements in tbl_syringe_verification_replicatedata (linked to a volume row by
 * fk_syringe_results_Id). Saving first evicts the lowest-id volume rows on its own connection
 * until the row count is below the caller's limit. It then inserts the header, volume and
 * replicate rows inside one transaction on the caller's connection. Several readers turn volume
 * rows into SyringeTestVolumeResult objects and attach replicates with one extra query per row.
 * Deletions remove volume rows, and CleanTables then drops replicate and header rows left without
 * a parent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Linq;
using System.Text;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Static, so its only shared state is ResultIds; every other method works on the connection it
    /// is given or opens a short-lived one from ToutatisDatabaseHelper.ConnectionString.
    /// </summary>
    public static class SyringeVerificationResultsDao
    {
        /// <summary>
        /// Column list for the volume table. It ends with a space so a "FROM ..." clause can be
        /// appended directly, and the readers look columns up by these names through GetOrdinal.
        /// </summary>
        private const string SqlFullColumnSelectionQuery = "SELECT syringe_results_Id, date, target_volume, average_measurement, average_sys_error_per, average_sys_error_uL, random_error_uL, random_error_per, status, syringe_type, operator, syringe_volume, room_temp, barometric_pressure, room_humidity ";
        /// <summary>
        /// Prefix written in front of every log message from this class.
        /// </summary>
        private const string ClassName = "SyringeVerificationResultsDao";
        /// <summary>
        /// Column list for the header table. The column name contains a dot, so it has to stay in
        /// square brackets to be read as one identifier.
        /// </summary>
        private const string SqlFullColumnSelectionQuery1 = "SELECT Result_id, date, syringe_type, [No.of_volumes], status ";
        /// <summary>
        /// Holds the volume row ids from the last save that committed. It stays null until such a
        /// save happens and is not updated when a save throws.
        /// </summary>
        public static List<int> ResultIds = null;
        
        /// <summary>
        /// Loads the volume row whose primary key equals resultId, together with its replicates.
        /// The result holds one item, or none when no row matches.
        /// </summary>
        public static SyringeTestResults GetToutatisResultById(int resultId, SqlCeConnection connection, ILogger logger)
        {
            // The id is concatenated into the SQL text as an int, so only digits and an optional
            // sign can reach the query.
            var sqlQuery = SqlFullColumnSelectionQuery + "FROM tbl_syringe_verification_results WHERE syringe_results_id=" + resultId + " ORDER BY syringe_results_id DESC";
            return GetSyringeResultsFromQuery(sqlQuery, connection, logger);
        }
        /// <summary>
        /// Loads every volume row that belongs to the header row resultId (matched through
        /// fk_Result_id), newest id first, each with its replicates attached.
        /// </summary>
        public static SyringeTestResults GetSyringeResultByIdForDatalog(int resultId, SqlCeConnection connection, ILogger logger)
        {
            var sqlQuery = SqlFullColumnSelectionQuery + "FROM tbl_syringe_verification_results WHERE fk_Result_id=" + resultId + " ORDER BY syringe_results_id DESC";
            return GetSyringeResultsFromQuery(sqlQuery, connection, logger);
        }
        /// <summary>
        /// Runs a query built on SqlFullColumnSelectionQuery and returns one SyringeTestResults
        /// holding one item per row, in query order. Each item gets its replicates through
        /// GetResultReplicate, which runs a second query while this reader is still open.
        /// </summary>
        private static SyringeTestResults GetSyringeResultsFromQuery(string sqlQuery, SqlCeConnection connection, ILogger logger)
        {
            var results = new SyringeTestResults();
            // Environment.TickCount counts milliseconds, so subtracting it from a later reading
            // gives the elapsed time that gets logged.
            var start = Environment.TickCount;
            SqlCeDataReader reader;
            using (var cmd = new SqlCeCommand(sqlQuery, connection))
            {
                reader = cmd.ExecuteReader();
            }
            logger.Log(LoggerSeverity.Information, LogCategories.DATABASE, "{0}.GetSyringeResultsFromQuery: Request duration= {1}ms", ClassName, Environment.TickCount - start);
            // Scratch container that holds only the row being processed. GetReplicateResults fills
            // every item in the container it is given, so replicates have to be attached one row
            // at a time here.
            var result = new SyringeTestResults { _syringeTestVolumeResults = new List<SyringeTestVolumeResult>() };
            results._syringeTestVolumeResults = new List<SyringeTestVolumeResult>();
            var tickCount = Environment.TickCount;
            // Makes sure only the delay until the first row arrives is logged, not a line for
            // every row.
            var first = true;
            while (reader.Read())
            {
                if (first)
                {
                    logger.Log(LoggerSeverity.Information, LogCategories.DATABASE, "{0}.GetToutatisResultsFromQuery: First record reading duration= {1}ms", ClassName, Environment.TickCount - tickCount);
                    tickCount = Environment.TickCount;
                    first = false;
                }

                var databaseId = reader.GetInt32(reader.GetOrdinal("syringe_results_id"));
                var dateTimeInMs = reader.GetDateTime(reader.GetOrdinal("date"));
                var currentVolume = reader.GetDouble(reader.GetOrdinal("target_volume"));
                var averageVolume = reader.GetDouble(reader.GetOrdinal("average_measurement"));
                var averageSysErrorPer = reader.GetDouble(reader.GetOrdinal("average_sys_error_per"));
                var averageSysErrorMicroLiter = reader.GetDouble(reader.GetOrdinal("average_sys_error_uL"));
                var randomErrorPer = reader.GetDouble(reader.GetOrdinal("random_error_per"));
                var randomErrorMicroLiter = reader.GetDouble(reader.GetOrdinal("random_error_uL"));
                // The stored int is cast straight to the enum without a range check, so an unknown
                // value stays as a bare number.
                var testStatus = (TestStatus)reader.GetInt32(reader.GetOrdinal("status"));
                var syringeType = (SyringeId)reader.GetInt32(reader.GetOrdinal("syringe_type"));
                var usrOperator = reader.GetString(reader.GetOrdinal("operator"));
                var syringeVolume = reader.GetString(reader.GetOrdinal("syringe_volume"));
                var roomTemp = reader.GetString(reader.GetOrdinal("room_temp"));
                var barometricPressure = reader.GetString(reader.GetOrdinal("barometric_pressure"));
                var roomHumidity = reader.GetString(reader.GetOrdinal("room_humidity"));
                //Add the first results to the (it resuslts table
                result._syringeTestVolumeResults.Add(new SyringeTestVolumeResult
                {
                    DatabaseId = databaseId,
                    DateTime = dateTimeInMs,
                    CurrentVolume = currentVolume,
                    AverageVolume = averageVolume,
                    AverageSystematicErrorLimitInPer = averageSysErrorPer,
                    AverageSystematicErrorLimitInuL = averageSysErrorMicroLiter,
                    RandomErrorInPer = randomErrorPer,
                    RandomErrorInuL = randomErrorMicroLiter,
                    TestStatus = testStatus,
                    SyringeType = syringeType,
                    Operator = usrOperator,
                    SyringeVolume = syringeVolume,
                    RoomTemperature = roomTemp,
                    BarometricPressure = barometricPressure,
                    RoomHumidity = roomHumidity
                });

                //get the second table and associated it to be sent to the iq 
                GetResultReplicate(result, databaseId, connection, logger);
                //fill the header with the first results
                results._syringeTestVolumeResults.Add(result._syringeTestVolumeResults.FirstOrDefault());
                //clear de it  results buffer for safty reason
                result._syringeTestVolumeResults.Clear();
            }
            reader.Close();
            return results;
        }

        /// <summary>
        /// Builds the replicate query for one volume row id and lets GetReplicateResults attach the
        /// matching rows. It returns the same object it was given.
        /// </summary>
        private static SyringeTestResults GetResultReplicate(SyringeTestResults results, int databaseId, SqlCeConnection connection, ILogger logger)
        {
            var sqlQuery = "SELECT fk_syringe_results_Id, replicate_result_id, volume, temperature" + " FROM tbl_syringe_verification_replicatedata WHERE fk_syringe_results_Id=" + databaseId + " ORDER BY fk_syringe_results_Id DESC";
            return GetReplicateResults(results, sqlQuery, connection, logger);
        }
        /// <summary>
        /// For each item in results, puts a new replicate list on it and reads the replicate rows
        /// into that list. Every caller here passes a container with exactly one item, so all
        /// replicate rows for the id go to that item.
        /// </summary>
        private static SyringeTestResults GetReplicateResults(SyringeTestResults results, string sqlQuery, SqlCeConnection connection, ILogger logger)
        {
            var start = Environment.TickCount;
            SqlCeDataReader reader;
            using (var cmd = new SqlCeCommand(sqlQuery, connection))
            {
                reader = cmd.ExecuteReader();
            }
            logger.Log(LoggerSeverity.Information, LogCategories.DATABASE, "{0}.GetReplicateResults: Request duration= {1}ms", ClassName, Environment.TickCount - start);
            var tickCount = Environment.TickCount;
            var first = true;
			//loop on the header foundings
            foreach (var item in results._syringeTestVolumeResults)
            {
                //!!!this line is need to avoid one by one finding the replicate header was found. if not added here multiple will be added
                item.SyringeTestOneReplicateResults = new List<SyringeTestOneReplicateResult>();
                //loop to search the replicate table if header was found. 
                while (reader.Read())
                {
                    // Same first-row timing as in GetSyringeResultsFromQuery, this time for the
                    // replicate query.
                    if (first)
                    {
                        logger.Log(LoggerSeverity.Information, LogCategories.DATABASE, "{0}.GetReplicateResults: First record reading duration= {1}ms", ClassName, Environment.TickCount - tickCount);
                        tickCount = Environment.TickCount;
                        first = false;
                    }
                    var id = reader.GetInt32(reader.GetOrdinal("fk_syringe_results_Id"));
                    var volume = reader.GetDouble(reader.GetOrdinal("volume"));
                    // The first SyringeVolume argument is a default instance. Only the stored
                    // volume and temperature come from the database.
                    var temperature = reader.GetString(reader.GetOrdinal("temperature"));
					//how to fill the replicate structure. .
                    item.SyringeTestOneReplicateResults.Add(new SyringeTestOneReplicateResult(new SyringeVolume(), new SyringeVolume(volume), temperature));
                }
            }
            // Closing the reader here ends the replicate query before the caller moves on to the
            // next volume row.
            reader.Close();
            return results;
        }

        /// <summary>
        /// Saves one test run, which is a header row plus one volume row per item plus that item's
        /// replicate rows, and returns the new volume row ids in item order. A list holding only
        /// Int32.MinValue means nothing was attempted. An empty list means there were no items to
        /// save. A database error rolls back the inserts and is rethrown.
        /// </summary>
        public static List<int> SaveSyringeResult(SyringeTestResults result, int numberMaxOfResults, SqlCeConnection connection, ILogger logger)
        {
            var savedResults = new List<int>();

            // This check and the eviction step both return the Int32.MinValue sentinel, which lets
            // callers tell a refusal apart from the empty list returned below.
            if (connection == null)
            {
                return new List<int> { Int32.MinValue };
            }

            // Eviction runs before the empty-items check and on a separate connection. Any rows it
            // deletes stay deleted even if nothing is saved afterwards or the transaction below
            // rolls back.
            if (!ToutatisResultsQueueManagement(numberMaxOfResults, logger))
            {
                return new List<int> { Int32.MinValue };
            }

            logger.Log(LoggerSeverity.Debug, LogCategories.DATABASE, "{0}.SaveToutatisResultToutatis: Result={1}", ClassName, result);

            // Do not save if there are no results.
            if (result._syringeTestVolumeResults.Count.Equals(0)){
                return new List<int>();
            }

            using (var transaction = connection.BeginTransaction())
            {
                try
                {
                    // TableDirect opens each table by name, with no SQL text, so rows can be
                    // inserted through updatable result sets.
                    SqlCeCommand volumeResultsCommand = new SqlCeCommand("tbl_syringe_verification_results", connection) { CommandType = CommandType.TableDirect };
                    SqlCeCommand replicateDataCommand = new SqlCeCommand("tbl_syringe_verification_replicatedata", connection) { CommandType = CommandType.TableDirect };
                    SqlCeCommand syringeResultsCommand = new SqlCeCommand("tbl_syringe_results", connection) { CommandType = CommandType.TableDirect };
                    // Updatable is needed for inserts, and Scrollable with Sensitive lets the code
                    // read values of the row it has just inserted, such as the generated ids.
                    var volumeResultSet = volumeResultsCommand.ExecuteResultSet(ResultSetOptions.Updatable | ResultSetOptions.Scrollable | ResultSetOptions.Sensitive);
                    var replicateDataResultSet = replicateDataCommand.ExecuteResultSet(ResultSetOptions.Updatable | ResultSetOptions.Scrollable | ResultSetOptions.Sensitive);
                    var syringeResultSet = syringeResultsCommand.ExecuteResultSet(ResultSetOptions.Updatable | ResultSetOptions.Scrollable | ResultSetOptions.Sensitive);
                    // The commands are disposed once their result sets exist. Only the result sets
                    // and records are used from here on.
                    volumeResultsCommand.Dispose();
                    replicateDataCommand.Dispose();
                    syringeResultsCommand.Dispose();
                    // One record per table is created once and reused. Every column is set again
                    // on each pass, so nothing from an earlier row carries over.
                    var volumeRecord = volumeResultSet.CreateRecord();
                    var replicateDataRecord = replicateDataResultSet.CreateRecord();
                    var syringeRecord = syringeResultSet.CreateRecord();
                    // Number of items, which is stored as the header's No.of_volumes.
                    var volumes = result._syringeTestVolumeResults.Select(a => a.CurrentVolume).Count();
                    // The header fails if any item failed. For example, items marked Passed,
                    // Failed and Passed give a Failed header, and three Passed items give Passed.
                    var status = result._syringeTestVolumeResults.Select(a => a).Count(b => b.TestStatus == TestStatus.Failed) > 0 ? TestStatus.Failed : TestStatus.Passed;
                    // The header is dated with the latest item time, and its syringe type comes
                    // from the first item.
                    var testDate = result._syringeTestVolumeResults.Max(item => item.DateTime);
                    syringeRecord.SetDateTime(syringeRecord.GetOrdinal("date"), testDate);
                    syringeRecord.SetInt32(syringeRecord.GetOrdinal("syringe_type"), (int)result._syringeTestVolumeResults.FirstOrDefault().SyringeType);
                    syringeRecord.SetInt32(syringeRecord.GetOrdinal("No.of_volumes"), volumes);
                    syringeRecord.SetInt32(syringeRecord.GetOrdinal("status"), (int)status);
                    ToutatisDatabaseHelper.Insert(syringeResultSet, syringeRecord);
                    //after insert get the index (Result_id) that has been auto created to be added after in the results table
                    var id = syringeResultSet.GetInt32(syringeResultSet.GetOrdinal("Result_id"));
                    // Volume rows are inserted after the header so each one can carry the header's
                    // Result_id in fk_Result_id.
                    foreach (var resultItem in result._syringeTestVolumeResults)
                    {
                        
                        volumeRecord.SetDateTime(volumeRecord.GetOrdinal("date"), resultItem.DateTime);
                        volumeRecord.SetDouble(volumeRecord.GetOrdinal("target_volume"), resultItem.CurrentVolume);
                        volumeRecord.SetDouble(volumeRecord.GetOrdinal("average_measurement"), resultItem.AverageVolume);
                        volumeRecord.SetDouble(volumeRecord.GetOrdinal("average_sys_error_per"), resultItem.AverageSystematicErrorLimitInPer);
                        volumeRecord.SetDouble(volumeRecord.GetOrdinal("average_sys_error_uL"), resultItem.AverageSystematicErrorLimitInuL);
                        volumeRecord.SetDouble(volumeRecord.GetOrdinal("random_error_uL"), resultItem.RandomErrorInuL);
                        volumeRecord.SetDouble(volumeRecord.GetOrdinal("random_error_per"), resultItem.RandomErrorInPer);
                        volumeRecord.SetInt32(volumeRecord.GetOrdinal("status"), (int)resultItem.TestStatus);
                        volumeRecord.SetInt32(volumeRecord.GetOrdinal("fk_Result_id"), id);
                        volumeRecord.SetInt32(volumeRecord.GetOrdinal("syringe_type"), (int)resultItem.SyringeType);
                        volumeRecord.SetString(volumeRecord.GetOrdinal("operator"), resultItem.Operator);
                        volumeRecord.SetString(volumeRecord.GetOrdinal("syringe_volume"), resultItem.SyringeVolume);
                        volumeRecord.SetString(volumeRecord.GetOrdinal("room_temp"), resultItem.RoomTemperature);
                        volumeRecord.SetString(volumeRecord.GetOrdinal("barometric_pressure"), resultItem.BarometricPressure);
                        volumeRecord.SetString(volumeRecord.GetOrdinal("room_humidity"), resultItem.RoomHumidity);
                        ToutatisDatabaseHelper.Insert(volumeResultSet, volumeRecord);
                        // The id generated for the volume row is read from the current row right
                        // after the insert. It is both returned to the caller and used as the
                        // foreign key of this item's replicates.
                        var resultId = volumeResultSet.GetInt32(volumeResultSet.GetOrdinal("syringe_results_Id"));
                        savedResults.Add(resultId);
                        if (resultItem.SyringeTestOneReplicateResults.Count > 0)
                        {
                            foreach(var rep in resultItem.SyringeTestOneReplicateResults)
                            {
                                
                                // Replicates are written only for items whose replicate list has
                                // entries, and each one stores the dispensed volume and the probe
                                // temperature.
                                replicateDataRecord.SetInt32(replicateDataRecord.GetOrdinal("fk_syringe_results_Id"), resultId);
                                replicateDataRecord.SetDouble(replicateDataRecord.GetOrdinal("volume"), rep.DispensedVolume.Value);
                                replicateDataRecord.SetString(replicateDataRecord.GetOrdinal("temperature"), rep.ProbeTemperature);
                                ToutatisDatabaseHelper.Insert(replicateDataResultSet, replicateDataRecord);
                            }
                        }
                    }
                    // The result sets are disposed before Commit, so all three inserts are
                    // finished when the transaction is committed.
                    volumeResultSet.Dispose();
                    replicateDataResultSet.Dispose();
                    syringeResultSet.Dispose();
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    logger.Log(ex, LogCategories.DATABASE);
                    // Rollback removes the header, volume and replicate rows inserted so far. The
                    // exception is then rethrown, so ResultIds is not updated.
                    transaction.Rollback();
                    throw;
                }
            }
            ResultIds = savedResults;
            return savedResults;
        }

       
        /// <summary>
        /// Opens its own connection and deletes the oldest volume row (lowest syringe_results_Id)
        /// until fewer than numberMaxOfResults rows remain. With a limit of 50 and 52 rows, it
        /// deletes three rows and stops at 49.
        /// </summary>
        private static bool ToutatisResultsQueueManagement(int numberMaxOfResults, ILogger logger)
        {
            using (var sqlCeConnection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                sqlCeConnection.Open();

                // delete result if there are no database space
                while (GetNumberOfResultsInDatabaseFromOpenConnection(sqlCeConnection) >= numberMaxOfResults)
                {
                    using (var smallestResultsCmd = new SqlCeCommand("SELECT MIN(syringe_results_Id) FROM tbl_syringe_verification_results", sqlCeConnection) { CommandType = CommandType.Text })
                    {
                        var smallestResultsId = Convert.ToInt32(smallestResultsCmd.ExecuteScalar());
                        logger.Log(LoggerSeverity.Warning, LogCategories.DATABASE, "{0}.ToutatisResultsQueueManagement: Database is full, remove record id no.{1}", ClassName, smallestResultsId);
                        // DeleteToutatisResult returns false only for a null connection. Otherwise
                        // it either succeeds or throws, and a throw leaves this method.
                        if (!DeleteToutatisResult(smallestResultsId, sqlCeConnection, logger))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Deletes one volume row by primary key and then runs CleanTables. That removes the row's
        /// replicates, and also its header once no other volume row points to that header.
        /// </summary>
        public static bool DeleteToutatisResult(int resultId, SqlCeConnection connection, ILogger logger)
        {
            if (connection == null)
            {
                return false;
            }

            // The id is formatted with the invariant culture, so the SQL text does not change with
            // the device's regional settings.
            var sqlQuery = "DELETE FROM tbl_syringe_verification_results WHERE syringe_results_Id=" + resultId.ToString(CultureInfo.InvariantCulture);

            var deleteCommand = new SqlCeCommand(sqlQuery, connection);
            deleteCommand.ExecuteNonQuery();
            deleteCommand.Dispose();
            // Run right after the delete, so the replicate and header rows that just lost their
            // parent are cleaned up immediately.
            CleanTables(connection, logger);
            return true;
        }

        /// <summary>
        /// Counts the rows in the volume table, not in the header table. Any exception is swallowed
        /// and reported as 0.
        /// </summary>
        private static int GetNumberOfResultsInDatabaseFromOpenConnection(SqlCeConnection openConnection)
        {
            try
            {

                using (var getCountCommand = new SqlCeCommand("SELECT COUNT(syringe_results_Id) FROM tbl_syringe_verification_results", openConnection) { CommandType = CommandType.Text })
                {
                    var numberOfResults = Convert.ToInt32(getCountCommand.ExecuteScalar());
                    return numberOfResults;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Opens and closes a connection on every read and returns the same volume-row count, with
        /// 0 on error.
        /// </summary>
        public static int NumberOfResultsInDatabase
        {
            get
            {
                using (var sqlCeConnection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
                {
                    sqlCeConnection.Open();
                    return GetNumberOfResultsInDatabaseFromOpenConnection(sqlCeConnection);
                }
            }
        }

        /// <summary>
        /// Queries each id in the order given and adds every matching row to one shared list,
        /// without replicates. It returns a single SyringeTestResults wrapping that list, or null
        /// when resultIds is empty or no id matches. For ids 5 and 7 that both exist, the result is
        /// one element whose items are 5 then 7.
        /// </summary>
        public static IEnumerable<SyringeTestResults> GetSyringeResults(List<int> resultIds, SqlCeConnection connection, ILogger logger)

        {
            
            
            // This single container collects the rows from every id in the loop.
            var result = new SyringeTestResults { _syringeTestVolumeResults = new List<SyringeTestVolumeResult>() };
            var start = Environment.TickCount;
            logger.Log(LoggerSeverity.Information, LogCategories.DATABASE, "{0}.GetToutatisResultsFromQuery: Request duration= {1}ms", ClassName, Environment.TickCount - start);
            IEnumerable<SyringeTestResults> syringeResults = null;
            var tickCount = Environment.TickCount;
            // Set once for the whole call, so the first-row timing is logged only for the first
            // row of the first id that matches.
            var first = true;
            foreach(var resultId in resultIds) {
                var sqlQuery = SqlFullColumnSelectionQuery + "FROM tbl_syringe_verification_results WHERE syringe_results_id=" + resultId + " ORDER BY syringe_results_id DESC";
                SqlCeDataReader reader;
                using (var cmd = new SqlCeCommand(sqlQuery, connection))
                {
                    reader = cmd.ExecuteReader();
                }
                while (reader.Read())
                {
                    if (first)
                    {
                        logger.Log(LoggerSeverity.Information, LogCategories.DATABASE, "{0}.GetSyringeResults: First record reading duration= {1}ms", ClassName, Environment.TickCount - tickCount);
                        tickCount = Environment.TickCount;
                        first = false;
                    }

                    var databaseId = reader.GetInt32(reader.GetOrdinal("syringe_results_Id"));
                    var dateTimeInMs = reader.GetDateTime(reader.GetOrdinal("date"));
                    var currentVolume = reader.GetDouble(reader.GetOrdinal("target_volume"));
                    var averageVolume = reader.GetDouble(reader.GetOrdinal("average_measurement"));
                    var averageSysErrorPer = reader.GetDouble(reader.GetOrdinal("average_sys_error_per"));
                    var averageSysErrorMicroLiter = reader.GetDouble(reader.GetOrdinal("average_sys_error_uL"));
                    var randomErrorMicroLiter = reader.GetDouble(reader.GetOrdinal("random_error_uL"));
                    var randomErrorPer = reader.GetDouble(reader.GetOrdinal("random_error_per"));
                    var testStatus = (TestStatus)reader.GetInt32(reader.GetOrdinal("status"));
                    var syringeType = (SyringeId)reader.GetInt32(reader.GetOrdinal("syringe_type"));
                    var usrOperator = reader.GetString(reader.GetOrdinal("operator"));
                    var syringeVolume = reader.GetString(reader.GetOrdinal("syringe_volume"));
                    var roomTemp = reader.GetString(reader.GetOrdinal("room_temp"));
                    var barometricPressure = reader.GetString(reader.GetOrdinal("barometric_pressure"));
                    var roomHumidity = reader.GetString(reader.GetOrdinal("room_humidity"));
					//Add the first results to the (it resuslts table
                    result._syringeTestVolumeResults.Add(new SyringeTestVolumeResult
                    {
                        DatabaseId = databaseId,
                        DateTime = dateTimeInMs,
                        CurrentVolume = currentVolume,
                        AverageVolume = averageVolume,
                        AverageSystematicErrorLimitInPer = averageSysErrorPer,
                        AverageSystematicErrorLimitInuL = averageSysErrorMicroLiter,
                        RandomErrorInPer = randomErrorPer,
                        RandomErrorInuL = randomErrorMicroLiter,
                        TestStatus = testStatus,
                        SyringeType = syringeType,
                        Operator = usrOperator,
                        SyringeVolume = syringeVolume,
                        RoomTemperature = roomTemp,
                        BarometricPressure = barometricPressure,
                        RoomHumidity = roomHumidity
                    });
                    // A new one-element array is built on every row. Each one wraps the same
                    // shared list, so after the loop it holds every row read so far.
                    syringeResults = new[] { new SyringeTestResults() { _syringeTestVolumeResults = result._syringeTestVolumeResults } };
                }
                reader.Close();
            }
            // Stays null if the loop never read a row.
            return syringeResults;
        }

        /// <summary>
        /// Returns null for a null connection. Otherwise it reads every volume row, newest id
        /// first, each as its own SyringeTestResults with replicates attached.
        /// </summary>
        public static IEnumerable<SyringeTestResults> GetSyringeResultsByFilter(FilterInformation filter, bool fullResults, SqlCeConnection connection, ILogger logger)
        {
            if (connection == null)
            {
                return null;
            }
            // SqlFullColumnSelectionQuery already ends in a space, so the extra leading space here
            // just gives a double space, which SQL ignores.
            var sqlQuery = SqlFullColumnSelectionQuery + " FROM tbl_syringe_verification_results ORDER BY syringe_results_id DESC";            
            return GetSyringeResultsByFilter(sqlQuery, connection, logger);
        }
        /// <summary>
        /// Returns null for a null connection. Otherwise it returns every header row, newest
        /// Result_id first, as a list of display strings.
        /// </summary>
        public static IEnumerable<List<string>> GetSyringeResultsBydatalog(FilterInformation filter, bool fullResults, SqlCeConnection connection, ILogger logger)
        {
            if (connection == null)
            {
                return null;
            }
            var sqlQuery = SqlFullColumnSelectionQuery1 + " FROM tbl_syringe_results ORDER BY Result_id DESC";
            return GetSyringeResultsBydatalog(sqlQuery, connection, logger);
        }
        /// <summary>
        /// Turns each header row into five strings in this order: id, date, syringe type name,
        /// number of volumes and status name. The whole list is built before returning, so the
        /// reader is already closed when the caller enumerates it.
        /// </summary>
        private static IEnumerable<List<string>> GetSyringeResultsBydatalog(string sqlQuery, SqlCeConnection connection, ILogger logger)
        {
            List<string> row = new List<string>();
            var start = Environment.TickCount;
            SqlCeDataReader reader;
            using (var cmd = new SqlCeCommand(sqlQuery, connection))
            {
                reader = cmd.ExecuteReader();
            }
            logger.Log(LoggerSeverity.Information, LogCategories.DATABASE, "{0}.GetSyringeResultsFromQuery: Request duration= {1}ms", ClassName, Environment.TickCount - start);
            // The outer list is filled completely before returning, rather than being produced
            // lazily.
            List<List<string>> rows = new List<List<string>>();
            
                var tickCount = Environment.TickCount;
                var first = true;
                while (reader.Read())
                {
                    if (first)
                    {
                        logger.Log(LoggerSeverity.Information, LogCategories.DATABASE, "{0}.GetToutatisResultsFromQuery: First record reading duration= {1}ms", ClassName, Environment.TickCount - tickCount);
                        tickCount = Environment.TickCount;
                        first = false;
                    }

                    var id = reader.GetInt32(reader.GetOrdinal("Result_id"));
                    var dateTimeInMs = reader.GetDateTime(reader.GetOrdinal("date"));
                    var syringeType = (SyringeId)reader.GetInt32(reader.GetOrdinal("syringe_type"));
                    var numberOfVolumes = reader.GetInt32(reader.GetOrdinal("No.of_volumes"));
                    var testStatus = (TestStatus)reader.GetInt32(reader.GetOrdinal("status"));
                    row.Add(id.ToString(CultureInfo.InvariantCulture));
                    // The invariant culture gives the same date text on every device, no matter
                    // its regional settings.
                    row.Add(dateTimeInMs.ToString(CultureInfo.InvariantCulture));
                    // Enum values are written by name. An undefined number is written as its
                    // digits.
                    row.Add(syringeType.ToString());
                    row.Add(numberOfVolumes.ToString(CultureInfo.InvariantCulture));
                    row.Add(testStatus.ToString());
                    rows.Add(row);
                    // A fresh list for the next row, so rows already added are not changed
                    // afterwards.
                    row = new List<string>();
                }
                reader.Close();
                return rows.AsEnumerable();
            
        }
        /// <summary>
        /// Reads every row of the query into its own SyringeTestResults with one item and its
        /// replicates, and collects them in query order.
        /// </summary>
        static IEnumerable<SyringeTestResults> GetSyringeResultsByFilter(string sqlQuery, SqlCeConnection connection, ILogger logger)
        {
            var result = new SyringeTestResults { _syringeTestVolumeResults = new List<SyringeTestVolumeResult>() };
            var start = Environment.TickCount;
            SqlCeDataReader reader;
            using (var cmd = new SqlCeCommand(sqlQuery, connection))
            {
                reader = cmd.ExecuteReader();
            }
            logger.Log(LoggerSeverity.Information, LogCategories.DATABASE, "{0}.GetSyringeResultsFromQuery: Request duration= {1}ms", ClassName, Environment.TickCount - start);
            var results = new List<SyringeTestResults>();
            var tickCount = Environment.TickCount;
            var first = true;
            while (reader.Read())
            {
                if (first)
                {
                    logger.Log(LoggerSeverity.Information, LogCategories.DATABASE, "{0}.GetToutatisResultsFromQuery: First record reading duration= {1}ms", ClassName, Environment.TickCount - tickCount);
                    tickCount = Environment.TickCount;
                    first = false;
                }

                var databaseId = reader.GetInt32(reader.GetOrdinal("syringe_results_id"));
                var dateTimeInMs = reader.GetDateTime(reader.GetOrdinal("date"));
                var currentVolume = reader.GetDouble(reader.GetOrdinal("target_volume"));
                var averageVolume = reader.GetDouble(reader.GetOrdinal("average_measurement"));
                var averageSysErrorPer = reader.GetDouble(reader.GetOrdinal("average_sys_error_per"));
                var averageSysErrorMicroLiter = reader.GetDouble(reader.GetOrdinal("average_sys_error_uL"));
                var randomErrorPer = reader.GetDouble(reader.GetOrdinal("random_error_per"));
                var randomErrorMicroLiter = reader.GetDouble(reader.GetOrdinal("random_error_uL"));
                var testStatus = (TestStatus)reader.GetInt32(reader.GetOrdinal("status"));
                var syringeType = (SyringeId)reader.GetInt32(reader.GetOrdinal("syringe_type"));
                var usrOperator = reader.GetString(reader.GetOrdinal("operator"));
                var syringeVolume = reader.GetString(reader.GetOrdinal("syringe_volume"));
                var roomTemp = reader.GetString(reader.GetOrdinal("room_temp"));
                var barometricPressure = reader.GetString(reader.GetOrdinal("barometric_pressure"));
                var roomHumidity = reader.GetString(reader.GetOrdinal("room_humidity"));
                //Add the first results to the (it resuslts table
                result._syringeTestVolumeResults.Add(new SyringeTestVolumeResult
                {
                    DatabaseId = databaseId,
                    DateTime = dateTimeInMs,
                    CurrentVolume = currentVolume,
                    AverageVolume = averageVolume,
                    AverageSystematicErrorLimitInPer = averageSysErrorPer,
                    AverageSystematicErrorLimitInuL = averageSysErrorMicroLiter,
                    RandomErrorInPer = randomErrorPer,
                    RandomErrorInuL = randomErrorMicroLiter,
                    TestStatus = testStatus,
                    SyringeType = syringeType,
                    Operator = usrOperator,
                    SyringeVolume = syringeVolume,
                    RoomTemperature = roomTemp,
                    BarometricPressure = barometricPressure,
                    RoomHumidity = roomHumidity
                });
                // GetResultReplicate returns the same object it receives, so resultWithReplicates
                // is the container that was just filled.
                var resultWithReplicates = GetResultReplicate(result, databaseId, connection, logger);
                // A new container is needed for the next row. Reusing the old one would put the
                // next row into the object already added to results and reset its replicate list.
                result = new SyringeTestResults { _syringeTestVolumeResults = new List<SyringeTestVolumeResult>() };
                results.Add(resultWithReplicates);
            }
            reader.Close();
            return results;
        }


        /// <summary>
        /// Builds a WHERE clause for a half-open date range: rows from DateFrom up to, but not
        /// including, DateTo. The leading space lets it be appended straight after a FROM clause.
        /// </summary>
        public static string GetFilterSqlQuery(FilterInformation filter, bool fullResults, ILogger logger)
        {
            var query = new StringBuilder();
            query.Append(" WHERE");
            query.Append(" date >= '");
            // The "s" format produces the sortable yyyy-MM-ddTHH:mm:ss pattern, which the database
            // reads as a date literal inside the quotes.
            query.Append(filter.DateFrom.ToString("s", CultureInfo.InvariantCulture));
            query.Append("' AND date < '");
            query.Append(filter.DateTo.ToString("s", CultureInfo.InvariantCulture));
            query.Append("'");

            var queryString = query.ToString();
            logger.Log(LoggerSeverity.Information, LogCategories.DATABASE, "{0}.GetFilterSqlQuery: query= {1}", ClassName, queryString);
            return queryString;
        }
        /// <summary>
        /// Returns false for a null connection. Otherwise it deletes volume rows through the
        /// subquery below, runs CleanTables and returns true. Errors are thrown instead of being
        /// reported through the return value.
        /// </summary>
        public static bool DeleteToutatisResults(FilterInformation filter, SqlCeConnection connection, ILogger logger)
        {
            if (connection == null)
            {
                return false;
            }

            // Deletes the entire DataBase.
            var deleteCommand = new SqlCeCommand("DELETE FROM tbl_syringe_verification_results WHERE syringe_results_id IN (SELECT syringe_results_id FROM tbl_syringe_verification_results  LEFT JOIN tbl_syringe_verification_replicatedata on fk_syringe_results_Id = syringe_results_id )", connection);
            deleteCommand.ExecuteNonQuery();
            deleteCommand.Dispose();
            CleanTables(connection, logger);
            return true;
        }
        /// <summary>
        /// Deletes replicate rows whose volume row no longer exists, then header rows that no
        /// volume row references. The order matters because header rows only become orphaned once
        /// their volume rows are gone. Under SQL NOT IN rules, a single NULL fk_Result_id would
        /// make the second delete match no rows.
        /// </summary>
        public static void CleanTables(SqlCeConnection connection, ILogger logger)
        {
            using (SqlCeCommand deleteCommand = new SqlCeCommand("DELETE FROM tbl_syringe_verification_replicatedata WHERE fk_syringe_results_Id NOT IN (SELECT distinct syringe_results_Id FROM tbl_syringe_verification_results)", connection))
            {
                deleteCommand.ExecuteNonQuery();
            }
            // The timer starts after the first delete, so the logged duration covers only the
            // header cleanup.
            var start = Environment.TickCount;
            using (SqlCeCommand deleteCommand1 = new SqlCeCommand("DELETE FROM tbl_syringe_results WHERE Result_id NOT IN (SELECT distinct fk_Result_id FROM tbl_syringe_verification_results)", connection))
            {
                deleteCommand1.ExecuteNonQuery();
            }
            // This Log overload takes the message first and the category second, which is the
            // reverse of the other calls in this class.
            logger.Log(LoggerSeverity.Debug, string.Format("CleanTable duration:{0}ms", (Environment.TickCount - start)), LogCategories.DATABASE);
        }
    }   
}
