/*
 * Sends reports to a printer on port LPT1 and reports whether that printer can be reached. Each
 * public print method checks its input and calls ValidatePrinterConnection. It then fills printout
 * content, either through a dedicated report object or through the shared PrintoutBuilder, and
 * passes that content to PrintReport. PrintReport sends the sections item by item, running each
 * item on a worker thread with a 5000 ms limit, then feeds paper and always disconnects. The
 * printer tool and the success flag are static, so all instances share them, and the worker thread
 * shares them with its caller. Two plain data classes for syringe volume results close the file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.Printer.Tools;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;
using System.Threading;

namespace ElriLix.Geneva.Toutatis.Printer
{
    /// <summary>
    /// A new instance replaces the static printer tool used by every instance and by the static
    /// methods. Report objects and the builder fill a PrintoutContent, and the private static chain
    /// PrintReport, SendPrintContent, PrintOnThread and PrintContent sends it to the printer.
    /// </summary>
    public class ToutatisPrinter
    {
        #region Private Members

        /// <summary>
        /// One printable row for PrintApplication, which hands these rows to
        /// PrintoutBuilder.AddApplication. Nothing in this class reads the fields directly.
        /// </summary>
        public struct PrintLine
        {
            public string Name;
            public string Value;
            public bool Header;
        }

        /// <summary>
        /// This is the backing delegate for the public PrinterConnectionModified event. Because it
        /// is static, subscribers receive notifications regardless of which instance, if any, they
        /// came through.
        /// </summary>
        private static event EventHandler<PrinterConnectionEventArgs> PrinterConnectionHandler;

        /// <summary>
        /// Of these values, GetConnectionStatus yields only Connected, Error and NoPrinter.
        /// </summary>
        public enum PrinterConnectionStatus
        {
            Connected,
            Error,
            Busy,
            NoPrinter,
            NoPaper,
            BatteryLow,
            BatteryTooLow
        };

        /// <summary>
        /// ValidatePrinterConnection produces the values from Connected to Disconnected. The print
        /// methods add PrintSuccess and PrintError. Most builder-based print methods also return
        /// Disconnected when their input is null.
        /// </summary>
        public enum PrintState
        {
            Connected,
            SharingViolation,
            AccessDenied,
            InvalidPortName,
            TimedOut, 
            Disconnected,
            PrintSuccess,
            PrintError
        };

        private readonly SystemSettings _systemSettings;
        private readonly IModelParameters _modelParameters;
        private readonly IResultsRepository _resultsRepository;
        /// <summary>
        /// The field is static and reassigned by every constructor call. ValidatePrinterConnection
        /// also creates a tool if the field is still null.
        /// </summary>
        private static IPrinterTool _printerTool;
        
        /// <summary>
        /// A single builder is created per instance and reused by every builder-based print.
        /// ResetSystemPrinter refreshes its fields and clears its Printout before each use.
        /// </summary>
        private readonly PrintoutBuilder _builder;

        /// <summary>
        /// This flag is written by PrintContent on the worker thread and by SendPrintContent.
        /// PrintOnThread resets it and then reads it to decide success, so it must only be read
        /// after the Join in PrintOnThread.
        /// </summary>
        private static bool _isPrintingdoneWithoutError;

        /// <summary>
        /// The empty initializer is replaced in the constructor by the value from
        /// RegistryHelper.GetDeviceName.
        /// </summary>
        private readonly string _deviceName = string.Empty;

        #endregion

        #region Constructor

        public ToutatisPrinter(SystemSettings systemSettings, IModelParameters modelParameters, IResultsRepository resultsRepository)
        {
            _systemSettings = systemSettings;
            _modelParameters = modelParameters;
            _resultsRepository = resultsRepository;
            _deviceName = RegistryHelper.GetDeviceName();
            // This assignment is to a static field, so creating a second ToutatisPrinter swaps the
            // tool that earlier instances and the static status methods use.
            _printerTool = new PrinterTool();
            // The builder starts with the model name, the device name and the temperature unit.
            // ResetSystemPrinter writes these again before each builder print, so later changes to
            // the same settings objects are picked up.
            _builder = new PrintoutBuilder(_modelParameters.InstrumentType, _modelParameters.ModelName, _deviceName, _systemSettings.TemperatureUnit);
        }

        #endregion

        #region Static methods and events

        /// <summary>
        /// Get the connection status of a printer on LPT1
        /// </summary>
        /// <returns>
        /// <code>Connected</code> when the port is connected and the printer state is not invalid,
        /// or when the port is shared, connected and the printer is not busy.
        /// <code>Error</code> when the printer state is invalid, the port name is invalid,
        /// the connection timed out or an exception has been thrown.
        /// <code>NoPrinter</code> in all other cases.
        /// </returns>
        public static PrinterConnectionStatus GetConnectionStatus()
        {
            PrinterConnectionStatus result;
            try
            {
                // The port name is fixed here and in ValidatePrinterConnection.
                switch (_printerTool.Connect("LPT1:"))
                {
                    case ConnectionStatus.Success:
                        // On Success the port is left open, and the printer's own status decides
                        // between Error and Connected.
                        var status = _printerTool.GetStatus();
                        result = status == PrinterGetStatus.PrinterError ? PrinterConnectionStatus.Error : PrinterConnectionStatus.Connected;
                        break;

                    // Access denied means no usable printer, so the handle is released before
                    // NoPrinter is returned.
                    case ConnectionStatus.ErrorAccessDenied:
                        _printerTool.Disconnect();
                        result = PrinterConnectionStatus.NoPrinter;
                        break;

                    // A sharing violation still counts as Connected when PortTypeConnected is true
                    // and GetStatus is not PrinterError. In that case the port is not
                    // disconnected. Otherwise the port is released and NoPrinter is returned.
                    case ConnectionStatus.ErrorSharingViolation:
                        if (!_printerTool.PortTypeConnected() || _printerTool.GetStatus() == PrinterGetStatus.PrinterError)
                        {
                            _printerTool.Disconnect();
                            result = PrinterConnectionStatus.NoPrinter;
                        }
                        else
                        {
                            result = PrinterConnectionStatus.Connected;
                        }
                        break;

                    // An invalid name and a timeout both map to Error rather than NoPrinter.
                    case ConnectionStatus.ErrorInvalidName:
                    case ConnectionStatus.ErrorTimeout:
                        _printerTool.Disconnect();
                        result = PrinterConnectionStatus.Error;
                        break;

                    // Any other connection status is treated like access denied.
                    default:
                        _printerTool.Disconnect();
                        result = PrinterConnectionStatus.NoPrinter;
                        break;
                }
            }
            catch (Exception)
            {
                // This also covers the case where no instance has been constructed yet.
                // _printerTool is then null, the Connect call throws, and Error is returned.
                return PrinterConnectionStatus.Error;
            }
            
            return result;
        }

        /// <summary>
        /// Event that is raised when the connection status is modified.
        /// </summary>
        public static event EventHandler<PrinterConnectionEventArgs> PrinterConnectionModified
        {
            add { PrinterConnectionHandler += value; }
            remove { PrinterConnectionHandler -= value; }
        }

        /// <summary>
        /// Sender is null because the event is static. The null check skips raising when nobody has
        /// subscribed.
        /// </summary>
        private static void OnPrinterConnectionModified(PrinterConnectionStatus connectionState)
        {
            if (PrinterConnectionHandler != null)
            {
                PrinterConnectionHandler(null, new PrinterConnectionEventArgs(connectionState));
            }
        }

        /// <summary>
        /// The status is polled and the event raised on every call. No previous status is kept, so
        /// subscribers are notified even when nothing has changed.
        /// </summary>
        public static void UpdateConnectionState()
        { 
            var state = GetConnectionStatus();
            OnPrinterConnectionModified(state);
        }

        #endregion

        #region SampleAnalysis Report

            /// <summary>
            /// Open the connection with the printer and send the sample analysis results to print.
            /// </summary>
            /// <param name="result">the content to print</param>
            /// <returns>the print state</returns>
        public PrintState PrintSampleAnalysis(ToutatisResult result)
        {
            // A null result gives PrintError here, whereas the builder-based methods further down
            // return Disconnected for null input.
            if (result == null)
            {
                return PrintState.PrintError;
            }

            try
            {
                // When the connection is not Connected, that state (for example TimedOut) is
                // returned as is and nothing is built.
                var checkPrinterConnection = ValidatePrinterConnection();
                if (checkPrinterConnection == PrintState.Connected)
                {
                    // The report object owns its PrintoutContent, so the shared builder is not
                    // involved and ResetSystemPrinter is not called.
                    var sampleAnalysisReport = new SampleAnalysisReport(result,
                                                                        _resultsRepository,
                                                                        _modelParameters,
                                                                        _deviceName,
                                                                        _systemSettings);
                    // FillPrintoutContent must run before PrintReport. Otherwise HeaderName is
                    // still null, and PrintReport sends nothing and returns false.
                    sampleAnalysisReport.FillPrintoutContent();
                    return PrintReport(sampleAnalysisReport.PrintoutContent)
                               ? PrintState.PrintSuccess
                               : PrintState.PrintError;
                }
                return checkPrinterConnection;
            }
            catch (PrinterException)
            {
                return PrintState.PrintError;
            }
        }

            #endregion

            #region Electrode Calibration Report

            /// <summary>
            /// Open the connection with the printer and send the electrode calibration results to print.
            /// </summary>
            /// <param name="result">the content to print</param>
            /// <param name="calibrableSmartProbe">the calibrate smart probe</param>
            /// <param name="isCalibrationRejected"> is the calibration is rejected</param>
            /// <returns>the print state</returns>
        public PrintState PrintElectrodeCalibrationAnalysis(ToutatisResult result, ICalibrableSmartProbe calibrableSmartProbe, bool isCalibrationRejected)
        {
            // Results of any other type are rejected up front with PrintError, before the port is
            // touched.
            if (result == null || result.Type != ResultType.ElectrodeCalibration)
            {
                return PrintState.PrintError;
            }

            try
            {
                var checkPrinterConnection = ValidatePrinterConnection();
                if(checkPrinterConnection == PrintState.Connected)
                {
                    // Only the model name and temperature unit are taken from the instance
                    // settings here. The probe and the rejection flag come from the caller.
                    var electrodeCalibrationReport = new ElectrodeCalibrationReport(result,
                                                                                     _modelParameters.ModelName,
                                                                                     _deviceName,
                                                                                     calibrableSmartProbe,
                                                                                     isCalibrationRejected,
                                                                                     _systemSettings.TemperatureUnit);
                    electrodeCalibrationReport.FillPrintoutContent();
                    return PrintReport(electrodeCalibrationReport.PrintoutContent)
                               ? PrintState.PrintSuccess
                               : PrintState.PrintError;
               }
                return checkPrinterConnection;
            }
            catch (PrinterException)
            {
                return PrintState.PrintError;
            }
        }

        #endregion

        #region Titrant Calibration Report

            /// <summary>
            /// Open the connection with the printer and send the titrant calibration results to print.
            /// </summary>
            /// <param name="result">the content to print</param>
            /// <param name="currentCalibrationData"> the calibration data</param>
            /// <param name="standardSolution"> the NaCLStandard</param>
            /// <param name="isCalibrationRejected"> is the calibration is rejected</param>
            /// <returns>the print state</returns>
        public PrintState PrintTitrantCalibrationAnalysis(ToutatisResult result,CalibrationData currentCalibrationData, StandardSolution standardSolution, bool isCalibrationRejected)
        {
            // The calibration data and standard solution may be null as far as this method checks.
            // Only the result is tested.
            if (result == null)
            {
                return PrintState.PrintError;
            }

            try
            {
                var checkPrinterConnection = ValidatePrinterConnection();
                if (checkPrinterConnection == PrintState.Connected)
                {
                    var titrantCalibrationReport = new TitrantCalibrationReport(result, 
                                                                                _resultsRepository,
                                                                                currentCalibrationData,
                                                                                _modelParameters,
                                                                                _deviceName,
                                                                                isCalibrationRejected, 
                                                                                standardSolution,
                                                                                _systemSettings);
                    titrantCalibrationReport.FillPrintoutContent();
                    return PrintReport(titrantCalibrationReport.PrintoutContent)
                               ? PrintState.PrintSuccess
                               : PrintState.PrintError;
                }
                return checkPrinterConnection;
            }
            catch (PrinterException)
            {
                return PrintState.PrintError;
            }
        }

        #endregion

        #region Volume Calibration Report
            /// <summary>
            /// Open the connection with the printer and send the volume calibration results to print.
            /// </summary>
            /// <param name="result">the content to print</param>
            /// <param name="isCalibrationRejected"> is the calibration is rejected</param>
            /// <param name="previousAmount"> the previous amount before the calibration</param>
            /// <returns>the print state</returns>
        public PrintState PrintVolumeCalibrationAnalysis(ToutatisResult result,
                                                        bool isCalibrationRejected, Amount previousAmount)
        {
            // As in the other calibration reports, the content comes from a report object built
            // per call, not from the shared builder.
            if (result == null)
            {
                return PrintState.PrintError;
            }

            try
            {
                var checkPrinterConnection = ValidatePrinterConnection();
                if (checkPrinterConnection == PrintState.Connected)
                {
                    var volumeCalibrationReport = new VolumeCalibrationReport(result,
                                                                                _resultsRepository,
                                                                              _modelParameters,
                                                                              _deviceName,
                                                                              _systemSettings,
                                                                              isCalibrationRejected, previousAmount);
                    volumeCalibrationReport.FillPrintoutContent();
                    return PrintReport(volumeCalibrationReport.PrintoutContent)
                               ? PrintState.PrintSuccess
                               : PrintState.PrintError;
                }
                return checkPrinterConnection;
            }
            catch (PrinterException)
            {
                return PrintState.PrintError;
            }
        }

        #endregion

        #region Data log TABLE content

        /// <summary>
        /// Open the connection with the printer and send the results stocked in the datalog to print.
        /// </summary>
        /// <param name="results"> the ToutatisResult list to print</param>
        /// <param name="applicationName"> the name of the app</param>
        /// <param name="dateFilter">the interval time in the datalog</param>
        /// <param name="operatorName">the operator name</param>
        /// <returns>the print state.</returns>
        public PrintState PrintDataLogTableResults(IEnumerable<ToutatisResult> results, string applicationName, 
                                                   string dateFilter, string operatorName)

        {
            // Both the results and the application name are required. Missing input is reported as
            // Disconnected, not PrintError.
            if (results == null || applicationName == null)
            {
                return PrintState.Disconnected;
            }

            // The builder is reset before the connection check, so a failed connection still
            // leaves an empty Printout behind.
            ResetSystemPrinter();

            try
            {
                var state = ValidatePrinterConnection();
                if (state == PrintState.Connected)
                {
                    // The result type used for the table comes from the repository's current
                    // filter, not from the results themselves.
                    _builder.AddTableResults(results, _resultsRepository.Filter.ResultType, applicationName, dateFilter, operatorName);
                    return PrintReport(_builder.Printout) ? PrintState.PrintSuccess : PrintState.PrintError;
                }
                return state;
            }
            catch (PrinterException)
            {
                return PrintState.PrintError;
            }
        }

        /// <summary>
        /// Prints syringe results given as rows of strings. It follows the same reset, validate,
        /// build and print sequence as PrintDataLogTableResults, but it needs no application name.
        /// </summary>
        public PrintState PrintTableResultsForSyringe(IEnumerable<List<string>> results,
                                                      string dateFilter, string operatorName, IBurette burette)
        {
            if (results == null)
            {
                return PrintState.Disconnected;
            }

            ResetSystemPrinter();

            try
            {
                var state = ValidatePrinterConnection();
                if (state == PrintState.Connected)
                {
                    _builder.AddTableResultsForSyringe(results, _resultsRepository.Filter.ResultType, dateFilter, operatorName, burette);
                    return PrintReport(_builder.Printout) ? PrintState.PrintSuccess : PrintState.PrintError;
                }
                return state;
            }
            catch (PrinterException)
            {
                return PrintState.PrintError;
            }
        }
        #endregion

        #region Datalog DETAILED RESULTS content

        /// <summary>
        /// Open the connection with the printer and send the data log detailed results to print.
        /// </summary>
        /// <param name="results">the Toutatis result to print</param>
        /// <returns>the print state</returns>
        public PrintState PrintDataLogDetailedResult(ToutatisResult results)
        {
            // A result without an application name is rejected with Disconnected, as in
            // PrintDataLogTableResults.
            if (results == null || results.ApplicationName == null)
            {
                return PrintState.Disconnected;
            }

            ResetSystemPrinter();

            try
            {
                var state = ValidatePrinterConnection();
                if (state == PrintState.Connected)
                {
                    _builder.AddDetailedResult(results, _resultsRepository, _systemSettings.TemperatureUnit);
                    return PrintReport(_builder.Printout) ? PrintState.PrintSuccess : PrintState.PrintError;
                }
                return state;
            }
            catch (PrinterException)
            {
                return PrintState.PrintError;
            }
        }

        /// <summary>
        /// The temperature unit comes from the instance settings. The settings argument is passed
        /// through to the builder alongside it.
        /// </summary>
        public PrintState PrintDetailedResultForSyringe(SyringeTestResults results, IBurette burette,
                                                        ISyringeTestConfigurationProvider syringeTestConfigurationProvider,
                                                        SystemSettings settings)
        {
            if (results == null)
            {
                return PrintState.Disconnected;
            }

            ResetSystemPrinter();

            try
            {
                var state = ValidatePrinterConnection();
                if (state == PrintState.Connected)
                {
                    _builder.AddDetailedResultForSyringe(results, _systemSettings.TemperatureUnit, burette, syringeTestConfigurationProvider, settings);
                    return PrintReport(_builder.Printout) ? PrintState.PrintSuccess : PrintState.PrintError;
                }
                return state;
            }
            catch (PrinterException)
            {
                return PrintState.PrintError;
            }
        }

        #endregion

        #region SYSTEM INFORMATIONS

        /// <summary>
        /// Open the connection with the printer and print the system information.
        /// </summary>
        /// <param name="toutatisSystemInformation">the toutatis system informations to print</param>
        /// <returns>the print state</returns>
        public PrintState PrintSystemInformations(ToutatisSystemInformation toutatisSystemInformation)
        {
            // Null system information gives Disconnected. Otherwise the sequence is reset,
            // validate, build and print.
            if (toutatisSystemInformation == null)
            {
                return PrintState.Disconnected;
            }

            ResetSystemPrinter();

            try
            {
                var state = ValidatePrinterConnection();
                if (state == PrintState.Connected)
                {
                    _builder.AddSystemInformation(toutatisSystemInformation);
                    return PrintReport(_builder.Printout) ? PrintState.PrintSuccess : PrintState.PrintError;
                }
                return state;
            }
            catch (PrinterException)
            {
                return PrintState.PrintError;
            }
        }
        #endregion

        #region Maintenance SCHEDULE content

        /// <summary>
        /// Open the connection with the printer and send the maintenance periodicity to print.
        /// </summary>
        /// <param name="maintenancePeriodicity">the maintenance periodicity to print</param>
        /// <returns>the print state</returns>
        public PrintState PrintMaintenanceSchedule(MaintenancePeriodicity maintenancePeriodicity)
        {
            // The builder call fills _builder.Printout, which is then printed like the other
            // builder-based reports.
            if (maintenancePeriodicity == null)
            {
                return PrintState.Disconnected;
            }

            ResetSystemPrinter();

            try
            {
                var state = ValidatePrinterConnection();
                if (state == PrintState.Connected)
                {
                    _builder.GetMaintenanceSchedule(maintenancePeriodicity);
                    return PrintReport(_builder.Printout) ? PrintState.PrintSuccess : PrintState.PrintError;
                }
                return state;
            }
            catch (PrinterException)
            {
                return PrintState.PrintError;
            }
        }

        #endregion

        #region Operator Method INFORMATIONS

        /// <summary>
        /// Open the connection with the printer and print a operators list.
        /// </summary>
        /// <param name="operators">the operators list to print</param>
        /// <returns>he print state</returns>
        public PrintState PrintOperators(IEnumerable<User> operators)
        {
            // A null list gives Disconnected. An empty list is still passed to the builder and
            // printed.
            if (operators == null)
            {
                return PrintState.Disconnected;
            }

            ResetSystemPrinter();

            try
            {
                var state = ValidatePrinterConnection();
                if (state == PrintState.Connected)
                {
                    _builder.AddOperators(operators);
                    return PrintReport(_builder.Printout) ? PrintState.PrintSuccess : PrintState.PrintError;
                }
                return state;
            }
            catch (PrinterException)
            {
                return PrintState.PrintError;
            }
        }
        #endregion

        #region DataLog GRAPH RESULTS content

        /// <summary>
        /// Open the connection with the printer and send the graph data log results to print.
        /// </summary>
        /// <param name="x">the x coordinate of the graph</param>
        /// <param name="y">the y coordinate of the graph</param>
        /// <param name="yUnit">the unit of the Y coordinate</param>
        /// <param name="xUnit">the unit of the X coordinate</param>
        /// <param name="resultName">the title of the graph</param>
        /// <param name="applicationName">the application name associated to the results</param>
        /// <param name="filterDate">the time line used to filter the datalog results</param>
        /// <param name="operatorName">the operator name</param>
        /// <param name="upperBound">the max bound</param>
        /// <param name="lowerBound">the lower bound</param>
        /// <param name="active">is it active</param>
        /// <returns>the print state</returns>
        public PrintState PrintGraph(List<double> x, List<double> y, string yUnit, string xUnit, string resultName, string applicationName,
                                     string filterDate,string operatorName, 
                                     double upperBound, double lowerBound, bool active)
        {
            // Only x, y and the application name are checked. The unit strings, result name,
            // filter date and operator name go to the builder unchecked.
            if (x == null || y == null || applicationName == null)
            {
                return PrintState.Disconnected;
            }

            ResetSystemPrinter();
            try
            {
                var state = ValidatePrinterConnection();
                if (state == PrintState.Connected)
                {
                    _builder.AddGraph(x, y, yUnit, xUnit, resultName,applicationName , filterDate, operatorName,upperBound, lowerBound, active);
                    return PrintReport(_builder.Printout) ? PrintState.PrintSuccess : PrintState.PrintError;
                }
                return state;
            }
            catch (PrinterException)
            {
                return PrintState.PrintError;
            }
        }
        #endregion

        #region Datalog-Electrode Calibrations

        /// <summary>
        /// Unlike the other print methods this one returns a bool. False covers null input, any
        /// non-Connected state and a PrinterException, so callers cannot tell these cases apart.
        /// </summary>
        public bool PrintElectrodeCalibrations(List<ElectrodeCalibrationHistory> calibrationHistories, IElectrodeDescription electrodeDescription, 
                                               string filterDate, string operatorName)
        {
            if (calibrationHistories == null || electrodeDescription == null)
            {
                return false;
            }

            ResetSystemPrinter();

            try
            {
                var state = ValidatePrinterConnection();
                if (state == PrintState.Connected)
                {
                    _builder.AddElectrodeCalibrations(calibrationHistories, electrodeDescription, filterDate, operatorName);
                    return PrintReport(_builder.Printout);
                }
            }
            catch (PrinterException)
            {
            }
          
                
            // The method reaches this point when the connection was not Connected or a
            // PrinterException was caught.
            return false;
        }
        #endregion

        #region ADD Application

            #region APPLICATION

            /// <summary>
            /// apply toutatis application to printout file
            /// </summary>
            /// <param name="applicationList">all applications to print</param>
            /// <returns>the print state</returns>
            public PrintState PrintApplications(IEnumerable<ToutatisApplication> applicationList)
            {
                // A null list gives Disconnected. The sequence is the same reset, validate, build
                // and print used by the other builder-based methods.
                if (applicationList == null)
                {
                    return PrintState.Disconnected;
             
                }
                ResetSystemPrinter();
                try
                {
                    var state = ValidatePrinterConnection();
                    if (state == PrintState.Connected)
                    {
                        _builder.AddApplications(applicationList);
                        return PrintReport(_builder.Printout) ? PrintState.PrintSuccess : PrintState.PrintError;
                    }
                    return state;
                }
                catch (PrinterException)
                {
                    return PrintState.PrintError;
                }
            }

            /// <summary>
            /// apply toutatis application to printout file
            /// </summary>
            /// <param name="applicationLines">the application to print</param>
            /// <returns>print to the printout, according to the given list</returns>
            public PrintState PrintApplication(IEnumerable<PrintLine> applicationLines)
            {
                // A null sequence of rows gives Disconnected. Each row's Header flag is
                // interpreted by the builder.
                if (applicationLines == null)
                {
                    return PrintState.Disconnected;                    
                }
                ResetSystemPrinter();
                try
                {
                    var state = ValidatePrinterConnection();
                    if (state == PrintState.Connected)
                    {
                        _builder.AddApplication(applicationLines);
                        return PrintReport(_builder.Printout) ? PrintState.PrintSuccess : PrintState.PrintError;
                    }
                    return state;
                }
                catch (PrinterException)
                {
                    return PrintState.PrintError;
                }
            }

            #endregion

        /// <summary>
        /// Reset the fields used by the printout builder
        /// </summary>
        private void ResetSystemPrinter()
        {
            // The model name, temperature unit and device name are re-read from the instance state
            // on each call.
            _builder.InstrumentId = _modelParameters.ModelName;
            _builder.TemperatureUnit = _systemSettings.TemperatureUnit;
            _builder.DeviceName = _deviceName;
            // Clearing is needed because the builder is shared. Without it, content from the
            // previous printout would be printed again.
            _builder.Printout.Clear();
        }
        #endregion 

        #region Communication

            #region CONNECTION STATE

        /// <summary>
        /// Test the connection on the LTP port. 
        /// A printer must be connected and in a valid state.
        /// </summary>
        /// <returns> Connected if all is UP.</returns>
        private static PrintState ValidatePrinterConnection()
        {
            // A missing tool is created here, but this call still reports Disconnected. Only a
            // later call can connect with the new tool.
            if (_printerTool == null)
            {
                _printerTool = new PrinterTool();
                return PrintState.Disconnected;
            }

            // Disconnected is the result for any connection status not listed in the switch.
            var state = PrintState.Disconnected;
            var connectionStatus = _printerTool.Connect("LPT1:");

            switch (connectionStatus)
            {
                // Success is taken as Connected without asking GetStatus, unlike
                // GetConnectionStatus.
                case ConnectionStatus.Success:
                    state = PrintState.Connected;
                    break;
                // As in GetConnectionStatus, a shared port with a ready printer is usable.
                // Otherwise the port is released and SharingViolation is returned, instead of
                // NoPrinter.
                case ConnectionStatus.ErrorSharingViolation:
                    if(_printerTool.PortTypeConnected() && _printerTool.GetStatus() != PrinterGetStatus.PrinterError)
                    {
                        state = PrintState.Connected;
                    }   
                    else
                    {
                        _printerTool.Disconnect();
                        state = PrintState.SharingViolation;
                    }
                    break;
                // For access denied, invalid name and timeout the state is returned without
                // calling Disconnect.
                case ConnectionStatus.ErrorAccessDenied:
                    state = PrintState.AccessDenied;
                    break;
                case ConnectionStatus.ErrorInvalidName:
                    state = PrintState.InvalidPortName;
                    break;
                case ConnectionStatus.ErrorTimeout:
                    state = PrintState.TimedOut;
                    break;
            }

            return state;
        }
        #endregion

            #region PRINT ON PRINTER

            #region PRINT ON THREAD

        /// <summary>
        /// Execute the SendData on a thread in order to avoid the application to freeze
        /// if the connection with the printer is lost while printing.
        /// Timeout = 5000 ms.
        /// </summary>
        /// <param name="content">the print contents</param>
        /// <returns>True if the sendata was performed in the timeout, false otherwise.</returns>
        private static bool PrintOnThread(PrintDataContent content)
           {
               // The flag starts false. Only PrintContent completing all of its sends sets it to
               // true before the Join returns.
               try
               {
                   _isPrintingdoneWithoutError = false;

                   // The lambda captures content so that the worker thread prints this one item.
                   ThreadStart printThreadDelegate = null;
                   
                   if(printThreadDelegate == null)
                   {
                       printThreadDelegate = () => PrintContent(content);
                   }

                   var printThread = new Thread(printThreadDelegate);
                   printThread.Start();
                   // Join waits at most 5000 ms. For example, if the send of an item takes 7 s,
                   // Join returns after 5 s with the flag still false.
                   printThread.Join(5000);

                   // A false flag here means either a timeout or an exception caught inside
                   // PrintContent. In both cases the thread and the printer transfer are aborted.
                   if (!_isPrintingdoneWithoutError)
                   {
                       printThread.Abort();
                       _printerTool.Abort();    
                   }

                   // Even a send that finished in time counts as failed unless GetStatus reports
                   // Success afterwards.
                   var status = _printerTool.GetStatus();                   
                   _isPrintingdoneWithoutError = _isPrintingdoneWithoutError && status == PrinterGetStatus.Success;
               }
               catch (Exception)
               {
                   return false;
               }
               
               return _isPrintingdoneWithoutError;
           }
            #endregion

            #region Print Report content

        /// <summary>
        /// Send to the printer the actual content.
        /// </summary>
        /// <param name="content">the current content</param>
        private static bool PrintReport(PrintoutContent content)
        {
            // The sections go out in this order: HeaderName, HeaderContent, Description,
            // CurvePath, FinalResult. Each later section is sent only while the earlier ones
            // succeeded.
            var result = false;
            
            try
            {
                // A content whose HeaderName is null prints nothing and returns false. The finally
                // block still disconnects.
                if(content.HeaderName != null)
                {
                    if (content.HeaderName != null)
                    {
                        result = SendPrintContent(content.HeaderName);
                    }
                    // The null checks allow a report to leave any section after the header unset.
                    if (result && content.HeaderContent != null)
                    {
                        result = SendPrintContent(content.HeaderContent);
                    }
                    if (result && content.Description != null)
                    {
                        result = SendPrintContent(content.Description);
                    }
                    if (result && content.CurvePath != null)
                    {
                        result = SendPrintContent(content.CurvePath);
                    }
                    if (result && content.FinalResult != null)
                    {
                        // The return of this send is not stored, so the paper feed below depends
                        // only on the earlier sections.
                        SendPrintContent(content.FinalResult);
                    }

                    // Paper is fed only after the sections succeeded, and the feed's own outcome
                    // becomes the result.
                    if (result)
                    {
                        result = PaperFeed();
                    }
                }
            }
            catch (Exception)
            {
                result = false;
            }
            finally
            {
                // Every PrintReport ends with the port closed. The next print therefore reconnects
                // through ValidatePrinterConnection.
                _printerTool.Disconnect();
            }

            return result;
           
        }
            #endregion

            #region PRINT FORMATING

        /// <summary>
        /// Send text, command or curve to the printer
        /// </summary>
        /// <param name="content">the content to print</param>
        /// <returns>True if the printer no certain bug during printing</returns>
        private static bool SendPrintContent(ICollection<PrintDataContent> content)
        {
            // An empty collection sends nothing and returns true.
            var result = true;
            
            foreach (var item in content)
            {
                // Items are sent one at a time, each on its own worker thread. The loop stops at
                // the first item that fails or times out.
                result = PrintOnThread(item);
                if (!result)
                {
                    break;
                }
            }

            // The collection is emptied whether or not printing succeeded. PrintoutContent is
            // consumed, and printing it again sends nothing from this section.
            content.Clear();

            if(result)
            {
                // The flag is set after a section succeeds, which PrintOnThread resets again
                // before the next item.
                _isPrintingdoneWithoutError = true;
            }

            return result;
        }
        #endregion

            #region SEND ON THE PRINTER

        /// <summary>
        /// apply formatting to the text.
        /// </summary>
        /// <param name="item"></param>
        private static void PrintContent(PrintDataContent item)
        {
            // Runs on the worker thread started by PrintOnThread. Its only result is the shared
            // flag.
            try
            {
                if(item.IsCurve)
                {
                    // A curve item's Text is handed to SendDataFile, with no formatting commands
                    // around it.
                    _printerTool.SendDataFile(item.Text);
                }
                else
                {
                    // Formatting is switched on in a fixed order before the text: bold, double
                    // width, double height, small font.
                    if (item.IsBold)
                    {
                        _printerTool.SendBinary(EnableEmphazise());
                    }
                    if (item.IsDoubleWidth)
                    {
                        _printerTool.SendBinary(EnableWidth());
                    }
                    if (item.IsDoubleHeight)
                    {
                        _printerTool.SendBinary(EnableHeight());
                    }
                    if(item.IsSmallFontEnabled)
                    {
                        _printerTool.SendBinary(EnableSmallFont());
                    }

                    _printerTool.SendText(item.Text);

                    // The same flags switch each mode off again after the text, so formatting
                    // never carries over to the next item.
                    if (item.IsBold)
                    {
                        _printerTool.SendBinary(DisableEmphazise());
                    }
                    if (item.IsDoubleWidth)
                    {
                        _printerTool.SendBinary(DisableWidth());
                    }
                    if (item.IsDoubleHeight)
                    {
                        _printerTool.SendBinary(DisableHeight());
                    }
                    if (item.IsSmallFontEnabled)
                    {
                        // Small font has no separate disable command. The normal font command is
                        // sent to undo it.
                        _printerTool.SendBinary(EnableNormalFont());
                    }
                }

                // This line is reached only when every send above completed without throwing.
                _isPrintingdoneWithoutError = true;
            }
            catch (Exception)
            {
                // A failure of the printer, as the abort at the timeout, ends the print with _isPrintingdoneWithoutError false.
            }
        }

        /// <summary>
        /// Sends a single unformatted item of three newlines through the normal item path, so it is
        /// subject to the same 5000 ms limit.
        /// </summary>
        private static bool PaperFeed()
        {
            return SendPrintContent(new List<PrintDataContent>
            {
               new PrintDataContent
               {
                  Text = Environment.NewLine + Environment.NewLine + Environment.NewLine
               }   
            });
        }
            
        #endregion  
        #endregion

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are removed from builds that
        /// do not define DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        private static void DebugPrintContents(IEnumerable<PrintDataContent> content)
        {
            foreach(var item in content)
            {
                Debug.Write(item.Text);
            }
        }

        /// <summary>
        /// Writes a short separator on WinCE devices and a long dashed line elsewhere. Like the
        /// method above, it is compiled out of builds without DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        private static void DebugPrintSeparator(bool start)
        {
            Debug.Write(SystemHelper.IsWinCEDevice
                            ? Environment.NewLine + "-.." + Environment.NewLine
                            : Environment.NewLine +
                              "--=-----------------------------------------------------=--" +
                              Environment.NewLine);
        }
              
        #region Printer Command

        /// <summary>
        /// Each formatting command has a matching Disable or reset method. PrintContent sends the
        /// enable bytes before an item's text and the matching bytes after it.
        /// </summary>
        private static byte[] EnableWidth()
        {
            byte[] printByte = { 0x1B, 0x57, 0xFF };
            return printByte;
        }

        private static byte[] DisableWidth()
        {
            byte[] printByte = { 0x1B, 0x57, 0x00 };
            return printByte;
        }


        private static byte[] EnableHeight()
        {
            byte[] printByte = { 0x1B, 0x77, 0xFF };
            return printByte;
        }

        private static byte[] DisableHeight()
        {
            byte[] printByte = { 0x1B, 0x77, 0x00 };
            return printByte;
        }


        private static byte[] EnableEmphazise()
        {
            byte[] printByte = { 0x1B, 0x45 };
            return printByte;
        }

        private static byte[] DisableEmphazise()
        {
            byte[] printByte = { 0x1B, 0x46 };
            return printByte;
        }

        /// <summary>
        /// Paired with EnableNormalFont, which PrintContent sends to leave small font mode.
        /// </summary>
        private static byte[] EnableSmallFont()
        {
            byte[] printByte = {0x12, 0x46, 0x00 };
            return printByte;
        }

        private static byte[] EnableNormalFont()
        {
            byte[] printByte = { 0x12, 0x46, 0x01 };
            return printByte;
        }

        #endregion
        #endregion
    }

    /// <summary>
    /// A plain property bag with no logic. Nothing here sets or validates its properties, so they
    /// keep their default values until a caller assigns them.
    /// </summary>
    public class SyringeVolumetricTestResult
    {
        public Solution LiquidName { get; set; }
        public Magnitude AirPressure { get; set; }
        public Magnitude CorrectionFactor { get; set; }
        public Celsius Temperature { get; set; }
        public DateTime DateTime { get; set; }
        public string SoftwareVersion { get; set; }
        public SyringeParameters Syringe { get; set; }
        public SyringeId SyringeId { get; set; }
        public IList<SyringeVolumeDetails> SyringeVolumeDetails { get; set; }
        public ResultCurve Curve { get; set; }
        public string Result { get; set; }
    }

    /// <summary>
    /// A data holder for syringe volume results. No rule in this class links NominalVolume,
    /// RealVolume and ErrorPercentage; any such relation is up to whoever fills it.
    /// </summary>
    public class SyringeVolumeDetails
    {
        public int Addition { get; set; }
        public Magnitude NominalVolume { get; set; }
        public Magnitude RealVolume { get; set; }
        public Magnitude ErrorPercentage { get; set; }
    }
}
