/*
 * Runs one electrode calibration as a state machine inside AnalysisProcess. Each pass of the
 * do-while switches on processState, does one step and picks the next state, until the Exit case
 * sets exit. The path starts by checking probes and installed applications, chooses the electrode
 * and then the application (automatically when there is one choice, otherwise through the user),
 * and stores them in RunContext. It then repeats start, optional stirring, measurement and
 * per-solution result for each calibration solution, and ends by calculating, showing and
 * validating or rejecting the overall result. The states share CalibrationData,
 * _selectedSmartProbeData, storageResults, errorMessage and UserChoice, which is read after each
 * WaitForUserChoice.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;
using ToutatisResult = ElriLix.Geneva.Toutatis.WinCE.Data.ToutatisResult;
using MeasurementResult = ElriLix.Geneva.Toutatis.WinCE.Data.MeasurementResult;
using ElriLix.Geneva.Toutatis.Printer;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Performs electrode calibration
    /// </summary>
    public partial class ElectrodeCalibrationSequencer : AnalysisSequencer
    {
        #region Nested type

        /// <summary>
        /// Steps of the calibration state machine. Each value has one case in AnalysisProcess,
        /// which does its work and assigns the next value; Ready is the entry state and Exit is the
        /// only state that ends the loop.
        /// </summary>
        private enum ProcessState
        {
            Ready,
            CheckNumberOfCalibrableProbes,
            SelectElectrode,
            CheckNumberOfCalibrationParameters,
            SelectApplication,
            StoreComponents,
            CalibrationSolutionWaitForStart,
            CalibrationSolutionpHStirring,
            CalibrationSolutionMeasurement,
            CalibrationSolutionProcessResult,
            CalibrationSolutionpHValue,
            CalibrationSolutionCondValue,
            CalibrationSolutionCalculateResult,
            CalibrationSolutionDisplayResult,
            /// <summary>
            /// Reached when the user does not start a solution or stops a measurement; it goes to
            /// the result calculation only when at least one solution was recognized.
            /// </summary>
            CalibrationResultExitOrContinue,
            CalibrationResultCalculation,
            CalibrationResultDisplay,
            CalibrationResultRejectWarning,
            /// <summary>
            /// Shows whatever errorMessage the failing state stored, waits for the user, then goes
            /// to Exit.
            /// </summary>
            ShowErrorThenExit,
            Exit
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Selects the user choice event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void SelectUserChoiceEventHandler(object sender, EventArgs args)
        {
            // Handler for the specialized worker's SelectUserChoiceEvent: it records Next as the
            // user choice, the same value the solution result display tests to start another
            // solution.
            SetUserChoice(UserChoice.Next);
        }

        #endregion

        #region AnalysisProcess Override

        /// <summary>
        /// Actual analysis process
        /// </summary>
        protected override void AnalysisProcess()
        {
            // Created in StoreComponents and used by every later calibration state; it stays null
            // if the run ends before that step, which is why Exit checks it before unsubscribing
            // and terminating.
            SpecializedElectrodeCalibrationWorker currentSpecializedElectrodeCalibrationWorker = null;

            // Filled in CheckNumberOfCalibrableProbes; Exit clears it only when it was set,
            // because an early error can reach Exit while it is still null.
            List<CalibrableSmartProbeData> calibrableSmartProbesData = null;
            // Collects per-solution results from ProcessCalibrationMeasurementResult and is passed
            // again to CalculateCalibrationResult; it is cleared in Ready and in Exit.
            List<ElectrodeOperationResult> storageResults = new List<ElectrodeOperationResult>();

            // From this application selection:
            var selectedApplication = new KeyValuePair<ToutatisApplication, ElectrodeCalibrationParameters>();
            // Set by whichever state fails, just before it moves to ShowErrorThenExit, which logs,
            // displays and sends it.
            var errorMessage = string.Empty;
            var exit = false;
            // The loop always starts at Ready, and only the Exit case sets exit, so every path,
            // including errors and user aborts, passes through the Exit cleanup.
            var processState = ProcessState.Ready;
            do
            {
                switch (processState)
                {

                #region Communication

                #region Initialization

                    // Resets the instance state that persists between runs, such as the
                    // recognized-solution count, the selected probe and UserSelectedSmartProbe, so
                    // that a new run does not see the choices made in an earlier one.
                    case ProcessState.Ready:

                        // Reinit
                        CalibrationData.NumberOfCalibrationSolutionsRecognized = 0;
                        storageResults.Clear();
                        _selectedSmartProbeData = null;
                        calibrableSmartProbesData = null;
                        UserSelectedSmartProbe = null;
                        selectedApplication = new KeyValuePair<ToutatisApplication, ElectrodeCalibrationParameters>();

                        // With no connected probe the run stops with an error; otherwise at least
                        // one loaded application is required before any electrode is resolved.
                        var connectedSmartProbesCount = _probeConnector.Count();
                        if (connectedSmartProbesCount == 0)
                        {
                            Logger.Log(LoggerSeverity.Information, "RUN",
                                        "{0}.AnalysisProcess: No connected electrode", this);
                            errorMessage = Properties.Resources.NoConnectedElectrode;
                            processState = ProcessState.ShowErrorThenExit;
                        }
                        else if (RunContext.ApplicationsLoaded.AllItems.Any())
                        {
                            processState = ProcessState.CheckNumberOfCalibrableProbes;
                        }
                        else
                        {
                            Logger.Log(LoggerSeverity.Information, "RUN",
                                        "{0}.AnalysisProcess: No application installed", this);
                            errorMessage = Properties.Resources.NoCalibrationParameter;
                            processState = ProcessState.ShowErrorThenExit;
                        }
                        break;

                #endregion

                #region Electrode selection

                    case ProcessState.CheckNumberOfCalibrableProbes:
                        var availableApplications = RunContext.ApplicationsLoaded.AllItems;
                        // Keeps the resolver's electrodes that can be calibrated with the loaded
                        // applications. With 0 the run errors out, with 1 it is taken without
                        // asking, and with 2 or more every candidate is offered in the electrode
                        // selection view.
                        calibrableSmartProbesData = ElectrodeResolver.SelectElectrodesToCalibrate(availableApplications, _probeConnector).ToList();
                        var calibrableProbeNumber = calibrableSmartProbesData.Count;
                        switch (calibrableProbeNumber)
                        {
                            case 0:
                                errorMessage = Properties.Resources.ElectrodeNotCalibrable;
                                processState = ProcessState.ShowErrorThenExit;
                                break;

                            case 1:
                                _selectedSmartProbeData = calibrableSmartProbesData.First();
                                processState = ProcessState.CheckNumberOfCalibrationParameters;
                                break;

                            default:
                                Logger.Log(LoggerSeverity.Warning, "RUN",
                                            "{0}.AnalysisProcess: Electrodes conflicts", this);
                                // The selection view gets the probes as ISmartProbe items, taken
                                // in the same order as calibrableSmartProbesData.
                                var electrodes = calibrableSmartProbesData.Select(calibrableData => calibrableData.CalibrableSmartProbe).Cast<ISmartProbe>().ToList();
                                UsableSmartProbes = electrodes;
                                processState = ProcessState.SelectElectrode;
                                break;
                        }
                        break;

                    case ProcessState.SelectElectrode:
                        ViewNavigator.ChangeView(AnalysisState.ElectrodeSelection);
                        // UserChoice is read after WaitForUserChoice returns. Only Select
                        // continues; any other choice ends the run through Exit without an error
                        // message.
                        WaitForUserChoice();
                        switch (UserChoice)
                        {
                            case UserChoice.Select:
                                {
                                    // The user's probe is matched to the candidates by both
                                    // ParameterId and Name, and the first candidate that matches
                                    // becomes the selection.
                                    foreach (CalibrableSmartProbeData calibrableData in calibrableSmartProbesData)
                                    {
                                        if (calibrableData.CalibrableSmartProbe.ParameterId == UserSelectedSmartProbe.ParameterId && calibrableData.CalibrableSmartProbe.Name == UserSelectedSmartProbe.Name)
                                        {
                                            _selectedSmartProbeData = calibrableData;
                                            break;
                                        }
                                    }
                                    Logger.Log(LoggerSeverity.Warning, "RUN",
                                                "{0}.AnalysisProcess: User selected electrode {1}", this, _selectedSmartProbeData.CalibrableSmartProbe.Name);
                                    processState = ProcessState.CheckNumberOfCalibrationParameters;
                                }
                                break;

                            default:
                                Logger.Log(LoggerSeverity.Warning, "RUN",
                                            "{0}.AnalysisProcess: User aborted electrode selection", this);
                                processState = ProcessState.Exit;
                                break;
                        }
                        break;

                #endregion

                #region Application selection

                    case ProcessState.CheckNumberOfCalibrationParameters:
                        // An electrode with one parameter set uses it directly. With several, the
                        // resolver is asked for the conflicting applications, and the user chooses
                        // only when it returns more than one. Otherwise the first parameter pair
                        // is used, for example 3 parameter sets but 1 conflicting application
                        // gives Parameters.First().
                        if (_selectedSmartProbeData.Parameters.Count > 1)
                        {
                            Logger.Log(LoggerSeverity.Information, "RUN",
                                        "{0}.AnalysisProcess: app. conflicts", this);
                            var usableToutatisApplications = ElectrodeResolver.SelectConflictingApplicationsForElectrodeCalibration(_selectedSmartProbeData);
                            var usableApplicationsArray = usableToutatisApplications.ToArray();
                            if (usableApplicationsArray.Length > 1)
                            {
                                // The candidate applications and the selected probe are stored
                                // before switching to the application selection view.
                                CalibrationData.UsableApplications = usableApplicationsArray;
                                UserSelectedSmartProbe = _selectedSmartProbeData.CalibrableSmartProbe;
                                processState = ProcessState.SelectApplication;
                            }
                            else
                            {
                                selectedApplication = _selectedSmartProbeData.Parameters.First();

                                Logger.Log(LoggerSeverity.Information, "RUN",
                                             "{0}.AnalysisProcess: Selected app.= {1}", this, selectedApplication.Key.Name);

                                processState = ProcessState.StoreComponents;
                            }
                        }
                        else
                        {
                            selectedApplication = _selectedSmartProbeData.Parameters.First();

                            Logger.Log(LoggerSeverity.Information, "RUN",
                                                "{0}.AnalysisProcess: Selected app.= {1}", this, selectedApplication.Key.Name);

                            processState = ProcessState.StoreComponents;
                        }
                        break;

                    case ProcessState.SelectApplication:
                        ViewNavigator.ChangeView(AnalysisState.ElectrodeCalibrationApplicationSelection);
                        WaitForUserChoice();
                        // Exit aborts. Any other choice looks up the parameter pair whose key
                        // equals CalibrationData.UserSelectedApplication; First with a predicate
                        // throws InvalidOperationException if no key matches.
                        if (UserChoice == UserChoice.Exit)
                        {
                            Logger.Log(LoggerSeverity.Warning, "RUN",
                                        "{0}.AnalysisProcess: User aborted app. selection", this);
                            processState = ProcessState.Exit;
                        }
                        else
                        {
                            selectedApplication = _selectedSmartProbeData.Parameters.First(kvp => Equals(kvp.Key, CalibrationData.UserSelectedApplication));
                            Logger.Log(LoggerSeverity.Warning, "RUN",
                                                                   "{0}.AnalysisProcess: User selected app. {1}", this, selectedApplication.Key.Name);
                            processState = ProcessState.StoreComponents;
                        }
                        break;

                #endregion

                #region Components affectations

                    // Binds the chosen application and electrode into RunContext. The electrode
                    // becomes the measure provider and takes the application's reminder, and raw
                    // data handling is set up under the application name.
                    case ProcessState.StoreComponents:
                        Logger.Log(LoggerSeverity.Information, "RUN",
                                     "{0}.AnalysisProcess: Electrode= {1}", this, _selectedSmartProbeData.CalibrableSmartProbe.Name);
                        RunContext.Application = selectedApplication.Key;
                        RunContext.MeasureProvider = _selectedSmartProbeData.CalibrableSmartProbe;
                        RunContext.MeasureProvider.Reminder = selectedApplication.Value.Reminder;

                        InitializeRawDataManagement(RunContext.Application.Name);

                        // The stirrer speed comes from the chosen application's parameters and is
                        // reused by both the stirring and the measurement workers.
                        CalibrationData.StirrerSpeed = selectedApplication.Value.StirrerSpeed;

                        // We set the latest factory calibration data
                        _selectedSmartProbeData.CalibrableSmartProbe.UseFactoryCalibrationResult();

                        // Operation workers creation / intialization
                        currentSpecializedElectrodeCalibrationWorker = OperationWorkerFactory.CreateSpecializedElectrodeCalibrationWorker(Logger, _selectedSmartProbeData.CalibrableSmartProbe, CalibrationData, selectedApplication.Value, _numericInput, SettingsProvider.CurrentSettings.TemperatureUnit);
                        // The factory returns null when it has no specialized worker for this
                        // electrode type, and the run stops with an error.
                        if (currentSpecializedElectrodeCalibrationWorker == null)
                        {
                            errorMessage = Properties.Resources.ElectrodeTypeNotCalibrable;
                            processState = ProcessState.ShowErrorThenExit;
                        }
                        else
                        {
                            // The worker is prepared in order: description first, then the choice
                            // event subscription, and then Initialize with the measure provider.
                            // The subscription is removed again in Exit.
                            processState = ProcessState.CalibrationSolutionWaitForStart;
                            currentSpecializedElectrodeCalibrationWorker.SetElectrodeCalibrationDescription();
                            currentSpecializedElectrodeCalibrationWorker.SelectUserChoiceEvent += SelectUserChoiceEventHandler;
                            currentSpecializedElectrodeCalibrationWorker.Initialize(RunContext.MeasureProvider);
                        }
                        break;

                #endregion

                #region Electrode calibration

                    // Each calibration solution starts here. Start goes to stirring and shows a
                    // waiting box, while any other choice goes to CalibrationResultExitOrContinue,
                    // so solutions already recognized are still calculated.
                    case ProcessState.CalibrationSolutionWaitForStart:
                        currentSpecializedElectrodeCalibrationWorker.SetCalibrationSolutionsInformation();
                        ViewNavigator.ChangeView(AnalysisState.ElectrodeCalibrationStart);

                        WaitForUserChoice();
                        processState = UserChoice == UserChoice.Start ? ProcessState.CalibrationSolutionpHStirring : ProcessState.CalibrationResultExitOrContinue;

                        if (processState == ProcessState.CalibrationSolutionpHStirring)
                        {
                            ViewNavigator.ShowAutoHideWaitingBox(Properties.Resources.StartingAnalysis);
                        }

                        break;

                    // Resets the current solution, increments Iteration and builds a stirring
                    // worker. A probe reported as disconnected stops the run with a not-connected
                    // message before the worker runs.
                    case ProcessState.CalibrationSolutionpHStirring:
                        Logger.Log(LoggerSeverity.Information, "RUN",
                                    "{0}.AnalysisProcess: Run cal. solution measurement", this);
                        RemoteDebugger.Initialize(1);
                        RemoteDebugger.InitializeValueGraph(_selectedSmartProbeData.CalibrableSmartProbe.ParameterId);
                        CalibrationData.CurrentCalibrationSolution.Reset();
                        ++Iteration;
                        CurrentOperationWorker = OperationWorkerFactory.CreateCalibrationStirringWorker(RunContext, _selectedSmartProbeData, Properties.Resources.BufferMeasurement,
                                                                                                            _stirrer, CalibrationData.StirrerSpeed, RemoteDebugger, ViewNavigator);
                        if ((RunContext.MeasureProvider != null) && (RunContext.MeasureProvider.ElectrodeHasBeenDisconnected))
                        {
                            errorMessage = ElectrodeResolver.NotConnectedMessage(Properties.Resources.RequiredElectrodeIsNotConnected, _probeConnector, RunContext.MeasureProvider.Name);
                            processState = ProcessState.ShowErrorThenExit;
                        }
                        else
                        {
                            // The stirring step runs only for a StirringDelayWorker with a
                            // non-zero delay. Any other worker, or a delay of 0, goes straight to
                            // measurement without calling DoOperation.
                            var stirringWorker = CurrentOperationWorker as StirringDelayWorker;

                            // keep it only if we have a stirring delay
                            if ((stirringWorker == null) || (stirringWorker.StirringDelay == 0))
                            {
                                processState = ProcessState.CalibrationSolutionMeasurement;
                            }
                            else
                            {
                                RequestViewChange();
                                var stirringResult = CurrentOperationWorker.DoOperation();
                                // A user stop leads to result calculation if anything was
                                // recognized, and a failure leads to an error. Any other outcome
                                // continues with the measurement.
                                switch (stirringResult)
                                {
                                    case OperationEnd.StopAskedByUser:
                                        Logger.Log(LoggerSeverity.Warning, "RUN",
                                                    "{0}.AnalysisProcess: Stop asked by user", this);
                                        processState = ProcessState.CalibrationResultExitOrContinue;
                                        break;
                                    case OperationEnd.Failure:
                                        // A failure is reported as a missing electrode when the
                                        // measure provider says it was disconnected; otherwise the
                                        // generic system failure text is used.
                                        errorMessage = RunContext.MeasureProvider != null && RunContext.MeasureProvider.ElectrodeHasBeenDisconnected
                                                           ? ElectrodeResolver.NotConnectedMessage(Properties.Resources.RequiredElectrodeIsNotConnected, _probeConnector, RunContext.MeasureProvider.Name)
                                                           : Properties.Resources.SystemFailure;
                                        processState = ProcessState.ShowErrorThenExit;
                                        break;
                                    default:
                                        processState = ProcessState.CalibrationSolutionMeasurement;
                                        break;
                                }
                            }
                        }
                        break;

                    // Resets the current solution and increments Iteration again. After a stirring
                    // delay, one solution therefore advances Iteration by two.
                    case ProcessState.CalibrationSolutionMeasurement:
                        Logger.Log(LoggerSeverity.Information, "RUN",
                                    "{0}.AnalysisProcess: Run cal. solution measurement", this);
                        RemoteDebugger.Initialize(1);
                        RemoteDebugger.InitializeValueGraph(_selectedSmartProbeData.CalibrableSmartProbe.ParameterId);
                        CalibrationData.CurrentCalibrationSolution.Reset();
                        ++Iteration;
                        CurrentOperationWorker = OperationWorkerFactory.CreateCalibrationMeasurementWorker(RunContext, Instrument.CommunicationManager, _selectedSmartProbeData,
                                                                                                            Properties.Resources.BufferMeasurement,
                                                                                                            _stirrer, CalibrationData.StirrerSpeed, RemoteDebugger, ViewNavigator);

                        // Same disconnection check as in stirring, done after the measurement
                        // worker is created and before it runs.
                        if ((RunContext.MeasureProvider != null) && (RunContext.MeasureProvider.ElectrodeHasBeenDisconnected))
                        {
                            errorMessage = ElectrodeResolver.NotConnectedMessage(Properties.Resources.RequiredElectrodeIsNotConnected, _probeConnector, RunContext.MeasureProvider.Name);
                            processState = ProcessState.ShowErrorThenExit;
                        }
                        else
                        {
                            RequestViewChange();
                            var measurementResult = CurrentOperationWorker.DoOperation();
                            // A user stop goes to CalibrationResultExitOrContinue and a failure
                            // goes to the error exit. Every other outcome moves on to processing
                            // the measured result.
                            switch (measurementResult)
                            {
                                case OperationEnd.StopAskedByUser:
                                    Logger.Log(LoggerSeverity.Warning, "RUN",
                                                "{0}.AnalysisProcess: Stop asked by user", this);
                                    processState = ProcessState.CalibrationResultExitOrContinue;
                                    break;
                                case OperationEnd.Failure:
                                    errorMessage = RunContext.MeasureProvider != null && RunContext.MeasureProvider.ElectrodeHasBeenDisconnected
                                                       ? ElectrodeResolver.NotConnectedMessage(Properties.Resources.RequiredElectrodeIsNotConnected, _probeConnector, RunContext.MeasureProvider.Name)
                                                       : Properties.Resources.SystemFailure;
                                    processState = ProcessState.ShowErrorThenExit;
                                    break;
                                default:
                                    processState = ProcessState.CalibrationSolutionProcessResult;
                                    break;
                            }
                        }
                        break;

                    case ProcessState.CalibrationSolutionProcessResult:
                        // Takes the first operation result as a MeasurementResult. The as cast
                        // yields null for another type, and First throws if the worker produced no
                        // results.
                        var measurementCalibrationResult = CurrentOperationWorker.OperationResults.First() as MeasurementResult;
                        CalibrationData.CurrentCalibrationSolution.MeasurementResult = measurementCalibrationResult;
                        if (RemoteDebugger != null)
                        {
                            RemoteDebugger.Terminate();
                        }

                        // At this step, user can rechange the calibration mode. We need to do this operation
                        currentSpecializedElectrodeCalibrationWorker.SetCalibrationSolutionModeData();
                        // The mode is read only after SetCalibrationSolutionModeData. Fixed and
                        // Automatic go straight to calculation, the two manual modes first show a
                        // value entry view, and any other mode ends with an error.
                        CalibrationMode calibrationMode = currentSpecializedElectrodeCalibrationWorker.CalibrationMode;
                        switch (calibrationMode)
                        {
                            case CalibrationMode.Fixed:
                            case CalibrationMode.Automatic:
                                processState = ProcessState.CalibrationSolutionCalculateResult;
                                break;

                            case CalibrationMode.pHManual:
                                processState = ProcessState.CalibrationSolutionpHValue;
                                break;

                            case CalibrationMode.ConductivityManual:
                                processState = ProcessState.CalibrationSolutionCondValue;
                                break;

                            default:
                                errorMessage = "Unknown Calibration Mode";
                                processState = ProcessState.ShowErrorThenExit;
                                break;
                        }
                        break;

                    // After the manual pH entry view, the run continues to calculation whatever
                    // choice is returned.
                    case ProcessState.CalibrationSolutionpHValue:
                        ViewNavigator.ChangeView(AnalysisState.ElectrodeCalibrationpHEntering);
                        WaitForUserChoice();
                        processState = ProcessState.CalibrationSolutionCalculateResult;
                        break;

                    // Same as the pH entry, but for a manually entered conductivity value.
                    case ProcessState.CalibrationSolutionCondValue:
                        ViewNavigator.ChangeView(AnalysisState.ElectrodeCalibrationConductivityEntering);
                        WaitForUserChoice();
                        processState = ProcessState.CalibrationSolutionCalculateResult;
                        break;

                    case ProcessState.CalibrationSolutionCalculateResult:
                        // Appends this solution's outcome to storageResults and then sends the
                        // current solution's data over the communication manager.
                        currentSpecializedElectrodeCalibrationWorker.ProcessCalibrationMeasurementResult(storageResults);
                        Instrument.CommunicationManager.SendElectrodeCalibrationSolutionData(CalibrationData.CurrentCalibrationSolution);
                        processState = ProcessState.CalibrationSolutionDisplayResult;
                        break;

                    // Next loops back to start another solution. Any other choice calculates the
                    // result if at least one solution was recognized, and otherwise exits without
                    // a result.
                    case ProcessState.CalibrationSolutionDisplayResult:
                        ViewNavigator.ChangeView(AnalysisState.ElectrodeCalibrationSolutionResult);
                        WaitForUserChoice();
                        if (UserChoice == UserChoice.Next)
                        {
                            Logger.Log(LoggerSeverity.Information, "RUN",
                                        "{0}.AnalysisProcess: User chooses to process next cal. solution", this);
                            processState = ProcessState.CalibrationSolutionWaitForStart;
                        }
                        else
                        {
                            if (CalibrationData.NumberOfCalibrationSolutionsRecognized > 0)
                            {
                                processState = ProcessState.CalibrationResultCalculation;
                            }
                            else
                            {
                                Logger.Log(LoggerSeverity.Warning, "RUN",
                                            "{0}.AnalysisProcess: User chooses to exit. No cal. solution was recognized", this);
                                processState = ProcessState.Exit;
                            }
                        }
                        break;

                #endregion

                #region Calibration result

                    case ProcessState.CalibrationResultExitOrContinue:
                        // With 0 recognized solutions the run exits; with 1 or more, for example
                        // 2, the calibration result is calculated from storageResults.
                        processState = CalibrationData.NumberOfCalibrationSolutionsRecognized == 0 ? ProcessState.Exit : ProcessState.CalibrationResultCalculation;
                        break;

                    case ProcessState.CalibrationResultCalculation:
                        // The result is calculated from all stored solution results, written into
                        // the probe with the selected user, and then sent. The later states read
                        // this result from CalibrationData.CalibrationResult.
                        currentSpecializedElectrodeCalibrationWorker.CalculateCalibrationResult(storageResults);
                        currentSpecializedElectrodeCalibrationWorker.SetCalibrationResultIntoSmartProbe(RunContext.AnalysisSequencer.SelectedUser);
                        Instrument.CommunicationManager.SendElectrodeCalibrationResult(CalibrationData.CalibrationResult);
                        processState = ProcessState.CalibrationResultDisplay;
                        break;

                    case ProcessState.CalibrationResultDisplay:
                        // ValidateCalibration records the calibration in Result, prints it, writes
                        // it to the probe and sends Result. Any other choice moves to the
                        // rejection warning.
                        ViewNavigator.ChangeView(AnalysisState.ElectrodeCalibrationResult);
                        WaitForUserChoice();
                        if (UserChoice == UserChoice.ValidateCalibration)
                        {
                            Logger.Log(LoggerSeverity.Information, "RUN",
                                        "{0}.AnalysisProcess: User validated cal. result", this);
                            Result.Type = ResultType.ElectrodeCalibration;
                            Result.Date = DateTime.Now;
                            Result.ApplicationName = selectedApplication.Key.Name;
                            Result.ApplicationId = selectedApplication.Key.DatabaseId;
                            Result.User = RunContext.AnalysisSequencer.SelectedUser;
                            Result.ElectrodeCalibrations.Add(CalibrationData.CalibrationResult);
                            ToutatisPrinter.PrintState printState = _printer.PrintElectrodeCalibrationAnalysis(Result, _selectedSmartProbeData.CalibrableSmartProbe, false);
                            // A print error is shown and sent, and the user is waited for, but the
                            // calibration is still written to the probe and the result is still
                            // sent afterwards.
                            if (printState == ToutatisPrinter.PrintState.PrintError)
                            {
                                RunContext.ErrorMessage = Properties.Resources.PrinterError;
                                ViewNavigator.ChangeView(AnalysisState.ShowError);
                                Instrument.CommunicationManager.SendErrorMessage(Properties.Resources.PrinterError);
                                WaitForUserChoice();
                            }

                            _selectedSmartProbeData.CalibrableSmartProbe.WriteCalibrationResult();
                            Instrument.CommunicationManager.SendResult(Result);
                            processState = ProcessState.Exit;
                        }
                        else
                        {
                            processState = ProcessState.CalibrationResultRejectWarning;
                        }
                        break;

                    // ConfirmRejection restores the probe's stored calibration result, then still
                    // fills Result and prints it with the last argument true. Any other choice
                    // returns to the result display.
                    case ProcessState.CalibrationResultRejectWarning:
                        ViewNavigator.ChangeView(AnalysisState.ElectrodeCalibrationReject);
                        WaitForUserChoice();
                        if (UserChoice == UserChoice.ConfirmRejection)
                        {
                            Logger.Log(LoggerSeverity.Warning, "RUN",
                                        "{0}.AnalysisProcess: User confirmed rejection", this);
                            _selectedSmartProbeData.CalibrableSmartProbe.RestoreCurrentCalibrationResultToStoredResult();
                            // processState is assigned before Result is filled. The rest of the
                            // case still runs, and the loop moves to Exit only on its next pass.
                            processState = ProcessState.Exit;

                            Result.Type = ResultType.ElectrodeCalibration;
                            Result.Date = DateTime.Now;
                            Result.ApplicationName = selectedApplication.Key.Name;
                            Result.ApplicationId = selectedApplication.Key.DatabaseId;
                            Result.User = RunContext.AnalysisSequencer.SelectedUser;
                            Result.ElectrodeCalibrations.Add(CalibrationData.CalibrationResult);
                            ToutatisPrinter.PrintState printState = _printer.PrintElectrodeCalibrationAnalysis(Result, _selectedSmartProbeData.CalibrableSmartProbe, true);
                            if (printState == ToutatisPrinter.PrintState.PrintError)
                            {
                                RunContext.ErrorMessage = Properties.Resources.PrinterError;
                                ViewNavigator.ChangeView(AnalysisState.ShowError);
                                Instrument.CommunicationManager.SendErrorMessage(Properties.Resources.PrinterError);
                                WaitForUserChoice();
                            }
                        }
                        else
                        {
                            processState = ProcessState.CalibrationResultDisplay;
                        }
                        break;

                #endregion

                #endregion

                #region Common ending

                    // Logs the stored message, puts it in RunContext for the error view, sends it
                    // to the communication manager, and waits for the user before cleaning up.
                    case ProcessState.ShowErrorThenExit:
                        Logger.Log(LoggerSeverity.Warning, "RUN",
                                   "{0}.AnalysisProcess: Show error= {1}", this, errorMessage);
                        RunContext.ErrorMessage = errorMessage;
                        ViewNavigator.ChangeView(AnalysisState.ShowError);
                        Instrument.CommunicationManager.SendErrorMessage(errorMessage);
                        WaitForUserChoice();
                        processState = ProcessState.Exit;
                        break;

                    // Shared cleanup for every path: it terminates the worker, clears the
                    // collections and Result, resets the current solution, and puts the probe back
                    // on its current calibration result before showing the terminate view.
                    case ProcessState.Exit:
                        Logger.Log(LoggerSeverity.Information, "RUN",
                                "{0}.AnalysisProcess: Exit", this);

                        // Terminate worker
                        if (currentSpecializedElectrodeCalibrationWorker != null)
                        {
                            // The handler is unsubscribed before Terminate, and the local is
                            // nulled so the check after the loop does nothing.
                            currentSpecializedElectrodeCalibrationWorker.SelectUserChoiceEvent -= SelectUserChoiceEventHandler;
                            currentSpecializedElectrodeCalibrationWorker.Terminate();
                            currentSpecializedElectrodeCalibrationWorker = null;
                        }

                        storageResults.Clear();
                        Result.Clear();
                        if (calibrableSmartProbesData != null) calibrableSmartProbesData.Clear();
                        CalibrationData.CurrentCalibrationSolution.Reset();

                        // Reset to Ready only for consistency; the loop ends on this pass because
                        // exit is set below.
                        processState = ProcessState.Ready;
                        // StoreComponents switched the probe to its factory calibration result,
                        // and this call switches it back to its current result whether the run
                        // validated, rejected or failed.
                        if ((_selectedSmartProbeData != null) && (_selectedSmartProbeData.CalibrableSmartProbe != null))
                        {
                            _selectedSmartProbeData.CalibrableSmartProbe.UseCurrentCalibrationResult();
                        }

                        ViewNavigator.ChangeView(AnalysisState.ElectrodeCalibrationTerminate);
                        // Writes the flush command to the raw data file; StartCalibration writes
                        // the matching new-analysis command.
                        Instrument.RawDataFile.Write("RawDataCmd-FlushToUsb");
                        exit = true;
                        break;

                #endregion
                }
            } while (!exit);

            if (currentSpecializedElectrodeCalibrationWorker != null)
            {
                currentSpecializedElectrodeCalibrationWorker.SelectUserChoiceEvent -= SelectUserChoiceEventHandler;
            }
        }
        #endregion
    }
}
