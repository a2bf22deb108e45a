/*
 * Writes a set of sample operation results into the tbl_sample_operation_results table, each row
 * linked to one sample analysis result id. For every entry it first makes sure the electrode and,
 * where present, the titrant have info records, through ToutatisResultsInformationDao. It then
 * inserts the row and passes the new row's id to OperationResultDao to store the entry's nested
 * operation results. All work runs on the caller's open connection.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    internal class SampleOperationResultsDao
    {
        /// <summary>
        /// Returns true only when every entry and its children are stored, and also when results is
        /// empty. On the first failure it returns false at once; rows inserted on earlier passes
        /// are not removed here.
        /// </summary>
        public static bool CreateSampleOperationResultsCollection(int idSar, IEnumerable<SampleOperationResults> results, ResultType resultType, SqlCeConnection connection)
        {
            // TableDirect opens the table itself, and the updatable result set lets new records be
            // inserted and then read back in the same pass.
            using (SqlCeCommand command = new SqlCeCommand("tbl_sample_operation_results", connection) { CommandType = System.Data.CommandType.TableDirect })
            using (SqlCeResultSet resultSet = command.ExecuteResultSet(ResultSetOptions.Scrollable | ResultSetOptions.Updatable))
            {
                foreach (var operationResults in results)
                {
                    SqlCeUpdatableRecord record = resultSet.CreateRecord();

                    record.SetInt32(record.GetOrdinal("fk_sample_analysis_results_id"), idSar);
                    record.SetDateTime(record.GetOrdinal("date_time"), operationResults.Date);

                    int electrodeId = ToutatisResultsInformationDao.CreateRecordInTableInfo(TableInfoType.Electrode, operationResults.ElectrodeName, connection);

                    // int.MinValue is the failure value from the info lookup, so the entry is
                    // abandoned before its row is inserted.
                    if (electrodeId == int.MinValue)
                    {
                        return false;
                    }

                    record.SetInt32(record.GetOrdinal("fk_electrode_info_id"), electrodeId);

                    string titrantName = ToutatisResultsInformationDao.GetTitrantUniqueName(operationResults.Titrant);

                    // When no unique titrant name is found, the titrant foreign key is left unset
                    // and the row is still inserted.
                    if (titrantName != null)
                    {
                        DateTime? titerDate = null;

                        // A titer date is recorded only for titrant calibration results, where the
                        // operation date becomes the date of the titer; for all other result types
                        // it stays null.
                        if (resultType == ResultType.TitrantCalibration)
                        {
                            titerDate = operationResults.Date;
                        }

                        int titrantId = ToutatisResultsInformationDao.CreateRecordInTitrantInfo(TableInfoType.Titrant, operationResults.Titrant, operationResults.Titrant.Titer, titerDate, resultType, connection);

                        if (titrantId == int.MinValue)
                        {
                            return false;
                        }

                        record.SetInt32(record.GetOrdinal("fk_titrant_info_id"), titrantId);
                    }

                    if (!ToutatisDatabaseHelper.Insert(resultSet, record))
                    {
                        return false;
                    }

                    // The generated id is read from the result set's current row after the insert
                    // succeeds; the nested operation results need it as their parent key.
                    int sampleOperationResultId = resultSet.GetInt32(resultSet.GetOrdinal("sample_operation_results_id"));

                    if (!OperationResultDao.CreateOperationResultCollection(sampleOperationResultId, operationResults, connection))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
