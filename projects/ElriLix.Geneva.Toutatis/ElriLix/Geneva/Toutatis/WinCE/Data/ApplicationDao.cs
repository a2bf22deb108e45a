/*
 * Stores applications in tbl_application. Each row keeps the name and mother name as plain columns
 * and the whole object as XML in xml_data. CreateApplication adds a row through an updatable SQL
 * CE result set, and UpdateApplication rewrites the row that matches DatabaseId; both serialize
 * with the shared Serializer. Reads go through ReadApplication, which deserializes xml_data and
 * then overwrites DatabaseId, Name and MotherName from the columns, so the columns win over the
 * XML copy. Every method works on the caller's connection and neither opens nor closes it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    internal class ApplicationDao
    {
        /// <summary>
        /// Built once for the class and reused by both the serializing and the deserializing
        /// helper, because constructing an XmlSerializer is costly.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(ToutatisApplication));

        /// <summary>
        /// Returns the id column of the result set's current row once Insert reports success, or
        /// int.MinValue when Insert fails.
        /// </summary>
        public static int CreateApplication(ToutatisApplication application, SqlCeConnection connection)
        {
            // TableDirect opens tbl_application by name, without SQL, as an updatable result set
            // into which a new record can be inserted.
            using (var command = new SqlCeCommand("tbl_application", connection) { CommandType = System.Data.CommandType.TableDirect })
            using (var resultSet = command.ExecuteResultSet(ResultSetOptions.Updatable))
            {
                var record = resultSet.CreateRecord();

                record.SetString(record.GetOrdinal("name"), application.Name);
                record.SetString(record.GetOrdinal("mother_name"), application.MotherName);
                record.SetString(record.GetOrdinal("xml_data"), ApplicationToXmlString(application));

                if (ToutatisDatabaseHelper.Insert(resultSet, record))
                {
                    return resultSet.GetInt32(resultSet.GetOrdinal("id"));
                }
            }

            return int.MinValue;
        }

        /// <summary>
        /// Returns false when no row has application.DatabaseId, for example an application that
        /// was never saved. Otherwise it sets the three columns on the first matching row and
        /// stores them with Update.
        /// </summary>
        public static bool UpdateApplication(ToutatisApplication application, SqlCeConnection connection)
        {
            using (var command = new SqlCeCommand("SELECT * FROM tbl_application WHERE id='" + application.DatabaseId + "'", connection))
            using (var resultSet = command.ExecuteResultSet(ResultSetOptions.Updatable | ResultSetOptions.Scrollable))
            {
                if (resultSet.ReadFirst())
                {
                    resultSet.SetString(resultSet.GetOrdinal("name"), application.Name);
                    resultSet.SetString(resultSet.GetOrdinal("mother_name"), application.MotherName);
                    resultSet.SetString(resultSet.GetOrdinal("xml_data"), ApplicationToXmlString(application));
                    resultSet.Update();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gives one entry per row. Rows whose XML cannot be read come back marked IsCorrupted
        /// instead of being skipped, and an empty table gives an empty collection.
        /// </summary>
        public static IEnumerable<ToutatisApplication> GetInstalledApplications(SqlCeConnection connection, ILogger logger)
        {
            using (var command = new SqlCeCommand("tbl_application", connection) { CommandType = System.Data.CommandType.TableDirect })
            using (var dataReader = command.ExecuteReader())
            {
                var applications = new Collection<ToutatisApplication>();

                while (dataReader.Read())
                {
                    applications.Add(ReadApplication(dataReader, logger));
                }

                return applications;
            }
        }

        /// <summary>
        /// Returns null when no row has this name; when several rows match, only the first one read
        /// is used.
        /// </summary>
        public static ToutatisApplication GetApplicationByName(string applicationName, SqlCeConnection connection, ILogger logger)
        {
            using (var command = new SqlCeCommand("SELECT * FROM tbl_application WHERE name=@name", connection))
            {
                // A null name is sent as the empty string, so it matches only rows whose name is
                // empty.
                command.Parameters.AddWithValue("@name", applicationName ?? string.Empty);
                using (var dataReader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult))
                {
                    return dataReader.Read() ? ReadApplication(dataReader, logger) : null;
                }
            }
        }

        /// <summary>
        /// Returns the stored XML text of the named application as it is, without deserializing it,
        /// or null when no row matches.
        /// </summary>
        public static string GetApplicationXmlFileByName(string applicationName, SqlCeConnection connection, ILogger logger)
        {
            using (var command = new SqlCeCommand("SELECT * FROM tbl_application WHERE name=@name", connection))
            {
                command.Parameters.AddWithValue("@name", applicationName ?? string.Empty);
                using (var dataReader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult))
                {
                    return dataReader.Read() ? dataReader.GetString(dataReader.GetOrdinal("xml_data")) : null;
                }
            }
        }

        /// <summary>
        /// Returns null when no row has this id.
        /// </summary>
        public static ToutatisApplication GetApplicationById(int applicationId, SqlCeConnection connection, ILogger logger)
        {
            using (var command = new SqlCeCommand("SELECT * FROM tbl_application WHERE id='" + applicationId + "'", connection))
            using (var dataReader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult))
            {
                return dataReader.Read() ? ReadApplication(dataReader, logger) : null;
            }
        }

        /// <summary>
        /// True only when exactly one row was removed; an unknown id deletes nothing and gives
        /// false.
        /// </summary>
        public static bool DeleteApplication(int applicationId, SqlCeConnection connection)
        {
            using (var deletionCommand = new SqlCeCommand("DELETE FROM tbl_application WHERE id = " + applicationId, connection))
            {
                return deletionCommand.ExecuteNonQuery() == 1;
            }
        }

        /// <summary>
        /// Expects the reader to be on a row. When deserialization returns null, a blank
        /// application marked IsCorrupted takes its place and still receives id, name and mother
        /// name from the columns, so callers can see which row it came from.
        /// </summary>
        private static ToutatisApplication ReadApplication(SqlCeDataReader dataReader, ILogger logger)
        {
            var application = XmlStringToApplication(dataReader.GetString(dataReader.GetOrdinal("xml_data")), logger) ?? new ToutatisApplication { IsCorrupted = true };

            application.DatabaseId = dataReader.GetInt32(dataReader.GetOrdinal("id"));
            application.Name = dataReader.GetString(dataReader.GetOrdinal("name"));
            application.MotherName = dataReader.GetString(dataReader.GetOrdinal("mother_name"));
            return application;
        }

        private static string ApplicationToXmlString(ToutatisApplication application)
        {
            using (var writer = new StringWriter())
            {
                Serializer.Serialize(writer, application);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Returns null when the text cannot become a ToutatisApplication. XmlSerializer reports
        /// malformed or mismatched XML as InvalidOperationException, which is logged and absorbed
        /// here, and the as cast also gives null when a different type is deserialized.
        /// </summary>
        private static ToutatisApplication XmlStringToApplication(string xmlData, ILogger logger)
        {
            // The XmlReader refuses DTDs and has no XmlResolver, so parsing the stored text never
            // loads external resources.
            using (var reader = new StringReader(xmlData))
            using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings { ProhibitDtd = true, XmlResolver = null }))
            {
                try
                {
                    return Serializer.Deserialize(xmlReader) as ToutatisApplication;
                }
                catch (InvalidOperationException)
                {
                    // Logs at most the first 40000 characters of the stored text; Math.Min keeps
                    // Substring in range for shorter strings.
                    logger.Log(LoggerSeverity.Error, string.Format(CultureInfo.InvariantCulture, "Impossible to deserialize application stream: {0} ...", xmlData.Substring(0, Math.Min(40000, xmlData.Length))));
                    return null;
                }
            }
        }
    }
}
