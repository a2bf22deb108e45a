/*
 * Writes results to a new timestamped CSV file: titrations, electrode calibration histories or
 * syringe tests. The content comes from an injected serializer, and failures go to an injected
 * logger. Each ExportCsv overload first asks ExportFilePath for a target. On a WinCE device that
 * target needs a USB connection and an export folder under the hard-disk path; on other devices it
 * is the current directory. The overload then creates the file as UTF-16, serializes and writes. A
 * serialization failure deletes the file and returns Serialization, and other I/O failures return
 * FileAccess. TemperatureUnit is passed straight to the serializer, so it must be set before
 * exporting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class ResultsExportManager : IResultsExportManager
    {
        /// <summary>
        /// This is a relative folder, combined later with the device hard-disk root.
        /// </summary>
        private const string ExportFolder = @"GARLAVIA\EXPORT";
        private readonly IResultsSerializer _serializer;
        private readonly ILogger _logger;

        public ResultsExportManager(IResultsSerializer serializer, ILogger logger)
        {
            _serializer = serializer;
            _logger = logger;
        }

        /// <summary>
        /// Returns NoError with a full path, or FileAccess with exportFileName left null.
        /// </summary>
        private ExportError ExportFilePath(out string exportFileName)
        {
            exportFileName = null;
            string filePath;
            if (SystemHelper.IsWinCEDevice)
            {
                if (!USBDetector.IsUSBConnected)
                {
                    // A missing USB connection is reported without logging anything.
                    return ExportError.FileAccess;
                }

                filePath = Path.Combine(PathHelper.DevicePath(@"\Hard Disk"), ExportFolder);
                if (!Directory.Exists(filePath))
                {
                    try
                    {
                        Directory.CreateDirectory(filePath);
                    }
                    catch (Exception ex)
                    {
                        _logger.Log(ex, "SER");
                        return ExportError.FileAccess;
                    }
                }
            }
            else
            {
                filePath = ".";
            }
            // The name uses local time to the second, zero-padded: month 3 becomes "03", hour 9
            // becomes "09". Two exports within the same second get the same name, and
            // FileMode.Create overwrites the earlier file.
            DateTime datetime = DateTime.Now;

            exportFileName =
                Path.Combine(filePath, string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}_{3}_{4}_{5}_Results.csv",
                                                datetime.Year.ToString("D4", CultureInfo.InvariantCulture),
                                                datetime.Month.ToString("D2", CultureInfo.InvariantCulture),
                                                datetime.Day.ToString("D2", CultureInfo.InvariantCulture),
                                                datetime.Hour.ToString("D2", CultureInfo.InvariantCulture),
                                                datetime.Minute.ToString("D2", CultureInfo.InvariantCulture),
                                                datetime.Second.ToString("D2", CultureInfo.InvariantCulture)));
            return ExportError.NoError;
        }

        public ExportError ExportCsv(IEnumerable<ToutatisResult> results)
        {
            string exportFile;
            ExportError error = ExportFilePath(out exportFile);
            if (error != ExportError.NoError)
            {
                return error;
            }

            // Declared outside the try so that the catch can tell whether the file was created:
            // writer stays null if opening the stream throws.
            StreamWriter writer = null;
            try
            {
                // Encoding.Unicode is UTF-16 little-endian, and StreamWriter writes its byte-order
                // mark at the start of the file.
                using (writer = new StreamWriter(new FileStream(exportFile, FileMode.Create, FileAccess.Write),
                    Encoding.Unicode))
                {
                    string data;
                    try
                    {
                        data = _serializer.Serialize(results, SerialisationType.Csv);
                    }
                    catch (Exception ex)
                    {
                        _logger.Log(ex, "SER");
                        // The writer is closed first so the file handle is released before the
                        // delete; the later Dispose from the using block does nothing further on a
                        // closed writer.
                        writer.Close();
                        File.Delete(exportFile);
                        return ExportError.Serialization;
                    }
                    writer.Write(data);
                }
                return ExportError.NoError;
            }
            catch (Exception ex)
            {
                // A non-null writer means the file was created but writing or closing failed, so
                // the partial file is removed; a null writer means there is nothing to delete.
                if (writer != null)
                {
                    File.Delete(exportFile);
                }
                _logger.Log(ex, "SER");
                return ExportError.FileAccess;
            }
        }

        /// <summary>
        /// Follows the same flow as the first overload, but passes electrodeName to the serializer
        /// along with the history entries.
        /// </summary>
        public ExportError ExportCsv(List<ElectrodeCalibrationHistory> results, string electrodeName)
        {
            string exportFile;
            ExportError error = ExportFilePath(out exportFile);
            if (error != ExportError.NoError)
            {
                return error;
            }

            StreamWriter writer = null;
            try
            {
                using (writer = new StreamWriter(new FileStream(exportFile, FileMode.Create, FileAccess.Write),
                    Encoding.Unicode))
                {
                    string data;
                    try
                    {
                        data = _serializer.Serialize(results, SerialisationType.Csv, electrodeName);
                    }
                    catch (Exception ex)
                    {
                        _logger.Log(ex, "SER");
                        writer.Close();
                        File.Delete(exportFile);
                        return ExportError.Serialization;
                    }
                    writer.Write(data);
                }
                return ExportError.NoError;
            }
            catch (Exception ex)
            {
                if (writer != null)
                {
                    File.Delete(exportFile);
                }
                _logger.Log(ex, "SER");
                return ExportError.FileAccess;
            }
        }

        /// <summary>
        /// Follows the same flow as the first overload, for syringe test results.
        /// </summary>
        public ExportError ExportCsv(IEnumerable<SyringeTestResults> results)
        {
            string exportFile;
            ExportError error = ExportFilePath(out exportFile);
            if (error != ExportError.NoError)
            {
                return error;
            }

            StreamWriter writer = null;
            try
            {
                using (writer = new StreamWriter(new FileStream(exportFile, FileMode.Create, FileAccess.Write),
                    Encoding.Unicode))
                {
                    string data;
                    try
                    {
                        data = _serializer.Serialize(results, SerialisationType.Csv);
                    }
                    catch (Exception ex)
                    {
                        _logger.Log(ex, "SER");
                        writer.Close();
                        File.Delete(exportFile);
                        return ExportError.Serialization;
                    }
                    writer.Write(data);
                }
                return ExportError.NoError;
            }
            catch (Exception ex)
            {
                if (writer != null)
                {
                    File.Delete(exportFile);
                }
                _logger.Log(ex, "SER");
                return ExportError.FileAccess;
            }
        }

        /// <summary>
        /// Stores no state of its own: it reads and writes the serializer's setting, which then
        /// applies to every export that follows.
        /// </summary>
        public TemperatureUnit TemperatureUnit
        {
            get
            {
                return _serializer.TemperatureUnit;
            }
            set
            {
                _serializer.TemperatureUnit = value;
            }
        }
    }
}
