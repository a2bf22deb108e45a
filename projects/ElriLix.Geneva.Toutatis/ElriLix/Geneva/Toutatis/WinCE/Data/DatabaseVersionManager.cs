/*
 * Creates the SQL Server CE database file when it is absent and brings its schema up to the newest
 * version one step at a time. The stored version is kept in tbl_version: GetVersion reads it and
 * treats a missing table as version 0, and SetVersion overwrites it. UpdateDatabaseToLastVersion
 * loops, re-reading the version after each step and running the matching case, until the stored
 * value reaches DatabaseLastVersion. Each case makes one step's schema changes and records the
 * next version only at its end, so a run stopped by an exception starts again, next time, from the
 * step whose version was not yet recorded.
 */
using System;
using System.Data.SqlServerCe;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class DatabaseVersionManager : IDatabaseVersionManager
    {
        private const string LogCategory = "DATABASE";
        private readonly ILogger _logger;
        /// <summary>
        /// The loop stops only when the stored version equals this value. Adding a step therefore
        /// means adding a case that records the new number and raising this constant to it.
        /// </summary>
        private const int DatabaseLastVersion = 7;
        /// <summary>
        /// Value GetVersion reports when tbl_version does not exist; it selects the case that
        /// builds the first schema.
        /// </summary>
        private const int DatabaseInitialVersion = 0;
        /// <summary>
        /// GetManifestResourceStream looks the embedded script up by this exact name.
        /// </summary>
        private const string InitialTablesResourceName = "ElriLix.Geneva.Toutatis.WinCE.Data.ToutatisDatabase.sql";

        public DatabaseVersionManager(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Version read at the start of the current loop step; after a successful run it holds
        /// DatabaseLastVersion.
        /// </summary>
        public int Version { get; private set; }

        /// <summary>
        /// Returns true when the database ends at DatabaseLastVersion, including when it is already
        /// there and no step runs. Returns false for a stored version that no case handles, or
        /// after a SqlCeException; in that case the steps finished before the error stay applied
        /// and recorded.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Database versionning is complex")]
        public bool UpdateDatabaseToLastVersion()
        {
            try
            {
                // Only a missing file leads to creation. CreateDatabase makes an empty database,
                // which GetVersion then reports as version 0.
                if (!File.Exists(Path.Combine(PathParameters.ToutatisDatabaseFolder, PathParameters.ToutatisDatabaseFileName)))
                {
                    Directory.CreateDirectory(PathParameters.ToutatisDatabaseFolder);
                    using (var engine = new SqlCeEngine(ToutatisDatabaseHelper.ConnectionString))
                    {
                        engine.CreateDatabase();
                    }
                }

                using (var connection = new SqlCeConnection(ToutatisDatabaseHelper.ConnectionString))
                {
                    connection.Open();
                    // The version is read again from the table on every pass, not counted in
                    // memory, so each case must call SetVersion or the loop repeats the same case
                    // forever. Example: a stored 4 runs case 4, which records 5; then case 5
                    // records 6, case 6 records 7, and the loop ends.
                    while ((Version = GetVersion(connection)) != DatabaseLastVersion)
                    {
                        switch (Version)
                        {
                            case DatabaseInitialVersion:
                                // Builds the base tables. CreateInitialTables skips this when
                                // tbl_application already exists, such as in a database that has
                                // tables but no tbl_version.
                                CreateInitialTables(connection);
                                using (var command = new SqlCeCommand("CREATE TABLE [tbl_version]([version] int)", connection) { CommandType = System.Data.CommandType.Text })
                                {
                                    command.ExecuteNonQuery();
                                }
                                // SetVersion is an UPDATE and inserts nothing, so the table needs
                                // this one row first; SetVersion(connection, 1) replaces the -1
                                // right away.
                                using (var command = new SqlCeCommand("INSERT INTO tbl_version VALUES(-1)", connection) { CommandType = System.Data.CommandType.Text })
                                {
                                    command.ExecuteNonQuery();
                                }
                                SetVersion(connection, 1);
                                break;
                            case 1:
                                // Makes titrant_calibration_date accept NULL.
                                using (var command = new SqlCeCommand("ALTER TABLE tbl_titrant_info ALTER COLUMN titrant_calibration_date datetime NULL ", connection) { CommandType = System.Data.CommandType.Text })
                                {
                                    command.ExecuteNonQuery();
                                }
                                SetVersion(connection, 2);
                                break;
                            case 2:
                                // Creates the volume calibration table with at most one row per
                                // operation result. The next three commands make its only key
                                // column the primary key, a unique index and a foreign key to
                                // tbl_operation_result, and ON DELETE CASCADE removes the row
                                // together with its operation result.
                                using (var command = new SqlCeCommand("CREATE TABLE [tbl_volume_calibration_result] ([fk_volume_calibration_operation_result_id] int NOT NULL, [solution_concentration_value] float NULL, [solution_concentration_unit] int NULL, [solution_concentration_resolution] int NULL, [solution_type] int NULL);", connection) { CommandType = System.Data.CommandType.Text })
                                {
                                    command.ExecuteNonQuery();
                                }
                                using (var command = new SqlCeCommand("ALTER TABLE [tbl_volume_calibration_result] ADD CONSTRAINT [PK_tbl_volume_calibration_result] PRIMARY KEY ([fk_volume_calibration_operation_result_id]);", connection) { CommandType = System.Data.CommandType.Text })
                                {
                                    command.ExecuteNonQuery();
                                }
                                using (var command = new SqlCeCommand("CREATE UNIQUE INDEX [UQ__tbl_volume_calibration_result__000000000000839F] ON [tbl_volume_calibration_result] ([fk_volume_calibration_operation_result_id] ASC);", connection) { CommandType = System.Data.CommandType.Text })
                                {
                                    command.ExecuteNonQuery();
                                }
                                using (var command = new SqlCeCommand("ALTER TABLE [tbl_volume_calibration_result] ADD CONSTRAINT [OperationResult_VolumeCalibration] FOREIGN KEY ([fk_volume_calibration_operation_result_id]) REFERENCES [tbl_operation_result]([operation_result_id]) ON DELETE CASCADE ON UPDATE NO ACTION;", connection) { CommandType = System.Data.CommandType.Text })
                                {
                                    command.ExecuteNonQuery();
                                }
                                SetVersion(connection, 3);
                                break;
                            case 3:
                                // NOT NULL together with DEFAULT '0' lets the column be added to a
                                // table that already has rows; those rows receive 0.
                                using (var command = new SqlCeCommand("ALTER TABLE tbl_sample_analysis_results ADD is_rejected bit NOT NULL DEFAULT '0'", connection) { CommandType = System.Data.CommandType.Text })
                                {
                                    command.ExecuteNonQuery();
                                }
                                SetVersion(connection, 4);
                                break;
                            case 4:
                                // Adds the three std_concentration columns to sample analysis
                                // results, then drops the solution concentration columns created
                                // in case 2. This leaves the volume calibration table with its
                                // key, solution_type and no other columns.
                                using (var command = new SqlCeCommand("ALTER TABLE tbl_sample_analysis_results ADD std_concentration_value float NULL, std_concentration_unit int NULL, std_concentration_resolution int NULL", connection) { CommandType = System.Data.CommandType.Text })
                                {
                                    command.ExecuteNonQuery();
                                }
                                using (var command = new SqlCeCommand("ALTER TABLE tbl_volume_calibration_result DROP COLUMN solution_concentration_value", connection) { CommandType = System.Data.CommandType.Text })
                                {
                                    command.ExecuteNonQuery();
                                }
                                using (var command = new SqlCeCommand("ALTER TABLE tbl_volume_calibration_result DROP COLUMN solution_concentration_unit", connection) { CommandType = System.Data.CommandType.Text })
                                {
                                    command.ExecuteNonQuery();
                                }
                                using (var command = new SqlCeCommand("ALTER TABLE tbl_volume_calibration_result DROP COLUMN solution_concentration_resolution", connection) { CommandType = System.Data.CommandType.Text })
                                {
                                    command.ExecuteNonQuery();
                                }
                                SetVersion(connection, 5);
                                break;
                            case 5:
                                // Adds three nullable columns to tbl_operation_result, so existing
                                // rows stay valid with NULL in them.
                                using (var command = new SqlCeCommand("ALTER TABLE tbl_operation_result ADD compensationtype ntext NULL, referencetemperature float NULL, temperaturecoefficient float NULL", connection) { CommandType = System.Data.CommandType.Text })
                                {
                                    command.ExecuteNonQuery();
                                }
                                SetVersion(connection, 6);
                                break;
                            case 6:
                                // Checks each syringe table in INFORMATION_SCHEMA before creating
                                // it, so this step can run again after a partial failure, or on a
                                // database that already has some of these tables, without a CREATE
                                // error. Version 7 is recorded only after all three tables exist.
                                int count6A;
                                using (var command6A = new SqlCeCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'tbl_syringe_results'", connection))
                                {
                                    count6A = (int)command6A.ExecuteScalar();
                                }

                                if (count6A != 1)
                                {
                                    using (var command = new SqlCeCommand("CREATE TABLE [tbl_syringe_results] ( [Result_id] int NOT NULL IDENTITY(1,1), [date] datetime NOT NULL, [syringe_type] int NOT NULL, [No.of_volumes] int NOT NULL, [status] int NOT NULL);", connection) { CommandType = System.Data.CommandType.Text })
                                    {
                                        command.ExecuteNonQuery();
                                    }
                                    using (var command = new SqlCeCommand("ALTER TABLE [tbl_syringe_results] ADD PRIMARY KEY ([Result_id]);", connection) { CommandType = System.Data.CommandType.Text })
                                    {
                                        command.ExecuteNonQuery();
                                    }
                                }

                                int count6B;
                                using (var command6B = new SqlCeCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'tbl_syringe_verification_results'", connection))
                                {
                                    count6B = (int)command6B.ExecuteScalar();
                                }

                                if (count6B != 1)
                                {
                                    using (var command = new SqlCeCommand("CREATE TABLE [tbl_syringe_verification_results] ([syringe_results_Id] int NOT NULL IDENTITY(1,1), [date] datetime NOT NULL, [target_volume] float NOT NULL, [average_measurement] float NOT NULL, [average_sys_error_per] float NOT NULL, [average_sys_error_uL] float NOT NULL, [random_error_uL] float NOT NULL, [random_error_per] float NOT NULL, [status] int NOT NULL, [fk_Result_id] int NOT NULL, [syringe_type] int NOT NULL, [operator] nvarchar(50) NOT NULL, [syringe_volume] nvarchar(50) NOT NULL, [room_temp] nvarchar(50) NOT NULL, [barometric_pressure] nvarchar(50) NOT NULL, [room_humidity] nvarchar(50) NOT NULL);", connection) { CommandType = System.Data.CommandType.Text })
                                    {
                                        command.ExecuteNonQuery();
                                    }
                                    using (var command = new SqlCeCommand("ALTER TABLE [tbl_syringe_verification_results] ADD PRIMARY KEY ([syringe_results_Id]);", connection) { CommandType = System.Data.CommandType.Text })
                                    {
                                        command.ExecuteNonQuery();
                                    }
                                }

                                int count6C;
                                using (var command6C = new SqlCeCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'tbl_syringe_verification_replicatedata'", connection))
                                {
                                    count6C = (int)command6C.ExecuteScalar();
                                }
                                if (count6C != 1)
                                {
                                    using (var command = new SqlCeCommand("CREATE TABLE [tbl_syringe_verification_replicatedata] ([replicate_result_id] int NOT NULL IDENTITY(1,1), [fk_syringe_results_Id] int NOT NULL, [volume] float NOT NULL, [temperature] nvarchar(50) NOT NULL);", connection) { CommandType = System.Data.CommandType.Text })
                                    {
                                        command.ExecuteNonQuery();
                                    }
                                    using (var command = new SqlCeCommand("ALTER TABLE [tbl_syringe_verification_replicatedata] ADD PRIMARY KEY ([replicate_result_id]);", connection) { CommandType = System.Data.CommandType.Text })
                                    {
                                        command.ExecuteNonQuery();
                                    }
                                }

                                SetVersion(connection, 7);
                                break;
                            default:
                                // Any other stored value ends the upgrade with false and changes
                                // the schema no further. This covers a value above 7, a negative
                                // one, or the -1 placeholder left when case 0 stopped before
                                // SetVersion(connection, 1).
                                return false;
                        }

                        // Version still holds the value read before the step, while GetVersion
                        // fetches the newly recorded one, so the log shows, for instance, 4 to 5.
                        _logger.Log(
                            LoggerSeverity.Information,
                            LogCategory,
                            "DatabaseVersionManager.UpdateDatabaseToLastVersion: Database updated from version {0} to {1}",
                            Version,
                            GetVersion(connection));
                    }
                }
            }
            catch (SqlCeException ex)
            {
                // Only SqlCeException is caught here; other exceptions, such as IO errors from
                // Directory.CreateDirectory, reach the caller.
                _logger.Log(ex, LogCategory);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates the tables of a new database (ToutatisDatabase.sql), unless they stand already.
        /// </summary>
        private static void CreateInitialTables(SqlCeConnection connection)
        {
            // An existing tbl_application is taken as the sign that the script has already run.
            using (var command = new SqlCeCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'tbl_application'", connection) { CommandType = System.Data.CommandType.Text })
            {
                if ((int)command.ExecuteScalar() == 1)
                {
                    return;
                }
            }

            // Reads the script embedded in this assembly under InitialTablesResourceName.
            using (var reader = new StreamReader(typeof(DatabaseVersionManager).Assembly.GetManifestResourceStream(InitialTablesResourceName)))
            {
                // Removing carriage returns turns CRLF and LF files into the same LF-only text, so
                // the split on ";\n" below works for either.
                var lines = reader.ReadToEnd().Replace("\r", string.Empty).Split('\n');
                // Drops only lines whose very first characters are "--"; indented comments and
                // comments after code stay in the text and are sent to the engine.
                var script = string.Join("\n", Array.FindAll(lines, line => !line.StartsWith("--", StringComparison.Ordinal)));
                // A statement ends only where ";" is directly followed by a line break, and each
                // piece is run as its own command. Example: "CREATE TABLE a (x int);\n\nCREATE
                // TABLE b (y int);\n" gives "CREATE TABLE a (x int)" and "\nCREATE TABLE b (y
                // int)"; the empty remainder is removed by RemoveEmptyEntries.
                foreach (var statement in script.Split(new[] { ";\n" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Skips pieces made only of whitespace, such as the "\n" left over when the
                    // script ends with a blank line.
                    if (statement.Trim().Length == 0)
                    {
                        continue;
                    }

                    using (var command = new SqlCeCommand(statement, connection) { CommandType = System.Data.CommandType.Text })
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Returns DatabaseInitialVersion when tbl_version is missing, otherwise the version stored
        /// in it.
        /// </summary>
        private static int GetVersion(SqlCeConnection connection)
        {
            // Test to see if the version table exist
            using (var command = new SqlCeCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'tbl_version'", connection) { CommandType = System.Data.CommandType.Text })
            {
                if ((int)command.ExecuteScalar() != 1)
                {
                    return DatabaseInitialVersion;
                }
            }

            using (var command = new SqlCeCommand("tbl_version", connection) { CommandType = System.Data.CommandType.TableDirect })
            {
                // A TableDirect scalar gives the first column of the table's first row, which is
                // the single row inserted in case 0.
                return (int)command.ExecuteScalar();
            }
        }

        /// <summary>
        /// The UPDATE has no WHERE clause and so sets every row; it relies on tbl_version holding
        /// the one row inserted in case 0.
        /// </summary>
        private static void SetVersion(SqlCeConnection connection, int version)
        {
            using (var command = new SqlCeCommand("UPDATE tbl_version SET version=" + version + ";", connection) { CommandType = System.Data.CommandType.Text })
            {
                command.ExecuteNonQuery();
            }
        }
    }
}
