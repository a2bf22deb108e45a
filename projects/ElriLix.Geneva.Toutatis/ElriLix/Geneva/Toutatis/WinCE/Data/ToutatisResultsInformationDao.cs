using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    internal class ToutatisResultsInformationDao
    {
        #region Table properties
        /// <summary>
        /// Used internally to have properties of different tables for the 2 dedicated methods
        /// </summary>
        internal struct TableProperty
        {
            internal String TableName;
            internal String NameColumnName;
            internal String IdColumnName;
        }

        /// <summary>
        /// Provides table names and columns names to be used with the other dedicated 2 other methods
        /// </summary>
        /// <param name="tableInfoType">Table type : Application, User, Electrode, Titrant</param>
        /// <returns>Required table configuration</returns>
        private static TableProperty GetTableProperty(TableInfoType tableInfoType)
        {
            var tableProperty = new TableProperty();
            switch (tableInfoType)
            {
                case TableInfoType.Application:
                    tableProperty.TableName = "tbl_application_info";
                    tableProperty.NameColumnName = "application_name";
                    tableProperty.IdColumnName = "application_info_id";
                    break;
                case TableInfoType.User:
                    tableProperty.TableName = "tbl_user_info";
                    tableProperty.NameColumnName = "user_name";
                    tableProperty.IdColumnName = "user_info_id";
                    break;
                case TableInfoType.Titrant:
                    tableProperty.TableName = "tbl_titrant_info";
                    tableProperty.NameColumnName = "titrant_unique_name";
                    tableProperty.IdColumnName = "titrant_info_id";
                    break;
                case TableInfoType.Electrode:
                    tableProperty.TableName = "tbl_electrode_info";
                    tableProperty.NameColumnName = "electrode_name";
                    tableProperty.IdColumnName = "electrode_info_id";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("tableInfoType");
            }
            return tableProperty;
        }
        #endregion
        #region Raw data access
        /// <summary>
        /// Creates a new record in a specific table of "Toutatis_SampleOperationResultList.sdf" database
        /// </summary>
        /// <param name="tableInfoType">Table type : Application, User</param>
        /// <param name="name">The new name to insert in database</param>
        /// <param name="connection"> </param>
        /// <returns>Identifier of inserted record, or "int.MinValue" if there is no data available</returns>
        public static int CreateRecordInTableInfo(TableInfoType tableInfoType, string name, SqlCeConnection connection)
        {
            var tableProperty = GetTableProperty(tableInfoType);

            using (var command = new SqlCeCommand(tableProperty.TableName, connection)
            {
                CommandType = CommandType.TableDirect
            })
            using (var resultSetView = command.ExecuteResultSet(ResultSetOptions.Updatable | ResultSetOptions.Scrollable))
            {
                var existingId = GetIdByName(tableInfoType, name, connection);

                // If application exists
                if (existingId != int.MinValue)
                {
                    return existingId;
                }
                
                var resultSetRecord = resultSetView.CreateRecord();
                resultSetRecord.SetString(resultSetRecord.GetOrdinal(tableProperty.NameColumnName), name);
                if (!ToutatisDatabaseHelper.Insert(resultSetView, resultSetRecord))
                {
                    return int.MinValue;
                }
                return resultSetView.GetInt32(resultSetView.GetOrdinal(tableProperty.IdColumnName));
            }
        }

        /// <summary>
        /// Checks if a name already exists in database
        /// </summary>
        /// <param name="tableInfoType">Table type : Application, User</param>
        /// <param name="name">The name to find in database</param>
        /// <param name="connection"></param>
        /// <returns>Record Id if the record exists, or "int.MinValue" if there is no data available</returns>
        public static int GetIdByName(TableInfoType tableInfoType, string name, SqlCeConnection connection)
        {
            var tableProperty = GetTableProperty(tableInfoType);

            // Search application info id
            var sqlRequest = "SELECT * FROM " + tableProperty.TableName + " WHERE " + tableProperty.NameColumnName + "=@name";

            using (var command = new SqlCeCommand(sqlRequest, connection))
            {
                command.Parameters.AddWithValue("@name", name ?? string.Empty);
                using (var resultSet = command.ExecuteReader(CommandBehavior.SingleResult))
                // If application exists
                if (resultSet.Read())
                {
                    return resultSet.GetInt32(resultSet.GetOrdinal(tableProperty.IdColumnName));
                }
            }

            // The record does not exists in database
            return int.MinValue;
        }

        #endregion

        #region "Clean tables" methods

        /// <summary>
        /// Deletes records of the Toutatis information tables if they are not used in "Toutatis_SampleOperationResultList.sdf"
        /// </summary>
        /// <param name="connection">Connection used</param>
        /// <param name="logger">Logger used</param>
        public static void CleanTables(SqlCeConnection connection, ILogger logger)
        {
            var startTime = Environment.TickCount;

            // Clean tbl_application_info
            using (var command = new SqlCeCommand("DELETE FROM tbl_application_info WHERE application_info_id NOT IN (SELECT distinct fk_application_info_id FROM tbl_toutatis_results)", connection))
            {
                command.ExecuteNonQuery();
            }

            // Clean tbl_user_info
            using (var command = new SqlCeCommand("DELETE FROM tbl_user_info WHERE user_info_id NOT IN (SELECT distinct fk_user_info_id FROM tbl_toutatis_results)", connection))
            {
                command.ExecuteNonQuery();
            }

            // Clean tbl_titrant_info
            using (var command = new SqlCeCommand("DELETE FROM tbl_titrant_info WHERE titrant_info_id NOT IN (SELECT distinct fk_titrant_info_id FROM tbl_sample_operation_results)", connection))
            {
                command.ExecuteNonQuery();
            }

            // Clean tbl_electrode_info
            using (var command = new SqlCeCommand("DELETE FROM tbl_electrode_info WHERE electrode_info_id NOT IN (SELECT distinct fk_electrode_info_id FROM tbl_sample_operation_results)", connection))
            {
                command.ExecuteNonQuery();
            }

            logger.Log(LoggerSeverity.Debug, string.Format("CleanTable duration:{0}ms", Environment.TickCount - startTime), "DATABASE");
        }

        #endregion

        #region Specific methods to tbl_titrant_info
        /// <summary>
        /// Creates a new record in tbl_titrant_info of "Toutatis_SampleOperationResultList.sdf" database
        /// </summary>
        /// <param name="tableInfoType">Table type : Titrant</param>
        /// <param name="titrant">Titrant information</param>
        /// <param name="titer">Titer information</param>
        /// <param name="calibrationDate">Calibration date associated to <see cref="titrant"/></param>
        /// <param name="resultType"> </param>
        /// <param name="connection"> </param>
        /// <returns>Identifier of inserted record, or "int.MinValue" if there is no data available</returns>
        public static int CreateRecordInTitrantInfo(TableInfoType tableInfoType, TitrantBase titrant, Titer titer, DateTime? calibrationDate, ResultType resultType, SqlCeConnection connection)
        {
            var tableProperty = GetTableProperty(tableInfoType);

            var titrantUniqueName = GetTitrantUniqueName(titrant);


            // if titrant exist, check titer modification
            var titrantInfoId = GetIdByName(tableInfoType, titrantUniqueName, connection);
            if (titrantInfoId != int.MinValue)

            {
                var sqlRequest = "SELECT titrant_info_id, titrant_value FROM " + tableProperty.TableName + " WHERE titrant_unique_name=@titrantUniqueName";
                using (var command = new SqlCeCommand(sqlRequest, connection))
                {
                    command.Parameters.AddWithValue("@titrantUniqueName", titrantUniqueName ?? string.Empty);
                    using (var reader = command.ExecuteReader())
                    while (reader.Read())
                    {
                        var titrantValue = reader.GetDouble(reader.GetOrdinal("titrant_value"));
                        if (Math.Abs((titrantValue - titer.Value)) <= double.Epsilon && resultType != ResultType.TitrantCalibration)
                        {
                            return reader.GetInt32(reader.GetOrdinal("titrant_info_id"));
                        }
                    }
                }
            }

            using (var command = new SqlCeCommand(tableProperty.TableName, connection) { CommandType = CommandType.TableDirect })
            using (var resultSet = command.ExecuteResultSet(ResultSetOptions.Updatable | ResultSetOptions.Scrollable))
            {

                var resultSetRecord = resultSet.CreateRecord();
                resultSetRecord.SetString(resultSetRecord.GetOrdinal(tableProperty.NameColumnName), titrantUniqueName);
                resultSetRecord.SetString(resultSetRecord.GetOrdinal("titrant_nominal_name"), titrant.SolutionName);

                ToutatisDatabaseHelper.SetMeasurementMagnitude(resultSetRecord, "titrant_nominal", titrant.NominalConcentration);
                ToutatisDatabaseHelper.SetTiterMagnitude(resultSetRecord, "titrant", titer);
                resultSetRecord.SetSqlDateTime(resultSetRecord.GetOrdinal("titrant_calibration_date"),
                    calibrationDate.HasValue ? calibrationDate.Value : System.Data.SqlTypes.SqlDateTime.Null);

                if (!ToutatisDatabaseHelper.Insert(resultSet, resultSetRecord))
                {
                    return int.MinValue;
                }
                return resultSet.GetInt32(resultSet.GetOrdinal(tableProperty.IdColumnName));
            }
        }
        /// <summary>
        /// Get the titrant unique name (based on titrant volume) 
        /// </summary>>
        /// <param name="titrant">Titrant information</param>
        /// <returns>string composed by: TitrantSolutionName_ConcentrationVolume_QualityUnit</returns>
        public static string GetTitrantUniqueName(TitrantBase titrant)
        {
            if (titrant == null || titrant.SolutionName == null || titrant.NominalConcentration == null)
            {
                return null;
            }
            return string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}", titrant.SolutionName, titrant.NominalConcentration.Value, titrant.NominalConcentration.Unit.GetDescription());
        }

        /// <summary>
        /// Get the titrant displayed name (used in screens)
        /// </summary>
        /// <param name="titrantUniqueName">string composed by: TitrantSolutionName_ConcentrationVolume_QualityUnit</param>
        /// <returns>string composed by: TitrantSolutionName ConcentrationVolume QualityUnit</returns>
        public static string GetTitrantDisplayedName(string titrantUniqueName)
        {
            var data = Regex.Split(titrantUniqueName, "_");
            return string.Format(CultureInfo.CurrentCulture, "{0} {1} {2}", data[0], data[1], data[2]);
        }

        #endregion
    }
}
