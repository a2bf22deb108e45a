/*
 * Stores one sample analysis. Each replicate, and then the final result, becomes a row in
 * tbl_sample_analysis_results tied to a parent results id. Each new row's id is then passed to
 * SampleOperationResultsDao to store that row's operation results. All rows go through a single
 * updatable result set opened in table-direct mode on the caller's connection. The first failed
 * insert or child save stops the work and returns false, and rows inserted before it are not
 * removed here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    internal class SampleAnalysisResultsDao
    {
        public static bool CreateSampleAnalysisResultsCollection(int idToutatisResults,
                                                                 IEnumerable<SampleAnalysisResults>
                                                                     sampleAnalysisResultsReplicates,
                                                                 SampleAnalysisResults sampleAnalysisResultsFinal,
                                                                 ResultType resultType, SqlCeConnection connection)
        {
            // Only the final result is checked for null; a null replicate sequence fails at the
            // foreach with a NullReferenceException.
            if (sampleAnalysisResultsFinal == null)
                throw new ArgumentNullException("sampleAnalysisResultsFinal");

            //Open Resultset
            SqlCeCommand command = new SqlCeCommand("tbl_sample_analysis_results", connection)
                                       {
                                           CommandType = CommandType.TableDirect
                                       };
            using (SqlCeResultSet resultSet = command.ExecuteResultSet(ResultSetOptions.Scrollable | ResultSetOptions.Updatable))
            {
                // The command is disposed here while the result set it produced is still used for
                // every insert below.
                command.Dispose();

                foreach (SampleAnalysisResults sampleAnalysisResult in sampleAnalysisResultsReplicates)
                {
                    // Replicates are written in enumeration order with is_final false, all before
                    // the final row.
                    if (!SaveSampleAnalysisResults(resultSet, idToutatisResults, sampleAnalysisResult, false,
                                                    resultType,
                                                    connection))
                        return false;
                }

                // The final result is written last with is_final true, so each successful call
                // adds exactly one final row for the parent id.
                return SaveSampleAnalysisResults(resultSet, idToutatisResults, sampleAnalysisResultsFinal, true,
                                                  resultType, connection);
            }
        }

        private static bool SaveSampleAnalysisResults(SqlCeResultSet resultSet, int idToutatisResults,
                                                      SampleAnalysisResults sampleAnalysisResults, bool isFinal,
                                                      ResultType resultType, SqlCeConnection connection)
        {
            SqlCeUpdatableRecord updatableRecord = resultSet.CreateRecord();
            updatableRecord.SetInt32(updatableRecord.GetOrdinal("fk_toutatis_results_id"), idToutatisResults);
            updatableRecord.SetBoolean(updatableRecord.GetOrdinal("is_final"), isFinal);
            updatableRecord.SetBoolean(updatableRecord.GetOrdinal("is_rejected"), sampleAnalysisResults.Rejected);
            // The helper writes the replicate's Solution into the record under the sample and
            // std_concentration column names.
            ToutatisDatabaseHelper.SetSample(updatableRecord, "sample", "std_concentration", sampleAnalysisResults.Solution);
            if (!ToutatisDatabaseHelper.Insert(resultSet, updatableRecord))
            {
                return false;
            }

            // The key of the row just inserted is read back from the result set and becomes the
            // parent id for that analysis's operation results.
            int idSampleAnalysisResults =
                resultSet.GetInt32(resultSet.GetOrdinal("sample_analysis_results_id"));
            return SampleOperationResultsDao.CreateSampleOperationResultsCollection(idSampleAnalysisResults,
                                                                                    sampleAnalysisResults,
                                                                                    resultType, connection);
        }
    }
}
