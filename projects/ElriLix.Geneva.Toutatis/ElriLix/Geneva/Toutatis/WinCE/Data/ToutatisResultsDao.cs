/*
 * Saves, reads and deletes analysis result records in a SQL Server Compact database. A save first
 * trims the oldest removable results until the count is below a caller-given maximum. It then
 * inserts the header row through an updatable table-direct result set inside a transaction and
 * hands the children to SampleAnalysisResultsDao. Reads build one SQL text from a column list, the
 * shared join clause, an optional WHERE and the shared ordering. GetToutatisResultsFromQuery then
 * folds the flat joined rows back into the header, sample analysis, sample operation and operation
 * result tree, relying on that ordering to keep each parent's rows together.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    #region Using directives
    using System;
    using System.Collections.Generic;
    using System.Data.SqlServerCe;
    using System.Data.SqlTypes;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using Geneva.Common.Data;
    using ElriLix.Geneva.WinCE.Tools;
    using System.Data;
    #endregion

    /// <summary>
    /// All members are static and keep no state between calls; each method works on the connection
    /// it is given, and some also open their own connections from
    /// ToutatisDatabaseHelper.ConnectionString.
    /// </summary>
    public static class ToutatisResultsDao
    {
    #region Constants

        /// <summary>
        /// Column list used when fullResults is true; every name read with GetOrdinal in
        /// GetToutatisResultsFromQuery's full path must appear here. Each 1-ISNULL(fk_...) term
        /// gives 1 when that foreign key is set and 0 when it is NULL, and the reader turns these
        /// into the is_titration, is_equation and is_volume_calibration flags.
        /// </summary>
        private const string SqlFullColumnSelectionQuery =
              "SELECT toutatis_results_id, date, toutatis_result_type, user_name, application_name, application_id, "
              + "fk_blank_toutatis_result_id, sample_analysis_results_id, "
              + "is_final, is_rejected, sample_name, sample_value, sample_unit, sample_resolution, std_concentration_value, "
              + "std_concentration_unit, std_concentration_resolution, sample_operation_results_id, electrode_name, "
              + "titrant_nominal_type, titrant_nominal_name, titrant_nominal_value, titrant_nominal_unit, titrant_nominal_resolution, "
              + "titrant_value, titrant_resolution, date_time, operation_result_id, "
              + "temperature_degC, duration_value, duration_unit, alarms, operation_name, standard_deviation, compensationtype, referencetemperature, temperaturecoefficient, "
              + "1-ISNULL(fk_titration_operation_result_id) is_titration, 1-ISNULL(fk_equation_operation_result_id) is_equation, 1-ISNULL(fk_volume_calibration_operation_result_id) is_volume_calibration, "
              + "result_type, result_value, result_unit, result_resolution, ep_volume_value, ep_volume_unit, "
              + "ep_temperature_degC, ep_duration_value, ep_duration_unit, ep_ordinate_type, ep_ordinate_value, ep_ordinate_unit, "
              + "ep_ordinate_resolution, ep_status, solution_type, equation_unit ";

        /// <summary>
        /// Reduced column list for fullResults false. It omits user_name, application_id,
        /// fk_blank_toutatis_result_id, date_time, duration, alarms, standard_deviation, the ep_*
        /// columns and solution_type, so the reader must skip all of those in light mode.
        /// </summary>
        private const string SqlLightColumnSelectionQuery =
              "SELECT toutatis_results_id, date, toutatis_result_type, application_name, "
              + "sample_analysis_results_id, "
              + "sample_name, is_final, is_rejected, sample_operation_results_id, electrode_name, titrant_nominal_type, titrant_nominal_name, titrant_nominal_value, titrant_nominal_unit, titrant_nominal_resolution, titrant_value, titrant_resolution, operation_result_id, "
              + "temperature_degC, operation_name, compensationtype, referencetemperature, temperaturecoefficient, 1-ISNULL(fk_titration_operation_result_id) is_titration, 1-ISNULL(fk_equation_operation_result_id) is_equation, 1-ISNULL(fk_volume_calibration_operation_result_id) is_volume_calibration, result_type, result_value, result_unit, result_resolution, equation_unit ";

        /// <summary>
        /// Joins every level of the result tree into one row per operation result. The three INNER
        /// JOINs mean a header with no sample analysis, sample operation or operation result rows
        /// never appears in a query built from this clause. The LEFT JOINs leave NULL columns when
        /// an info or typed-result row is absent.
        /// </summary>
        private const string SqlTableQuery =
              "FROM tbl_toutatis_results "
            + "LEFT JOIN tbl_user_info on fk_user_info_id = user_info_id "
            + "LEFT JOIN tbl_application_info on fk_application_info_id = application_info_id "
            + "INNER JOIN tbl_sample_analysis_results on fk_toutatis_results_id = toutatis_results_id "
            + "INNER JOIN tbl_sample_operation_results on fk_sample_analysis_results_id = sample_analysis_results_id "
            + "LEFT JOIN tbl_electrode_info on fk_electrode_info_id = electrode_info_id "
            + "LEFT JOIN tbl_titrant_info on fk_titrant_info_id = titrant_info_id "
            + "INNER JOIN tbl_operation_result on fk_sample_operation_results_id = sample_operation_results_id "
            + "LEFT JOIN tbl_titration_result on fk_titration_operation_result_id = operation_result_id "
            + " LEFT JOIN tbl_volume_calibration_result on fk_volume_calibration_operation_result_id = operation_result_id "
            +" LEFT JOIN tbl_equation_result on fk_equation_operation_result_id = operation_result_id  ";

        /// <summary>
        /// Newest header first, then child ids ascending, so all rows of one header, one sample
        /// analysis and one sample operation arrive one after another; the grouping in
        /// GetToutatisResultsFromQuery only detects a new parent when the id changes, so changing
        /// this order would split parents.
        /// </summary>
        private const string SqlOrderByQuery =
            " ORDER BY toutatis_results_id DESC, sample_analysis_results_id, sample_operation_results_id, operation_result_id";

        /// <summary>
        /// Prefix used in every log message of this class.
        /// </summary>
        private const string ClassName = "ToutatisResultsDao";

        // ORDERING THE RESULTS BY Toutatie_result_id
        private const string SqlOrderByResultIdQuery =
           " ORDER BY toutatis_results_id ASC";

        /// <summary>
        /// Selects header ids only; paired with the ascending order below, it lists results oldest
        /// first for GetResultIDs.
        /// </summary>
        private const string SqlResultIdColumnSelectionQuery =
        "SELECT toutatis_results_id FROM tbl_toutatis_results "; 
        #endregion

        /// <summary>
        /// Returns the new header id, or Int32.MinValue when the connection is null, the queue
        /// could not be trimmed, or a user or application info row could not be created. Any
        /// exception is logged, the transaction is rolled back and the exception is rethrown.
        /// </summary>
        public static int SaveToutatisResult(ToutatisResult result, int numberMaxOfResults, SqlCeConnection connection, ILogger logger)
        {
            // A null connection is rejected before queue management, so nothing is deleted in that
            // case.
            if (connection == null)
            {
                return Int32.MinValue;
            }

            // Check the queue and delete some results if needed
            if (ToutatisResultsQueueManagement(numberMaxOfResults, logger) == false)
            {
                // Queue management uses its own connection and runs before the transaction starts,
                // so records it removed stay removed even if this save fails afterwards.
                return Int32.MinValue;
            }

            logger.Log(LoggerSeverity.Debug, "DATABASE", "{0}.SaveToutatisResultToutatis: Result={1}", ClassName, result);

            // Create the transaction
            using (SqlCeTransaction transaction = connection.BeginTransaction())
            {
                try
                {
                    // Create the toutatis_results record
                    SqlCeResultSet resultSet;
                    // TableDirect opens tbl_toutatis_results by name; Scrollable and Updatable are
                    // needed so a record can be created, inserted and the generated identity read
                    // back from the current row.
                    using (SqlCeCommand command = new SqlCeCommand("tbl_toutatis_results", connection))
                    {
                        command.CommandType = CommandType.TableDirect;
                        resultSet = command.ExecuteResultSet(ResultSetOptions.Scrollable | ResultSetOptions.Updatable);
                    }

                    using (resultSet)
                    {
                        // The new record starts empty; only the columns set below are written
                        // before the insert.
                        SqlCeUpdatableRecord record = resultSet.CreateRecord();

                        // Date
                        record.SetDateTime(record.GetOrdinal("date"), result.Date);

                        // Type
                        record.SetInt32(record.GetOrdinal("toutatis_result_type"), (int)result.Type);

                        // Application Id
                        record.SetInt32(record.GetOrdinal("application_id"), (int)result.ApplicationId);

                        // Blank Database Id
                        if (result.BlankDatabaseId != 0)
                        {
                            // fk_blank_toutatis_result_id is left NULL when BlankDatabaseId is 0,
                            // so 0 means no blank; the reader mirrors this by leaving
                            // BlankDatabaseId unset for NULL.
                            record.SetInt32(
                                record.GetOrdinal("fk_blank_toutatis_result_id"), result.BlankDatabaseId);
                        }

                        // Create the user_info record
                        int userId = ToutatisResultsInformationDao.CreateRecordInTableInfo(TableInfoType.User, result.User.Name, connection);
                        // CreateRecordInTableInfo signals failure with int.MinValue; returning
                        // here leaves the using block without Commit being called.
                        if (int.MinValue == userId)
                        {
                            return Int32.MinValue;
                        }

                        record.SetInt32(record.GetOrdinal("fk_user_info_id"), userId);

                        // Create the application_info record
                        int applicationId = ToutatisResultsInformationDao.CreateRecordInTableInfo(TableInfoType.Application, result.ApplicationName, connection);
                        // Same failure check as for the user info record.
                        if (int.MinValue == applicationId)
                        {
                            return Int32.MinValue;
                        }

                        // Both info foreign keys are set before the insert; the header's joins to
                        // user and application info read them back.
                        record.SetInt32(record.GetOrdinal("fk_application_info_id"), applicationId);

                        // Validate the insert
                        ToutatisDatabaseHelper.Insert(resultSet, record);

                        //Get the identity back
                        int resultId = resultSet.GetInt32(resultSet.GetOrdinal("toutatis_results_id"));

                        // Create the various sample analysis results
                        SampleAnalysisResultsDao.CreateSampleAnalysisResultsCollection(
                            resultId, result.AnalysisResults.Replicates, result.AnalysisResults.Final, result.Type, connection);

                        // Commit comes only after the sample analysis results are created from the
                        // replicates and the final result, keyed by the identity read just above.
                        transaction.Commit();
                        return resultId;
                    }
                }
                catch (Exception ex)
                {
                    // Logged before rollback so the original exception is recorded even if the
                    // rollback itself throws.
                    logger.Log(ex, "DATABASE");
                    transaction.Rollback();
                    throw; // re-throw to trigger the exception handler up the stack
                }
            }
        }

        /// <summary>
        /// Uses the full column list; returns null when no joined row matches, which also happens
        /// for a header without child rows because of the INNER JOINs. The id is an int, so it is
        /// concatenated directly.
        /// </summary>
        public static ToutatisResult GetToutatisResultById(int resultId, SqlCeConnection connection, ILogger logger)
        {
            string query =
                SqlFullColumnSelectionQuery + SqlTableQuery +
               " WHERE toutatis_results_id=" +
                resultId + SqlOrderByQuery;

            return GetToutatisResultsFromQuery(query, true, connection, logger).FirstOrDefault();
        }

        /// <summary>
        /// Returns null for a null connection, otherwise the materialised list. In light mode the
        /// filter also adds is_final=1, so only final sample analyses are loaded.
        /// </summary>
        public static IEnumerable<ToutatisResult> GetToutatisResultsByFilter(FilterInformation filter, bool fullResults, SqlCeConnection connection, ILogger logger)
        {
            if (connection == null)
            {
                return null;
            }

            string query = ((fullResults) ? SqlFullColumnSelectionQuery : SqlLightColumnSelectionQuery)
                           + SqlTableQuery
                           + GetFilterSqlQuery(filter, fullResults, logger) + SqlOrderByQuery;

            return GetToutatisResultsFromQuery(query, fullResults, connection, logger);
        }

        /// <summary>
        /// Returns false only for a null connection; otherwise true after the DELETE, with any
        /// database exception propagating to the caller. CleanTables runs after each delete.
        /// </summary>
        public static bool DeleteToutatisResult(int resultId, SqlCeConnection connection, ILogger logger)
        {
            if (connection == null)
            {
                return false;
            }

            // Invariant culture keeps the id as plain digits whatever the device culture.
            string query = "DELETE FROM tbl_toutatis_results WHERE toutatis_results_id=" + resultId.ToString(CultureInfo.InvariantCulture);

            using (SqlCeCommand cmd = new SqlCeCommand(query, connection))
            {
                cmd.ExecuteNonQuery();
            }

            ToutatisResultsInformationDao.CleanTables(connection, logger);

            return true;
        }

        /// <summary>
        /// The subquery joins only the user and application info tables, so headers are matched
        /// even when they have no child rows. fullResults true is passed so that no is_final clause
        /// is added, as that column is not in these joined tables.
        /// </summary>
        public static bool DeleteToutatisResults(FilterInformation filter, SqlCeConnection connection, ILogger logger)
        {
            if (connection == null)
            {
                return false;
            }

            string query = "DELETE FROM tbl_toutatis_results WHERE toutatis_results_id IN " +
                           "(SELECT toutatis_results_id FROM tbl_toutatis_results " +
                           " LEFT JOIN tbl_user_info on fk_user_info_id = user_info_id " +
                           " LEFT JOIN tbl_application_info on fk_application_info_id = application_info_id " +
                            GetFilterSqlQuery(filter, true, logger) + ")";

            using (SqlCeCommand cmd = new SqlCeCommand(query, connection))
            {
                cmd.ExecuteNonQuery();
            }

            ToutatisResultsInformationDao.CleanTables(connection, logger);

            return true;
        }

        /// <summary>
        /// Returns every user_name row in read order, without removing duplicates; returns null for
        /// a null connection.
        /// </summary>
        public static IEnumerable<string> GetUserNames(SqlCeConnection connection)
        {
            if (connection == null)
            {
                return null;
            }

            List<string> listOfNames = new List<string>();
            SqlCeDataReader reader;

            // The reader is created inside the command's using block and used after it; it is
            // closed explicitly further down.
            using (SqlCeCommand cmd = new SqlCeCommand("SELECT tbl_user_info.user_name FROM tbl_user_info", connection))
            {
                reader = cmd.ExecuteReader();
            }

            while (reader.Read())
            {
                listOfNames.Add(reader.GetString(0));
            }

            reader.Close();

            return listOfNames;
        }

        /// <summary>
        /// Same contract as GetUserNames for application names; the reader here is disposed by its
        /// own using.
        /// </summary>
        public static IEnumerable<string> GetApplicationNames(SqlCeConnection connection)
        {
            if (connection == null)
            {
                return null;
            }

            List<string> listOfNames = new List<string>();

            using (SqlCeCommand cmd = new SqlCeCommand("SELECT tbl_application_info.application_name FROM tbl_application_info", connection))
            {
                using (SqlCeDataReader reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess))
                while (reader.Read())
                {
                    listOfNames.Add(reader.GetString(0));
                }
            }

            return listOfNames;
        }

        /// <summary>
        /// Reads the most recently stored row for this titrant's unique name (highest
        /// titrant_info_id). It returns the stored titer and calibration date, or falls back to the
        /// titrant's own titer.
        /// </summary>
        public static TitrantInformation GetLastTitrantCalibration(SqlCeConnection connection, Titrant titrant, ILogger logger)
        {
            if (connection == null)
            {
                return null;
            }

            // Query from latest calibrated titrant
            string query =
                       "Select top(1) titrant_value, titrant_resolution, titrant_calibration_date " +
                       "FROM tbl_titrant_info where titrant_unique_name=@titrantUniqueName " +
                       "ORDER BY titrant_info_id DESC";

            Titer titrantMagnitude = new Titer();
            SqlDateTime calibrationDate = new SqlDateTime();

            // Environment.TickCount is in milliseconds, so the logged difference is the query time
            // in ms.
            int msStart = Environment.TickCount;

            using (SqlCeCommand cmd = new SqlCeCommand(query, connection))
            {
                // The unique name is passed as a parameter; ?? string.Empty keeps the parameter a
                // non-null string.
                cmd.Parameters.AddWithValue("@titrantUniqueName", ToutatisResultsInformationDao.GetTitrantUniqueName(titrant) ?? string.Empty);
                using (SqlCeDataReader reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess))
                if (reader.Read())
                {
                    titrantMagnitude = ToutatisDatabaseHelper.GetTiterMagnitude(reader, "titrant");
                    // GetSqlDateTime keeps a database NULL as IsNull, which becomes a null
                    // CalibrationDate at the end of the method.
                    calibrationDate = reader.GetSqlDateTime(reader.GetOrdinal("titrant_calibration_date"));
                }
            }

            logger.Log(LoggerSeverity.Information, "DATABASE", "{0}.GetLastTitrantCalibration: Request duration= {1}ms", ClassName, Environment.TickCount - msStart);

            // A NaN value gives the titrant's own titer value and resolution, with CalibrationDate
            // set to DateTime.MinValue instead of a stored date.
            if (double.IsNaN(titrantMagnitude.Value))
            {
                return new TitrantInformation
                {
                    Concentration = new TitrantConcentration
                    {
                        Unit = titrant.NominalConcentration.Unit,
                        Resolution = titrant.Titer.Resolution,
                        Value =titrant.Titer.Value
                    },
                    CalibrationDate = DateTime.MinValue
                };
            }

            // The unit always comes from the titrant's nominal concentration; only value,
            // resolution and date come from the stored row.
            return new TitrantInformation
            {
                Concentration = new TitrantConcentration
                {
                    Unit = titrant.NominalConcentration.Unit,
                    Resolution = titrantMagnitude.Resolution,
                    Value = titrantMagnitude.Value
                },
                CalibrationDate = (calibrationDate.IsNull == false) ? (DateTime?)calibrationDate.Value : null
            };
        }

        /// <summary>
        /// Because SqlOrderByQuery sorts headers by id descending, FirstOrDefault yields the blank
        /// with the highest id for the application, or null when there is none.
        /// </summary>
        public static ToutatisResult GetLastBlank(SqlCeConnection connection, int applicationId, ILogger logger)
        {
            string query =
                SqlFullColumnSelectionQuery + SqlTableQuery +
               " WHERE application_id=" +
                applicationId + " AND toutatis_result_type=" + (int)ResultType.Blank + SqlOrderByQuery;

            return GetToutatisResultsFromQuery(query, true, connection, logger).FirstOrDefault();
        }

        /// <summary>
        /// True when at least one result of the application references blankId and has an id lower
        /// than latestBlank. The full tree is loaded only to count headers.
        /// </summary>
        public static bool IsSampleUsingTheBlank(SqlCeConnection connection, int applicationId, ILogger logger, int latestBlank, int blankId)
        {
            string query =
               SqlFullColumnSelectionQuery + SqlTableQuery +
              " WHERE application_id=" +
               applicationId + " AND fk_blank_toutatis_result_id=" +
               blankId
               + " AND " + "toutatis_results_id <" +
               latestBlank
               + SqlOrderByQuery;

            int count = GetToutatisResultsFromQuery(query, true, connection, logger).Count();

            return (count > 0);
        }

        /// <summary>
        /// Opens and disposes a dedicated connection on every read.
        /// </summary>
        public static int NumberOfResultsInDatabase
        {
            get
            {
                using (SqlCeConnection sqlConnection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
                {
                    sqlConnection.Open();
                    return GetNumberOfResultsInDatabaseFromOpenConnection(sqlConnection);
                }
            }
        }

        /// <summary>
        /// Counts header rows only; the connection must already be open.
        /// </summary>
        private static int GetNumberOfResultsInDatabaseFromOpenConnection(SqlCeConnection openConnection)
        {
            using (SqlCeCommand command = new SqlCeCommand("SELECT COUNT(toutatis_results_id) FROM tbl_toutatis_results", openConnection)
                                              {
                                                  CommandType = CommandType.Text
                                              })
            {
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// Deletes one result per pass until fewer than numberMaxOfResults headers remain. For
        /// example, with a maximum of 100 and 101 headers, two are deleted, leaving 99 so the new
        /// save brings the count to 100. It returns false only if DeleteToutatisResult does.
        /// </summary>
        private static bool ToutatisResultsQueueManagement(int numberMaxOfResults, ILogger logger)
        {
            using (SqlCeConnection connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                connection.Open();

                // The count is taken again on every pass, so each delete is reflected in the next
                // check.
                while (GetNumberOfResultsInDatabaseFromOpenConnection(connection) >= numberMaxOfResults)
                {
                    //Get the Id of the blank with applicationid, all toutatis_results, different from it
                    int resultId = GetResultIDs(logger);
                    // GetResultIDs opens its own connection, separate from the one used for
                    // counting and deleting here.
                    logger.Log(LoggerSeverity.Warning, "DATABASE", "{0}.ToutatisResultsQueueManagement: Database is full, remove record id no.{1}", ClassName, resultId);
                    if (DeleteToutatisResult(resultId, connection, logger) == false)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Walks header ids oldest first. The first non-blank result is returned. A blank that is
        /// the latest one for its application is skipped. An older blank is skipped while a result
        /// with an id lower than that latest blank still references it; otherwise it is returned.
        /// Returns 0 when there are no headers.
        /// </summary>
        private static int GetResultIDs(ILogger logger)
        {
            int firstResultId = 0;
            using (SqlCeConnection sqlConnection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
            {
                sqlConnection.Open();

                const string query = SqlResultIdColumnSelectionQuery + " " + SqlOrderByResultIdQuery;
                IEnumerable<ToutatisResult> results = GetToutatisResultsIdFromQuery(query, sqlConnection, logger);

                if (results != null)
                {
                    // Materialises the ids once so the loop does not enumerate the query result
                    // repeatedly.
                    ToutatisResult[] resultArray = results as ToutatisResult[] ?? results.ToArray();

                    for (int index = 0; index < resultArray.Count(); index++)
                    {
                        ToutatisResult resultById = GetToutatisResultById(resultArray[index].DatabaseId, sqlConnection, logger);
                        //IF OLDEST RESULT IS A BLANK
                        if ((resultById.Type).Equals(ResultType.Blank))
                        {
                            logger.Log(LoggerSeverity.Warning, "DATABASE", "{0}.ToutatisResultsQueueManagement: Oldest results is a blank. Continue to check if there is a latest blank with same sample", ClassName, firstResultId);
                            // Assigned before the checks below. If the loop ends on a skipped
                            // blank, this blank's id is what the method returns. Example: ids 5
                            // (older blank) and 9 (latest blank), with result 6 referencing 5,
                            // gives 5 skipped, 6 returned.
                            firstResultId = resultById.DatabaseId;

                            //TEST IF IT IS THE LATEST BLANK FOR THIS DB
                            int applicationId = resultById.ApplicationId;

                            ToutatisResult applicationLatestBlank = GetLastBlank(sqlConnection, applicationId, logger);

                            // Equal ids mean this blank is its application's latest one, and it is
                            // kept.
                            if (firstResultId != applicationLatestBlank.DatabaseId)
                            {
                                logger.Log(LoggerSeverity.Warning, "DATABASE", "{0}.ToutatisResultsQueueManagement: Latest blank with same sample is found.", ClassName, firstResultId);
                                //IF APPLICATION HAS A RESULTS NOT BLANK WITH THE (MATCH) CORRESPONDING BLANK SAMPLE  
                                bool isSampleUsingBlank = IsSampleUsingTheBlank(sqlConnection, applicationId, logger, applicationLatestBlank.DatabaseId, firstResultId);

                                //THEN CONTINUE WITH BLANK OR ANOTHER RECORD IS ALREADY DEFINED
                                if (isSampleUsingBlank)
                                {
                                    continue;
                                }
                                logger.Log(LoggerSeverity.Warning, "DATABASE", "{0}.ToutatisResultsQueueManagement: Database is full, removing record id no.{1} Define Blank as it is not used and reatining the latest Blank.", ClassName, firstResultId);
                                //OR DELETE THIS BLANK
                                return firstResultId;
                            }
                            // Only reached for the latest blank of its application.
                            continue;
                        }
                        // A non-blank result is the oldest candidate, so the search stops here.
                        firstResultId = resultById.DatabaseId;
                        logger.Log(LoggerSeverity.Warning, "DATABASE", "{0}.ToutatisResultsQueueManagement: Database is full, removing record id no.{1} as it is not Define Blank", ClassName, firstResultId);
                        break;
                    }
                }
            }
            return firstResultId;
        }

        /// <summary>
        /// Reads only toutatis_results_id into otherwise empty ToutatisResult objects. Its log
        /// messages reuse the GetToutatisResultsFromQuery name.
        /// </summary>
        private static IEnumerable<ToutatisResult> GetToutatisResultsIdFromQuery(string sqlQuery, SqlCeConnection connection, ILogger logger)
        {
            List<ToutatisResult> listOfResults = new List<ToutatisResult>();

            int msStart = Environment.TickCount;
            SqlCeDataReader reader;

            using (SqlCeCommand cmd = new SqlCeCommand(sqlQuery, connection))
            {
                reader = cmd.ExecuteReader(CommandBehavior.Default);
            }

            logger.Log(LoggerSeverity.Information, "DATABASE", "{0}.GetToutatisResultsFromQuery: Request duration= {1}ms", ClassName, Environment.TickCount - msStart);

            msStart = Environment.TickCount;

            bool firstRecord = true;

            // READ ONLY THE TOUTATIS ID FIELD
            while (reader.Read())
            {
                // Performance logging
                if (firstRecord)
                {
                    logger.Log(LoggerSeverity.Information, "DATABASE", "{0}.GetToutatisResultsFromQuery: First record reading duration= {1}ms", ClassName, Environment.TickCount - msStart);
                    msStart = Environment.TickCount;
                    firstRecord = false;
                }

                ToutatisResult result = new ToutatisResult
                {
                    DatabaseId = reader.GetInt32(reader.GetOrdinal("toutatis_results_id"))
                };

                listOfResults.Add(result);
            }
            reader.Close();
            return listOfResults;
        }

        /// <summary>
        /// Each row is one operation result. A new SampleOperationResults starts when
        /// sample_operation_results_id changes. Inside that, a new SampleAnalysisResults starts
        /// when sample_analysis_results_id changes, and a new header when toutatis_results_id
        /// changes. Example: rows (header, analysis, sample op, op) = (7,1,1,1), (7,1,1,2),
        /// (7,1,2,3), (7,2,3,4) give one header. Analysis 1 holds sample ops 1 (ops 1 and 2) and 2
        /// (op 3); analysis 2 holds sample op 3 (op 4).
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity"), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private static IEnumerable<ToutatisResult> GetToutatisResultsFromQuery(string sqlQuery, bool fullResults, SqlCeConnection connection, ILogger logger)
        {
            List<ToutatisResult> listOfResults = new List<ToutatisResult>();

            int msStart = Environment.TickCount;
            SqlCeDataReader reader;

            using (SqlCeCommand cmd = new SqlCeCommand(sqlQuery, connection))
            {
                reader = cmd.ExecuteReader(CommandBehavior.Default);
            }

            logger.Log(LoggerSeverity.Information, "DATABASE", "{0}.GetToutatisResultsFromQuery: Request duration= {1}ms", ClassName, Environment.TickCount - msStart);

            msStart = Environment.TickCount;

            bool firstRecord = true;
            // These three references carry the current parent at each level from one row to the
            // next; they are only replaced when an id changes.
            SampleOperationResults lastSampleOperationResult = null;
            SampleAnalysisResults lastSampleAnalysisResults = null;
            ToutatisResult lastResult = null;

            while (reader.Read())
            {
                // Performance logging
                if (firstRecord == true)
                {
                    logger.Log(LoggerSeverity.Information, "DATABASE", "{0}.GetToutatisResultsFromQuery: First record reading duration= {1}ms", ClassName, Environment.TickCount - msStart);
                    msStart = Environment.TickCount;
                    firstRecord = false;
                }

                // Operation Result
                int operationResultId = reader.GetInt32(reader.GetOrdinal("operation_result_id"));
                MeasurementMagnitude measurement = ToutatisDatabaseHelper.GetMeasurementMagnitude(reader, "result");
                Celsius temperature = ToutatisDatabaseHelper.GetTemperature(reader, "temperature");
                // Light-mode columns lack duration, alarms and standard deviation, so these stay
                // null or None.
                Duration duration = fullResults ? ToutatisDatabaseHelper.GetDuration(reader, "duration") : null;
                ResultAlarms alarms = fullResults ? (ResultAlarms)reader.GetInt32(reader.GetOrdinal("alarms")) : ResultAlarms.None;
                string operationName = reader.GetString(reader.GetOrdinal("operation_name"));
                double? stdDev = null;

                // Operation Result: Standard Deviation
                if (fullResults && reader.IsDBNull(reader.GetOrdinal("standard_deviation")) == false)
                {
                    stdDev = reader.GetDouble(reader.GetOrdinal("standard_deviation"));
                }

                // Flags come from the 1-ISNULL terms in the column lists.
                bool isTitration = (reader.GetInt32(reader.GetOrdinal("is_titration")) == 1);
                bool isEquation = (reader.GetInt32(reader.GetOrdinal("is_equation")) == 1);
                bool isVolumeCalibration = (reader.GetInt32(reader.GetOrdinal("is_volume_calibration")) == 1);

                OperationResult result;
                // TITRATION AND EQUATION RESULT
                if (isTitration)
                {
                    // Titration Result
                    Volume epVolume = fullResults ? ToutatisDatabaseHelper.GetVolume(reader, "ep_volume") : null;
                    Celsius epTemperature = fullResults ? ToutatisDatabaseHelper.GetTemperature(reader, "ep_temperature") : null;
                    Duration epDuration = fullResults ? ToutatisDatabaseHelper.GetDuration(reader, "ep_duration") : null;
                    MeasurementMagnitude epOrdinate = fullResults ? ToutatisDatabaseHelper.GetMeasurementMagnitude(reader, "ep_ordinate") : null;
                    // In light mode the status is cast from 0.
                    EquivalencePoint.States epStatus = (EquivalencePoint.States)(fullResults ? reader.GetInt32(reader.GetOrdinal("ep_status")) : 0);

                    EquivalencePoint epResult = new EquivalencePoint(epOrdinate)
                                                    {
                                                        Status = epStatus,
                                                        Temperature = epTemperature,
                                                        Time = epDuration,
                                                        Volume = epVolume
                                                    };

                    // Volume calibration is only recognised together with a titration row; a row
                    // flagged volume calibration without titration falls to the equation or
                    // measurement branch.
                    if (isVolumeCalibration)
                    {
                        // The measurement is passed through as ResultVolume, which yields null
                        // when the magnitude is of another type.
                        result = new VolumeCalibrationResult(operationName,
                            (measurement as ResultVolume), epResult, temperature, duration)
                        {
                            SolutionType = (SolutionType)(fullResults ? reader.GetInt32(reader.GetOrdinal("solution_type")) : 0)
                        };
                    }
                    else
                    {
                        result = new TitrationResult(operationName, measurement, epResult, temperature, duration,
                                                     new Volume());
                    }
                }
                else if (isEquation)
                {
                    // The unit from the equation_unit column replaces whatever unit the magnitude
                    // was read with; a non-equation magnitude passes null to EquationResult.
                    EquationMagnitude equation = measurement as EquationMagnitude;
                    if (equation != null)
                    {
                        equation.Unit = reader.GetString(reader.GetOrdinal("equation_unit"));
                    }

                    result = new EquationResult(operationName, equation, temperature, duration);
                }
                else
                {
                    result = new MeasurementResult(operationName, measurement, temperature, duration);
                }

                // The operation result id, alarms and standard deviation are set the same way for
                // every branch.
                result.DatabaseId = operationResultId;
                result.Alarms = alarms;
                result.StandardDeviation = stdDev;

                // Read only if the result is a Conductivity
                if (result.Result is Conductivity)
                {
                    // Reads compensationtype, referencetemperature and temperaturecoefficient,
                    // present in both column lists. Only Linear copies the reference temperature
                    // and coefficient; the other listed types set only the type, and any other
                    // value leaves the conductivity unchanged.
                    Conductivity conductivityMeasurementParameters = ToutatisDatabaseHelper.GetConductivityMeasurementParameters(reader);

                    switch (conductivityMeasurementParameters.CompensationType)
                    {
                        case ConductivityTemperatureCompensationType.Linear:
                            {
                                (result.Result as Conductivity).CompensationType = ConductivityTemperatureCompensationType.Linear;
                                (result.Result as Conductivity).ReferenceTemperature = conductivityMeasurementParameters.ReferenceTemperature;
                                (result.Result as Conductivity).TemperatureCoefficient = conductivityMeasurementParameters.TemperatureCoefficient;
                            }

                            break;
                        case ConductivityTemperatureCompensationType.NaturalWater25C:
                            {
                                (result.Result as Conductivity).CompensationType = ConductivityTemperatureCompensationType.NaturalWater25C;
                            }

                            break;
                        case ConductivityTemperatureCompensationType.Ultrapure:
                            {
                                (result.Result as Conductivity).CompensationType = ConductivityTemperatureCompensationType.Ultrapure;
                            }

                            break;
                        case ConductivityTemperatureCompensationType.None:
                            {
                                (result.Result as Conductivity).CompensationType = ConductivityTemperatureCompensationType.None;
                            }

                            break;
                    }
                }

                // Sample Operation Results
                int sampleOperationResultId = reader.GetInt32(reader.GetOrdinal("sample_operation_results_id"));

                // New sample operation: every column for this level and above is read only on the
                // first row of each group.
                if ((lastSampleOperationResult == null) || (sampleOperationResultId != lastSampleOperationResult.DatabaseId))
                {
                    // date_time is not selected in light mode, so a default DateTime is used.
                    DateTime date = (fullResults == false) ? new DateTime() : reader.GetDateTime(reader.GetOrdinal("date_time"));

                    bool hasTitrantName = false;
                    // Both column lists include titrant_nominal_name; a titrant is built only when
                    // that value is not NULL, otherwise Titrant stays null.
                    if (ToutatisDatabaseHelper.HasColumn(reader, "titrant_nominal_name"))
                    {
                        hasTitrantName = (reader.IsDBNull(reader.GetOrdinal("titrant_nominal_name")) == false);
                    }

                    lastSampleOperationResult = new SampleOperationResults
                    {
                        Date = date,
                        DatabaseId = sampleOperationResultId,
                        ElectrodeName = (fullResults) ? reader.GetString(reader.GetOrdinal("electrode_name")) : string.Empty,
                        Titrant = (hasTitrantName) ? new Titrant()
                                                {
                                                    SolutionName = reader.GetString(reader.GetOrdinal("titrant_nominal_name")),
                                                    Titer = new Titer
                                                                {
                                                                    Value = ToutatisDatabaseHelper.GetTiterMagnitude(reader, "titrant").Value,
                                                                    Resolution = ToutatisDatabaseHelper.GetTiterMagnitude(reader, "titrant").Resolution
                                                                },
                                                    NominalConcentration = ToutatisDatabaseHelper.GetMeasurementMagnitude(reader, "titrant_nominal") as TitrantConcentration
                                                }
                                               : null
                    };

                    // Replicates
                    int sampleAnalysisResultsId = reader.GetInt32(reader.GetOrdinal("sample_analysis_results_id"));

                    // Checked only when the sample operation changes, which is enough because each
                    // sample operation belongs to one sample analysis.
                    if ((lastSampleAnalysisResults == null) || (sampleAnalysisResultsId != lastSampleAnalysisResults.DatabaseId))
                    {
                        lastSampleAnalysisResults = new SampleAnalysisResults { DatabaseId = sampleAnalysisResultsId };

                        Solution sample;
                        if (fullResults == false)
                        {
                            sample = new Sample
                            {
                                Name = reader.GetString(reader.GetOrdinal("sample_name"))
                            };
                        }
                        else
                        {
                            // Full mode reads the sample and its standard concentration through
                            // ToutatisDatabaseHelper; light mode keeps only the name.
                            sample = ToutatisDatabaseHelper.GetSolution(reader, "sample", "std_concentration");
                        }

                        lastSampleAnalysisResults.Solution = sample;

                        // Result Header

                        int toutatisId = reader.GetInt32(reader.GetOrdinal("toutatis_results_id"));

                        // A header is created and added once per id, so listOfResults follows the
                        // descending header order of SqlOrderByQuery.
                        if ((lastResult == null) || (toutatisId != lastResult.DatabaseId))
                        {
                            ResultType type = (ResultType)reader.GetInt32(reader.GetOrdinal("toutatis_result_type"));

                            lastResult = new ToutatisResult()
                            {
                                Type = type,
                                DatabaseId = reader.GetInt32(reader.GetOrdinal("toutatis_results_id")),
                                Date = reader.GetDateTime(reader.GetOrdinal("date")),
                                User = (fullResults == true) ? new User(reader.GetString(reader.GetOrdinal("user_name"))) : null,
                                ApplicationName = reader.GetString(reader.GetOrdinal("application_name")),
                                ApplicationId = (fullResults == true) ? reader.GetInt32(reader.GetOrdinal("application_id")) : 0
                            };

                            // Left unset when NULL, matching the save path where 0 means no blank.
                            if ((fullResults == true) && (reader.IsDBNull(
                                                              reader.GetOrdinal("fk_blank_toutatis_result_id")) == false))
                            {
                                lastResult.BlankDatabaseId = reader.GetInt32(reader.GetOrdinal("fk_blank_toutatis_result_id"));
                            }

                            listOfResults.Add(lastResult);
                        }

                        // Sample Analysis Results
                        // Rejected
                        bool isRejected = reader.GetBoolean(reader.GetOrdinal("is_rejected"));
                        // Rejected and final are taken from the first row of each sample analysis.
                        lastSampleAnalysisResults.Rejected = isRejected;

                        // Final
                        bool IsFinal = reader.GetBoolean(reader.GetOrdinal("is_final"));
                        // Non-final analyses are added as replicates; a final one replaces
                        // AnalysisResults.Final, so with several finals the last one read wins.
                        if (IsFinal == false)
                        {
                            lastResult.AnalysisResults.Add(lastSampleAnalysisResults);
                        }
                        else
                        {
                            lastResult.AnalysisResults.Final = lastSampleAnalysisResults;
                        }
                    }

                    // Add the new sample operation results to the current sample analysis results
                    lastSampleAnalysisResults.Add(lastSampleOperationResult);
                }


                // Add the current operation result to the previous sampleoperationResult
                lastSampleOperationResult.Add(result);
            }

            // The reader was created inside the command's using block, so it is closed explicitly
            // here.
            reader.Close();
            return listOfResults;
        }

        /// <summary>
        /// Always starts with WHERE and the result type clause, and appends AND terms for the rest.
        /// Example: result type 2, light mode, all dates and operator a'b give "WHERE
        /// toutatis_result_type = 2 AND is_final=1 AND user_name = 'a''b'".
        /// </summary>
        private static string GetFilterSqlQuery(FilterInformation filter, bool fullResults, ILogger logger)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("WHERE");
            sb.Append(" toutatis_result_type = ");
            sb.Append((int)filter.ResultType);

            if (fullResults == false)
            {
                sb.Append(" AND is_final=1");
            }

            // Dates use the sortable "s" format (yyyy-MM-ddTHH:mm:ss). The range is half-open:
            // DateFrom is included and DateTo excluded.
            if (filter.DateFilterType != DateFilterType.All)
            {
                sb.Append(" AND date >= '");
                sb.Append(filter.DateFrom.ToString("s", CultureInfo.InvariantCulture));
                sb.Append("' AND date < '");
                sb.Append(filter.DateTo.ToString("s", CultureInfo.InvariantCulture));
                sb.Append("'");
            }

            // An empty name means no operator filter; text values are embedded as quoted literals
            // after escaping.
            if (filter.OperatorName != string.Empty)
            {
                sb.Append(" AND user_name = '");
                sb.Append(EscapeSqlLiteral(filter.OperatorName));
                sb.Append("'");
            }

            if (filter.ApplicationName != string.Empty)
            {
                sb.Append(" AND application_name = '");
                sb.Append(EscapeSqlLiteral(filter.ApplicationName));
                sb.Append("'");
            }

            string query = sb.ToString();
            logger.Log(LoggerSeverity.Information, "DATABASE", "{0}.GetFilterSqlQuery: query= {1}", ClassName, query);
            return query;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL literal; null is
        /// returned unchanged.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return (value == null) ? null : value.Replace("'", "''");
        }
    }
}
