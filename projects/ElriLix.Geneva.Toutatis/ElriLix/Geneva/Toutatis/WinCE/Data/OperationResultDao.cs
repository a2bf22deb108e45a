/*
 * Saves the results of one sample operation. Each result becomes a tbl_operation_result row linked
 * through idSor, and equivalence point, volume calibration and equation results also get a child
 * row in their own table, keyed by the parent row's generated id. Parent rows go through one
 * updatable result set that stays open for the whole loop, while each child row opens its own
 * result set on its table. ToutatisDatabaseHelper turns measurements, volumes, temperatures and
 * durations into column values.
 */
using System.Collections.Generic;
using System.Data.SqlServerCe;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    internal class OperationResultDao
    {
        /// <summary>
        /// Returns true once every result and its child row are stored; an empty sequence writes
        /// nothing and also gives true. The first failed insert returns false at once: rows this
        /// call already inserted are not removed here, and the remaining results are not written.
        /// </summary>
        public static bool CreateOperationResultCollection(int idSor, IEnumerable<OperationResult> results, SqlCeConnection connection)
        {
            using (var resultCommand = new SqlCeCommand("tbl_operation_result", connection) { CommandType = System.Data.CommandType.TableDirect })
            using (var resultSet = resultCommand.ExecuteResultSet(ResultSetOptions.Updatable | ResultSetOptions.Scrollable))
            {
                foreach (var result in results)
                {
                    var resultRecord = resultSet.CreateRecord();

                    resultRecord.SetInt32(resultRecord.GetOrdinal("fk_sample_operation_results_id"), idSor);
                    ToutatisDatabaseHelper.SetMeasurementMagnitude(resultRecord, "result", result.Result);
                    ToutatisDatabaseHelper.SetTemperature(resultRecord, "temperature", result.Temperature);
                    ToutatisDatabaseHelper.SetDuration(resultRecord, "duration", result.Duration);
                    resultRecord.SetInt32(resultRecord.GetOrdinal("alarms"), (int)result.Alarms);
                    resultRecord.SetString(resultRecord.GetOrdinal("operation_name"), result.Name);
                    // standard_deviation is set only when a value exists; otherwise the column is
                    // left unset in the record.
                    if (result.StandardDeviation != null)
                    {
                        resultRecord.SetDouble(resultRecord.GetOrdinal("standard_deviation"), result.StandardDeviation.Value);
                    }

                    // Conductivity measurement parameters are written only for conductivity
                    // results.
                    if (result.Result is Conductivity)
                    {
                        ToutatisDatabaseHelper.SetConductivityMeasurementParameters(resultRecord, result);
                    }

                    if (!ToutatisDatabaseHelper.Insert(resultSet, resultRecord))
                    {
                        return false;
                    }

                    // After Insert succeeds, reads the generated id of the new row from the result
                    // set, using the ordinal from a record of the same table; the child rows below
                    // use it as their key.
                    var resultId = resultSet.GetInt32(resultRecord.GetOrdinal("operation_result_id"));

                    // If the operation is an equivalence point, we must also save an titration result.
                    var equivalencePoint = result as EquivalencePointResult;
                    if (equivalencePoint != null)
                    {
                        // Each equivalence point gets one tbl_titration_result row, and the table
                        // is opened anew for every such result.
                        using (var titrationResultCommand = new SqlCeCommand("tbl_titration_result", connection) { CommandType = System.Data.CommandType.TableDirect })
                        using (var titrationResultSet = titrationResultCommand.ExecuteResultSet(ResultSetOptions.Updatable))
                        {
                            var titrationResultRecord = titrationResultSet.CreateRecord();

                            titrationResultRecord.SetInt32(titrationResultRecord.GetOrdinal("fk_titration_operation_result_id"), resultId);
                            ToutatisDatabaseHelper.SetVolume(titrationResultRecord, "ep_volume", equivalencePoint.EquivalencePoint.Volume);
                            ToutatisDatabaseHelper.SetTemperature(titrationResultRecord, "ep_temperature", equivalencePoint.EquivalencePoint.Temperature);
                            ToutatisDatabaseHelper.SetDuration(titrationResultRecord, "ep_duration", equivalencePoint.EquivalencePoint.Time);
                            ToutatisDatabaseHelper.SetMeasurementMagnitude(titrationResultRecord, "ep_ordinate", equivalencePoint.EquivalencePoint.Ordinate);
                            titrationResultRecord.SetInt32(titrationResultRecord.GetOrdinal("ep_status"), (int)equivalencePoint.EquivalencePoint.Status);

                            if (!ToutatisDatabaseHelper.Insert(titrationResultSet, titrationResultRecord))
                            {
                                return false;
                            }
                        }
                    }

                    // Only solution_type is stored, because from schema version 5 on the volume
                    // calibration table holds only its key and this column.
                    var volumeCalibration = result as VolumeCalibrationResult;
                    if (volumeCalibration != null)
                    {
                        using (var volumeCalibrationCommand = new SqlCeCommand("tbl_volume_calibration_result", connection) { CommandType = System.Data.CommandType.TableDirect })
                        using (var volumeCalibrationSet = volumeCalibrationCommand.ExecuteResultSet(ResultSetOptions.Updatable))
                        {
                            var volumeCalibrationRecord = volumeCalibrationSet.CreateRecord();

                            volumeCalibrationRecord.SetInt32(volumeCalibrationRecord.GetOrdinal("fk_volume_calibration_operation_result_id"), resultId);
                            volumeCalibrationRecord.SetInt32(volumeCalibrationRecord.GetOrdinal("solution_type"), (int)volumeCalibration.SolutionType);
                            if (!ToutatisDatabaseHelper.Insert(volumeCalibrationSet, volumeCalibrationRecord))
                            {
                                return false;
                            }
                        }
                    }

                    // The child row stores the unit string of the equation result, keyed by the
                    // parent row's id.
                    var equationResult = result as EquationResult;
                    if (equationResult != null)
                    {
                        using (var equationResultCommand = new SqlCeCommand("tbl_equation_result", connection) { CommandType = System.Data.CommandType.TableDirect })
                        using (var equationResultSet = equationResultCommand.ExecuteResultSet(ResultSetOptions.Updatable))
                        {
                            var equationResultRecord = equationResultSet.CreateRecord();

                            equationResultRecord.SetInt32(equationResultRecord.GetOrdinal("fk_equation_operation_result_id"), resultId);
                            equationResultRecord.SetString(equationResultRecord.GetOrdinal("equation_unit"), equationResult.Result.Unit);

                            if (!ToutatisDatabaseHelper.Insert(equationResultSet, equationResultRecord))
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }
    }
}
