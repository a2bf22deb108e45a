/*
 * Collects text written by other services into per-analysis logs in memory and, on command, saves
 * them as text files and copies them to a USB drive. Write filters out a few prefixes and queues
 * the text. A background thread dequeues each item and, under a lock, either runs it as a command
 * (any text holding the command prefix) or appends it to the current operation log. NewAnalysis
 * opens a new dated temporary folder and log, and VariablePartOfName starts another log in the
 * same analysis. FlushToUsb writes every log into the latest folder, then copies the temporary
 * folders to the drive, or waits for a drive-connection event if no drive is present.
 */
namespace ElriLix.Geneva.Common.Services
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Implementation of IRawDataFile 
    /// </summary>
    public sealed class RawDataFile : IRawDataFile
    {
        #region Private Fields

        /// <summary>
        /// Cap on the number of analysis folders kept, applied both to the local temporary folder
        /// and to the raw data folder on the drive.
        /// </summary>
        private const int MaxNumberOfRawDataFiles = 3;

        /// <summary>
        /// The class name.
        /// </summary>
        private const string ClassName = "RawDataFile";

        /// <summary>
        /// File-name part used until the first NewAnalysis command replaces it with an empty
        /// string.
        /// </summary>
        private const string DefaultApplicationName = "Default";

        /// <summary>
        /// Variable part of the raw data file name.
        /// </summary>
        private string _variablePartOfFileName;
        
        /// <summary>
        /// Enables or disables the log.
        /// </summary>
        private bool _enabled;

        /// <summary>
        /// Serializes command handling and log appends on the background thread with a flush
        /// started by a drive-connection event; C# locks are re-entrant, so FlushToUsb can take it
        /// again while its caller already holds it.
        /// </summary>
        private readonly object _writeToUsbLock = new object();

        /// <summary>
        /// One entry per NewAnalysis since the last flush; emptied by Clean.
        /// </summary>
        private readonly List<AnalysisLog> _analysisLogCollection;

        /// <summary>
        /// Builder that plain text is appended to; it stays null until the first NewAnalysis, so
        /// text arriving earlier is dropped.
        /// </summary>
        private StringBuilder _operationLogs;

        /// <summary>
        /// Relative to the process's current directory; holds one dated subfolder per analysis.
        /// </summary>
        private readonly string _temporaryFolder = Path.Combine(".", "TempRawData");

        private readonly string _rawDataFolder;

        private readonly IApplicationSaver _applicationSaver;

        /// <summary>
        /// Set when a flush found no drive, so the connection handler repeats the flush later.
        /// </summary>
        private bool _waitingForUsb;

        private readonly ILogger _logger;

        private FileStream _fileStream;

        private StreamWriter _streamWriter;

        /// <summary>
        /// Filled by Write on the caller's thread and drained by BackgroundRawData, so callers
        /// never wait on file work.
        /// </summary>
        private readonly ThreadSafeQueue<string> _messages;
        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// The consumer thread starts here, so queued text is processed from construction on; it is
        /// a background thread looping for the life of the process.
        /// </summary>
        public RawDataFile(ILogger logger, string rootFolder, IApplicationSaver applicationSaver)
        {
            _rawDataFolder = rootFolder;
            _applicationSaver = applicationSaver;
            _logger = logger;
            _waitingForUsb = false;
            _variablePartOfFileName = DefaultApplicationName;
            _analysisLogCollection = new List<AnalysisLog>();
            _enabled = true;
            USBDetector.FlashDriveConnectionModified += FlashDriveConnectionModifiedHandler;
            _messages = new ThreadSafeQueue<string>();
            var rawDataBackGround = new System.Threading.Thread(BackgroundRawData) {Name = "RawData", IsBackground = true, Priority = System.Threading.ThreadPriority.BelowNormal};
            rawDataBackGround.Start();
        }

        #endregion Constructors

        #region Destructors

        /// <summary>
        /// Detaches the handler from the static USBDetector event.
        /// </summary>
        ~RawDataFile()
        {
            USBDetector.FlashDriveConnectionModified -= FlashDriveConnectionModifiedHandler;
        }

        #endregion Destructors

        #region Private Methods

        /// <summary>
        /// Polls the queue every 10 ms and only sleeps when it is empty. Commands still run while
        /// logging is disabled, because the command test comes before the enabled check.
        /// </summary>
        private void BackgroundRawData()
        {
            while (true)
            {
                string text;
                if (_messages.TryDequeue(out text))
                {
                    lock (_writeToUsbLock)
                    {
                        if (RawDataFileCommand.IsThisCommandIsARawFileCommand(text))
                        {
                            ExecuteCommand(text);
                        }
                        else if (_enabled && _operationLogs != null)
                        {
                            _operationLogs.Append(text);
                        }
                    }
                }
                System.Threading.Thread.Sleep(10);
            }
        }

        private void ExecuteCommand(string command)
        {
            try
            {
                // A colon marks a command with an argument:
                // "RawDataCmd-VariablePartOfName:Sample1" splits into the command name and
                // "Sample1". A colon inside the argument splits it further, and only the last
                // piece is used.
                if (IsCommandWithArgument(command))
                {
                    var splittedCommand = ExtractCommandAndArgumentCommand(command);
                    if (splittedCommand == null)
                    {
                        return;
                    }

                    // This matches because the constant, before its {0} placeholder, contains the
                    // command name. The saver writes into the latest analysis folder; with no
                    // analysis yet, Last throws and the catch below logs it.
                    if (splittedCommand.Any() && RawDataFileCommand.AppFileName.Contains(splittedCommand.First()))
                    {
                        _applicationSaver.Save(splittedCommand.Last(), _analysisLogCollection.Last().ResultDirectory);
                        return;
                    }

                    if (splittedCommand.Any() && RawDataFileCommand.VariablePartOfName.Contains(splittedCommand.First()))
                    {
                        // The name is ignored until an analysis with at least one log exists.
                        if (_analysisLogCollection.Count == 0 || _analysisLogCollection.Last().Logs.Count == 0 || _operationLogs == null)
                        {
                            return;
                        }

                        _variablePartOfFileName = splittedCommand.Last();
                        // Starts a further log in the same analysis whose first line is the new
                        // name; FlushToUsb later uses that line in the file name.
                        _analysisLogCollection.Last().Logs.Add(new StringBuilder());
                        _operationLogs = _analysisLogCollection.Last().Logs.Last();
                        _operationLogs.Append(_variablePartOfFileName + "\r\n");
                    }
                }
                else
                {
                    if (command.Contains(RawDataFileCommand.EnabledFalse))
                    {
                        _enabled = false;
                        return;
                    }

                    if (command.Contains(RawDataFileCommand.EnabledTrue))
                    {
                        _enabled = true;
                        return;
                    }

                    if (command.Contains(RawDataFileCommand.NewAnalysis))
                    {
                        if (!Directory.Exists(_temporaryFolder))
                        {
                            Directory.CreateDirectory(_temporaryFolder);
                        }

                        var info = new DirectoryInfo(_temporaryFolder);
                        // Descending by last write time, Last is the oldest folder. With 3 folders
                        // present, one is deleted, and the new folder brings the count back to 3.
                        while (info.GetDirectories().Count() >= MaxNumberOfRawDataFiles)
                        {
                            info.GetDirectories().OrderByDescending(date => date.LastWriteTime).Last().Delete(true);
                        }

                        // The folder is named from local time to the second, in year, month, day,
                        // hour, minute, second order.
                        var directoryName = $"{DateTime.Now:yyyy_MM_dd_HH_mm_ss}";
                        var resultDirectory = Path.Combine(_temporaryFolder, directoryName);
                        Directory.CreateDirectory(resultDirectory);
                        // The first log of an analysis starts with an empty line, so its file gets
                        // no name after the counter.
                        _variablePartOfFileName = string.Empty;

                        var logs = new AnalysisLog { ResultDirectory = resultDirectory };
                        logs.Logs.Add(new StringBuilder());
                        _analysisLogCollection.Add(logs);

                        _operationLogs = _analysisLogCollection.Last().Logs.Last();
                        _operationLogs.Append(_variablePartOfFileName + "\r\n");
                        return;
                    }

                    if (command.Contains(RawDataFileCommand.FlushToUsb))
                    {
                        FlushToUsb();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Log(LoggerSeverity.Error, "RAWDATA", "{0}.ExecuteCommand", ClassName);
                _logger.Log(ex, "RAWDATA");
            }
        }

        /// <summary>
        ///     Extract command and its argument from a command.
        /// </summary>
        /// <param name="command"> Command to parse. </param>
        /// <returns> Command and it argument separately, otherwise null. </returns>
        public static string[] ExtractCommandAndArgumentCommand(String command)
        {
            // Matches a literal colon. Null, empty or colon-free text yields null; otherwise every
            // colon splits, so "a:b:c" gives three parts.
            var regex = new System.Text.RegularExpressions.Regex(":");
            if (String.IsNullOrEmpty(command) || !regex.IsMatch(command))
            {
                return null;
            }
            return regex.Split(command);
        }

        /// <summary>
        ///     Checks if the command is a command with an argument.
        /// </summary>
        /// <param name="command"> Command to check. </param>
        /// <returns> True if the command is a command with an argument, otherwise false. </returns>
        private static bool IsCommandWithArgument(string command)
        {
            if (command == null)
            {
                return false;
            }
            var regex = new System.Text.RegularExpressions.Regex(":");
            return regex.IsMatch(command);
        }

        public void Write(string command)
        {
            // Text starting with any ignored prefix is dropped before it is queued.
            if (IgnoredCommands.Any(command.StartsWith))
            {
                return;
            }

            _messages.Enqueue(command);
        }

        private static readonly string[] IgnoredCommands = { "H;Clear", "H;Save", "L;Save" };

        private void FlushToUsb()
        {
            // The copies share the original Logs lists and builders; only the collection itself is
            // copied.
            var copyAnalysisLogCollection = new List<AnalysisLog>(_analysisLogCollection.Count);
            _analysisLogCollection.ForEach(item => copyAnalysisLogCollection.Add(new AnalysisLog
            {
                ResultDirectory = item.ResultDirectory,
                Logs = item.Logs
            }));

            if (copyAnalysisLogCollection.Count != 0)
            {
                _logger.Log(LoggerSeverity.Debug, "RAWDATA", "{0}.FlushToUSB: {1} log(s) to write in RAM", ClassName,copyAnalysisLogCollection.Count);
                // Every log of every pending analysis is written into the latest analysis folder.
                var directory = copyAnalysisLogCollection.Last().ResultDirectory;
                try
                {
                    
                    var filesCounter = 0;
                    foreach (var item in copyAnalysisLogCollection.SelectMany(analysisLog => analysisLog.Logs))
                    {
                        // The counter runs across all analyses and starts at 1.
                        filesCounter++;
                        // remove the newLine
                        var log = item.ToString();
                        // Each log began with its name followed by CRLF, so the first line is
                        // found. For example, text "Sample1\r\n..." written as the second log
                        // gives "log2 Sample1.txt" before LegalizeFileName.
                        var subString = log.Substring(0, log.IndexOf("\r\n", StringComparison.Ordinal));
                        var fileTitle = string.Format(CultureInfo.InvariantCulture,"log{0} {1}.txt", filesCounter, subString);
                        var filename = StringHelper.LegalizeFileName(fileTitle);
                        var path = Path.Combine(directory, filename);
                        // CreateNew throws if the file already exists; the catch below then clears
                        // the pending logs and ends the flush.
                        _fileStream = new FileStream(path, FileMode.CreateNew, FileAccess.Write);
                        try
                        {
                            _streamWriter = new StreamWriter(_fileStream);
                            _streamWriter.Write(log);
                            _streamWriter.Close();
                        }
                        finally
                        {
                            _fileStream.Close();
                        }
                    }
                
                    // Clearing the collection keeps the written logs from being written again, and
                    // makes a later VariablePartOfName ignored until the next NewAnalysis.
                    Clean();
                }
                catch (Exception ex)
                {
                    _logger.Log(LoggerSeverity.Error, "RAWDATA", "{0}.FlushToUSB - Error in creating temporary folders", ClassName);
                    _logger.Log(ex, "RAWDATA");
                    Clean();
                    return;
                }
            }

            // Reached even when there were no logs, so folders from earlier analyses can still be
            // copied.
            if (!Directory.Exists(_temporaryFolder))
            {
                return;
            }

            // Without a drive the flush stops here, and the temporary folders stay on disk. When
            // the connection handler retries, no logs are rewritten, since they were already
            // cleared.
            if (!USBDetector.IsUSBConnected)
            {
                _waitingForUsb = true;
                return;
            }

            lock (_writeToUsbLock)
            {
            
                try
                {
                    // The drive's folder is checked again before anything is written to it.
                    if (!Directory.Exists(PathHelper.DevicePath(@"\Hard Disk")))
                    {
                        _logger.Log(LoggerSeverity.Error, "RAWDATA", "{0}.FlushToUSB - Error USB stick has been disconnected", ClassName);
                        Clean();
                        return;
                    }

                    Directory.CreateDirectory(_rawDataFolder);
                    var rootDestFolder = new DirectoryInfo(_rawDataFolder);
                    var sourceFolder = new DirectoryInfo(_temporaryFolder);

                    // Checks the capacity in the raw data folder in the USB drive
                    // Deletes the oldest ones in order not to exceed MaxNumberOfRawDataFiles
                    var numberOfNewRawDataFGilders = sourceFolder.GetDirectories().Count();
                    if (numberOfNewRawDataFGilders > 0)
                    {
                        try
                        {
                            var currentNumberInDest = rootDestFolder.GetDirectories().Count();

                            if (currentNumberInDest + numberOfNewRawDataFGilders > MaxNumberOfRawDataFiles)
                            {
                                // Example: 2 folders on the drive plus 3 temporary ones, with a
                                // cap of 3, deletes the 2 oldest by creation time. The temporary
                                // count includes folders copied by earlier flushes, since they are
                                // not removed after copying.
                                var numberOfFilesToDelete = currentNumberInDest + numberOfNewRawDataFGilders - MaxNumberOfRawDataFiles;
                                var foldersToDelete = rootDestFolder.GetDirectories()
                                                                    .OrderBy(date => date.CreationTime)
                                                                    .Take(numberOfFilesToDelete);
                                foreach (var folderToDelete in foldersToDelete)
                                {
                                    folderToDelete.Delete(true);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            _logger.Log(LoggerSeverity.Error,
                                "RAWDATA",
                                "{0}.FlushToUSB - Error in deleting rootDestFolder ({1})",
                                ClassName,
                                e.Message);
                            _logger.Log(e, "RAWDATA");
                            Clean();
                            return;
                        }
                    }

                    // The drive is rechecked before each folder, so a removal during the copy ends
                    // the flush. Files already present are overwritten.
                    foreach (var folder in sourceFolder.GetDirectories())

                    {
                        var destFolder = Path.Combine(_rawDataFolder, folder.Name);
                        _logger.Log(LoggerSeverity.Debug, "RAWDATA", "{0}.FlushToUSB: Copy folder {1}.", ClassName, destFolder);
                        if (!Directory.Exists(PathHelper.DevicePath(@"\Hard Disk")))
                        {
                            _logger.Log(LoggerSeverity.Error, "RAWDATA", "{0}.FlushToUSB - Error USB stick has been disconnected", ClassName);
                            Clean();
                            return;
                        }

                        Directory.CreateDirectory(destFolder);
                        var files = folder.GetFiles();
                        foreach (var file in files)
                        {
                            file.CopyTo(Path.Combine(destFolder, file.Name), true);
                        }
                    }
                    
                }
                    
                catch (IOException ex)
                {
                    _logger.Log(LoggerSeverity.Error, "RAWDATA", "{0}.FlushToUSB - Error", ClassName);
                    _logger.Log(ex, "RAWDATA");
                    Clean();
                }
            }
        }

        /// <summary>
        /// Drops the pending logs and the wait for a drive; the temporary folders on disk stay.
        /// </summary>
        private void Clean()
        {
            _analysisLogCollection.Clear();
            _waitingForUsb = false;
        }

        /// <summary>
        /// Runs on whichever thread raises the event, and flushes only if an earlier flush was
        /// waiting for a drive.
        /// </summary>
        private void FlashDriveConnectionModifiedHandler(object sender, EventArgs args)
        {
            try
            {
                lock (_writeToUsbLock)
                {
                    if (_waitingForUsb)
                    {
                        FlushToUsb();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Log(LoggerSeverity.Error, "RAWDATA", "While flushing to USB when FlashDrive connection is modified");
                _logger.Log(ex, "RAWDATA");
            }
        }

        #endregion Private Methods
    }

    /// <summary>
    /// Groups the logs of one analysis with its temporary folder; enumerating it yields the logs in
    /// order.
    /// </summary>
    internal class AnalysisLog : IEnumerable<StringBuilder>
    {
        public AnalysisLog()
        {
            Logs = new List<StringBuilder>();
        }
        public List<StringBuilder> Logs { get; set; }

        public string ResultDirectory { get; set; }
    
        public IEnumerator<StringBuilder> GetEnumerator()
        {
            return Logs.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
