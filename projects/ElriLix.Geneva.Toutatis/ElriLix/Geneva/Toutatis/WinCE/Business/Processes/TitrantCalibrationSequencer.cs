/*
 * Runs a titrant calibration as a state loop on the run thread. The loop picks the titrant and
 * owning application to calibrate, settles conflicts between applications that share the same
 * titrant line, chooses an electrode, then runs the titrant's action methods followed by its
 * calibration method and records the result. StartTitrantCalibration marks the raw data file and
 * run context, then asks the base class to start the run thread; AnalysisProcess holds the loop.
 * Choices made while WaitForUserChoice blocks are read back through CalibrableTitrants,
 * UserSelectedCalibrableTitrant and the inherited UserSelectedSmartProbe. SaveResult writes the
 * calibrated titer back onto the titrant, then saves, sends and prints the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.Printer;
using System.Globalization;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    public class TitrantCalibrationSequencer : AnalysisSequencer
    {
        #region Private fields

        /// <summary>
        /// Prefix of the variable part of the raw data name built in RunOperation; for example,
        /// solution "NaOH" in application "Acid" gives "Cal_NaOH_Acid".
        /// </summary>
        private const string VariablePartOfNameStart = "Cal_";

        /// <summary>
        /// Used here only for GetLastBlank in ResolveBlankConflict; SaveResult saves through
        /// RunContext.ResultsRepository instead.
        /// </summary>
        private readonly IResultsRepository _repository;
        /// <summary>
        /// The same run context is also handed to the base class; the code below reads
        /// VolumeCalibrationType and Application through both this field and the inherited
        /// RunContext.
        /// </summary>
        private readonly RunContext _runContext;
        /// <summary>
        /// Used for electrode selection and for building the electrode-not-connected messages.
        /// </summary>
        private readonly ISmartProbeConnector _probeConnector;
        /// <summary>
        /// Pairs found in BuildCalibrationMethodList that equal a titrant already collected and
        /// pass the PtPt measure check; ResolveBlankConflict chooses among them and the current
        /// selection.
        /// </summary>
        private readonly List<KeyValuePair<Titrant, ToutatisApplication>> _calibrableTitrantsEquals;

        #endregion // Private fields

        #region Constructors

        /// <summary>
        /// Both lists start empty, and the selected pair starts as a default pair with a null Key,
        /// which ToString reports as "no titrant".
        /// </summary>
        public TitrantCalibrationSequencer(ILogger logger, IViewNavigator viewNavigator, RunContext runContext, ISystemSettingsProvider settingsProvider, ISmartProbeConnector probeConnector, ToutatisInstrument instrument, IRemoteDebugger remoteDebugger, IBalanceSerialPort balanceSerial, IResultsRepository repository)
            : base(logger, viewNavigator, runContext, instrument, settingsProvider,remoteDebugger, balanceSerial)
        {
            this._repository = repository;
            this._probeConnector = probeConnector;
            this._runContext = runContext;

            this.CalibrableTitrants = new List<KeyValuePair<Titrant, ToutatisApplication>>();
            this._calibrableTitrantsEquals = new List<KeyValuePair<Titrant, ToutatisApplication>>();
            this.UserSelectedCalibrableTitrant = new KeyValuePair<Titrant, ToutatisApplication>();
        }
        #endregion // Constructors

        #region Public methods

        public bool StartTitrantCalibration()
        {
            // Marks the start of a new analysis in the raw data file before the run thread can
            // write anything.
            Instrument.RawDataFile.Write(RawDataFileCommand.NewAnalysis);

            // Set before the thread starts, so the run and any blank handling see a calibration
            // run.
            RunContext.SampleAnalysisType = SampleAnalysisType.Calibration;

            // CurrentProcess is switched only when the thread actually started; the caller gets
            // the same success flag.
            bool success = StartRunThread();

            if (success)
            {
                Instrument.CurrentProcess = ToutatisProcess.ReagentCalibration;
            }
           
            return success;
        }

        #endregion // Public methods

        #region Protected methods

        /// <summary>
        /// Loops over ProcessState values until Exit sets isFinish; any state without its own case
        /// here, such as ReplicateOrExit or ResultRejectWarning, goes to the base CommonSequence.
        /// errorMessage carries text to ShowErrorThenExit, and methodList with indexOperation drive
        /// the run from WaitUntilUserStartAnalysis through LoopOnOperations.
        /// </summary>
        protected override void AnalysisProcess()
        {
            string errorMessage = string.Empty;
            int indexOperation = -1;

            Method currentOperation = null;
            IList<Method> methodList = null;

            ProcessState currentState = ProcessState.Ready;

            bool isFinish = false;
            do
            {
                switch (currentState)
                {
                    case ProcessState.Ready:
                        // None means a titrant calibration searched across all loaded
                        // applications; any other value is a volume calibration limited to titrant
                        // 1 or 2 of the current application.
                        if (this._runContext.VolumeCalibrationType == VolumeCalibrationType.None)
                        {
                            // Clears an electrode chosen in an earlier run so a stale probe is not
                            // reused.
                            UserSelectedSmartProbe = null;
                            this.CalibrableTitrants.Clear();
                            foreach (var application in RunContext.ApplicationsLoaded.AllItems)
                            {
                                foreach (var titrant in application.Titrants)
                                {
                                    // A titrant is eligible only with a calibration method that
                                    // has a standard solution and is active on sample analysis.
                                    if (titrant.CalibrationMethod != null
                                        && titrant.CalibrationMethod.StandardSolution != null
                                        && titrant.CalibrationMethod.ActiveOnSampleAnalysis)
                                    {
                                        // The loop variable is copied before the lambda captures
                                        // it, so the predicate always tests this iteration's
                                        // titrant.
                                        Titrant titrantCopy = titrant;
                                        // Titrants on the same line in several applications are
                                        // listed once, paired with the first application found.
                                        if (!CalibrableTitrants.Any(valuePair =>
                                            valuePair.Key.SameLine(titrantCopy)))
                                        {
                                            KeyValuePair<Titrant, ToutatisApplication> calibrableTitrant = new KeyValuePair<Titrant, ToutatisApplication>(titrant, application);
                                            CalibrableTitrants.Add(calibrableTitrant);
                                        }
                                    }
                                }
                            }

                            // Zero candidates is an error, exactly one is taken without asking,
                            // and two or more go to the selection screen.
                            if (this.CalibrableTitrants.Count == 0)
                            {
                                Logger.Log(LoggerSeverity.Warning, LoggerCategory.Run, "{0}.AnalysisProcess: No titrant to calibrate.", this);
                                errorMessage = Resources.NoTitrantToCalibrate;
                                currentState = ProcessState.ShowErrorThenExit;
                            }
                            else if (this.CalibrableTitrants.Count == 1)
                            {
                                UserSelectedCalibrableTitrant = CalibrableTitrants.First();
                                currentState = ProcessState.BuildCalibrationMethodList;
                            }
                            else
                            {
                                currentState = ProcessState.SelectTitrantToCalibrate;
                            }
                        }
                        else
                        {
                            CalibrableTitrants.Clear();

                            // Titrant1 maps to index 0 and Titrant2 to index 1; if the type
                            // matches neither, or that slot is null, the index stays -1 and the
                            // run ends with a system failure.
                            int indexTitrant = -1;
                            if (this.RunContext.VolumeCalibrationType == VolumeCalibrationType.Titrant1)
                            {
                                if (this._runContext.Application.Titrants[0] != null)
                                {
                                    indexTitrant = 0;
                                }
                            }

                            if (this.RunContext.VolumeCalibrationType == VolumeCalibrationType.Titrant2)
                            {
                                if (this._runContext.Application.Titrants[1] != null)
                                {
                                    indexTitrant = 1;
                                }
                            }

                            if (indexTitrant == -1)
                            {
                                errorMessage = Resources.SystemFailure;
                                currentState = ProcessState.ShowErrorThenExit;
                            }
                            else
                            {
                                // The volume calibration pair skips the method-list conflict
                                // states and goes straight to electrode resolution.
                                KeyValuePair<Titrant, ToutatisApplication> calibrableTitrant = new KeyValuePair<Titrant, ToutatisApplication>(this._runContext.Application.Titrants[indexTitrant], this.RunContext.Application);
                                CalibrableTitrants.Add(calibrableTitrant);
                                UserSelectedCalibrableTitrant = CalibrableTitrants.First();
                                currentState = ProcessState.BuildElectrodeResolutionList;
                            }
                        }

                        break;

                    case ProcessState.SelectTitrantToCalibrate:
                        ViewNavigator.ChangeView(AnalysisState.TitrantCalibrationTitrantSelection);
                        // Blocks until the user chooses; Select keeps the titrant chosen into
                        // UserSelectedCalibrableTitrant, and any other choice ends the run.
                        WaitForUserChoice();

                        if (UserChoice == Processes.UserChoice.Select)
                        {
                            currentState = ProcessState.BuildCalibrationMethodList;
                        }
                        else
                        {
                            currentState = ProcessState.Exit;
                        }

                        break;

                    case ProcessState.BuildCalibrationMethodList:
                        // The chosen key is read first because CalibrableTitrants is reused below
                        // to hold every application's version of this titrant line.
                        var titrantToCalibrate = UserSelectedCalibrableTitrant.Key;
                        CalibrableTitrants.Clear();
                        _calibrableTitrantsEquals.Clear();

                        // find another titrant with the same name, snTitrant and a calibrationMethod from another application
                        foreach (var application in RunContext.ApplicationsLoaded.AllItems)
                        {
                            foreach (var titrant in application.Titrants)
                            {
                                // Only titrants on the same line with an active calibration method
                                // are considered, in every loaded application including the
                                // selected one.
                                if (titrant.SameLine(titrantToCalibrate))
                                {
                                    var titrantCalMethod = titrant.CalibrationMethod;
                                    if (titrantCalMethod != null && titrantCalMethod.ActiveOnSampleAnalysis)
                                    {
                                        // other titrant with same name, same snTitrant,and active calibrationMethod
                                        var kvTitrant = new KeyValuePair<Titrant, ToutatisApplication>(titrant, application);
                                        Titrant titrantCopy = titrant;

                                        // When an equal titrant is already collected, the PtPt
                                        // measure check must pass between each collected
                                        // application and this one; if it does, the pair is a true
                                        // duplicate kept only in _calibrableTitrantsEquals,
                                        // otherwise it is added as a distinct choice.
                                        if (CalibrableTitrants.Any(
                                            calibrableTitrant => EqualityHelper.AreEquals(calibrableTitrant.Key, titrantCopy)))
                                        {
                                            bool props = true;
                                            foreach (KeyValuePair<Titrant, ToutatisApplication> calibrableTitrant in CalibrableTitrants)
                                            {
                                                props &= ElectrodeResolver.CheckPtPtTitrantCalibrationMeasureRequirements(calibrableTitrant.Value, application);
                                            }

                                            if (props)
                                            {
                                                _calibrableTitrantsEquals.Add(kvTitrant);
                                                continue; // same titrant. don't add it :-)
                                            }
                                        }

                                        // there is another titrant with a different name, snTitrant or calibrationMethod
                                        CalibrableTitrants.Add(kvTitrant);
                                    }
                                }
                            }
                        }

                        // Two or more distinct versions mean a real conflict; the list is rebuilt
                        // with every same-line titrant that has any calibration method, active or
                        // not and duplicates included, for the user to pick from.
                        if (CalibrableTitrants.Count > 1)
                        {
                            CalibrableTitrants.Clear();
                            foreach (ToutatisApplication application in RunContext.ApplicationsLoaded.AllItems)
                            {
                                // find titrant with same line name, non-null cal methods
                                var foundTitrants = from titrant in application.Titrants
                                                                   where titrant.SameLine(titrantToCalibrate)
                                                                   select new { titrant, calibration = titrant.CalibrationMethod } into c
                                                                   where c.calibration != null
                                                                   select c.titrant;

                                foreach (var foundTitrant in foundTitrants)
                                {
                                    CalibrableTitrants.Add(new KeyValuePair<Titrant, ToutatisApplication>(foundTitrant, application));
                                }
                            }
                        }

                        // A distinct conflict wins over duplicates. For example, applications A
                        // and B with equal titrants that pass the check give one distinct entry
                        // and one duplicate, so ResolveBlankConflict; if B differs, two distinct
                        // entries lead to ResolveCalibrationMethodConflict; a lone entry goes on
                        // to electrode resolution.
                        currentState = CalibrableTitrants.Count > 1 ? ProcessState.ResolveCalibrationMethodConflict : _calibrableTitrantsEquals.Count >= 1 ? ProcessState.ResolveBlankConflict : ProcessState.BuildElectrodeResolutionList;
                        break;

                    case ProcessState.ResolveBlankConflict:

                        // choose the calibration with the most recent blank  (null if no blank)
                        var lastBlankResult = _repository.GetLastBlank(UserSelectedCalibrableTitrant.Value.DatabaseId);    // already selected titrant
                        // Holds the pair with the most recent blank so far; it is replaced only by
                        // a strictly newer blank, so ties and candidates without a blank keep the
                        // earlier choice.
                        var olderTitrant = UserSelectedCalibrableTitrant;

                        foreach (KeyValuePair<Titrant, ToutatisApplication> titrantKvPair in _calibrableTitrantsEquals)
                        {
                            ToutatisResult lastBlankResultSame = _repository.GetLastBlank(titrantKvPair.Value.DatabaseId);   
                            if (lastBlankResultSame != null)
                            {
                                // first found case
                                if (lastBlankResult == null)
                                {
                                    lastBlankResult = lastBlankResultSame;
                                    olderTitrant = titrantKvPair;
                                }
                                else if (lastBlankResultSame.Date > lastBlankResult.Date)
                                {
                                    lastBlankResult = lastBlankResultSame;
                                    olderTitrant = titrantKvPair;
                                }
                            }
                        }

                        UserSelectedCalibrableTitrant = olderTitrant;

                        currentState = ProcessState.BuildElectrodeResolutionList;
                        break;

                    case ProcessState.ResolveCalibrationMethodConflict:
                        // The user picks one version from the rebuilt list; any choice other than
                        // Select ends the run.
                        ViewNavigator.ChangeView(AnalysisState.TitrantCalibrationMethodSelection);
                        WaitForUserChoice();
                        if (this.UserChoice == Processes.UserChoice.Select)
                        {
                            currentState = ProcessState.BuildElectrodeResolutionList;
                        }
                        else
                        {
                            currentState = ProcessState.Exit;
                        }

                        break;

                    case ProcessState.BuildElectrodeResolutionList:
                        // Everything after this runs against the application that owns the chosen
                        // titrant.
                        this.RunContext.Application = UserSelectedCalibrableTitrant.Value;
                        
                        // set solution whether used titrant (titrant calibration) or volume calibration
                        if (this.RunContext.VolumeCalibrationType == VolumeCalibrationType.None)
                        {
                            // A titrant calibration uses a clone of the calibration method's
                            // standard solution, while a volume calibration builds a solution from
                            // the application's volume calibration name and concentration.
                            this.RunContext.Solution = (Solution)UserSelectedCalibrableTitrant.Key.CalibrationMethod.StandardSolution.Clone();
                        }
                        else
                        {
                            RunContext.Solution = new StandardSolution { Name = RunContext.Application.VolumeCalibration.SolutionName, Concentration = RunContext.Application.VolumeCalibration.SolutionConcentration };
                        }

                        // The resolution returns the compatible probes; none is an error listing
                        // the missing electrodes, a conflict lets the user choose, and otherwise
                        // its selected probe is used directly.
                        var smartProbeResolution = new SmartProbeResolution(UserSelectedCalibrableTitrant.Key.CalibrationMethod, ElectrodeResolver.SelectElectrodesForMethod(UserSelectedCalibrableTitrant.Key.CalibrationMethod, UserSelectedCalibrableTitrant.Value, _probeConnector));

                        // Kept so the electrode selection screen can offer these probes.
                        UsableSmartProbes = smartProbeResolution.FoundProbes;

                        if (smartProbeResolution.FoundProbes.Count == 0)
                        {
                            Logger.Log(LoggerSeverity.Warning, LoggerCategory.Run, "{0}.AnalysisProcess: No compatible electrode found.", this);
                            errorMessage = GetMissingElectrodeMessage(UserSelectedCalibrableTitrant.Key.ToString());
                            currentState = ProcessState.ShowErrorThenExit;
                        }
                        else if (smartProbeResolution.HasConflict)
                        {
                            currentState = ProcessState.ResolveElectrodeConflict;
                        }
                        else
                        {
                            // The same probe becomes both the measuring source for the run and the
                            // displayed selection.
                            this.RunContext.MeasureProvider = UserSelectedSmartProbe = smartProbeResolution.SelectedSmartProbe;
                            currentState = ProcessState.WaitUntilUserStartAnalysis;
                        }
                        break;

                    case ProcessState.ResolveElectrodeConflict:
                        ViewNavigator.ChangeView(AnalysisState.TitrantCalibrationElectrodeSelection);
                        WaitForUserChoice();
                        if (this.UserChoice == Processes.UserChoice.Select)
                        {
                            // UserSelectedSmartProbe holds the probe chosen while
                            // WaitForUserChoice was blocked.
                            this.RunContext.MeasureProvider = UserSelectedSmartProbe;
                            currentState = ProcessState.WaitUntilUserStartAnalysis;
                        }
                        else
                        {
                            currentState = ProcessState.Exit;
                        }

                        break;
                    case ProcessState.WaitUntilUserStartAnalysis:
                        // Reset each time this screen is reached, so every run starts at the first
                        // method.
                        indexOperation = 0;

                        ViewNavigator.ChangeView(AnalysisState.TitrantCalibrationStart);
                        WaitForUserChoice();
                        if (this.UserChoice == Processes.UserChoice.Select)
                        {
                            // set io file name
                            InitializeRawDataManagement(UserSelectedCalibrableTitrant.Value.Name);  

                            ViewNavigator.ShowAutoHideWaitingBox(Resources.StartingAnalysis);

                            // The action methods run first and the calibration method last, so the
                            // final worker's results are the calibration results.
                            methodList = UserSelectedCalibrableTitrant.Key.ActionMethods.Cast<Method>().ToList();

                            methodList.Add(UserSelectedCalibrableTitrant.Key.CalibrationMethod);

                            // For a volume calibration the first levelling method found is forced
                            // active and placed first, for example [Level, Action1, Action2,
                            // Calibration].
                            if (this._runContext.VolumeCalibrationType != VolumeCalibrationType.None)
                            {
                                // used levelling
                                foreach (LevelingMethod methodLevelling in UserSelectedCalibrableTitrant.Value.Methods.OfType<LevelingMethod>())
                                {
                                    methodLevelling.ActiveOnSampleAnalysis = true;
                                    methodList.Insert(0, methodLevelling);
                                    // only one levelling
                                    break;
                                }
                            }

                            currentState = ProcessState.SetCurrentOperation;
                        }
                        else
                        {
                            // Declining to start shows the existing result again only if a final
                            // result exists and is not rejected; otherwise the run ends.
                            if (this.Result.AnalysisResults.Final == null || this.Result.AnalysisResults.Final.Rejected)
                            {
                                currentState = ProcessState.Exit;
                            }
                            else
                            {
                                currentState = ProcessState.ResultDisplay;
                            }
                        }

                        break;

                    case ProcessState.SetCurrentOperation:
                        currentOperation = methodList[indexOperation];
                        // Inactive methods are skipped without running, and the worker is cleared
                        // so nothing stale stays set for that step.
                        if (!currentOperation.ActiveOnSampleAnalysis)
                        {
                            this.CurrentOperationWorker = null;
                            currentState = ProcessState.LoopOnOperations;
                        }
                        else
                        {
                            currentState = ProcessState.RunOperation;
                        }

                        break;

                    case ProcessState.RunOperation:
                        // only one titrant for cal methods
                        string shortNameRaw = VariablePartOfNameStart + UserSelectedCalibrableTitrant.Key.SolutionName + "_" + UserSelectedCalibrableTitrant.Value.Name;

                        Instrument.RawDataFile.Write(string.Format("RawDataCmd-VariablePartOfName:{0}", shortNameRaw));
                        // A new worker is created for every operation from the current method.
                        this.CurrentOperationWorker = OperationWorkerFactory.CreateOperationWorker(currentOperation, this.RunContext, this.Instrument, this.RemoteDebugger, this.Logger, this.ViewNavigator);
                        TitrationWorker tw = this.CurrentOperationWorker as TitrationWorker;
                        // Only titration workers get the foreground event, which is cleared first
                        // so the worker starts with it unsignalled.
                        if(tw != null)
                        {
                            // set foreground event
                            ForegroundInputEvent.Reset();
                            tw.ForegroundInputEvent = ForegroundInputEvent;
                        }
                        RequestViewChange();
                        // Built from the calibration method and the application's electrodes for
                        // every operation, even an action or levelling method.
                        var specializedOperationWorker = OperationWorkerFactory.CreateSpecializedOperationWorker(UserSelectedCalibrableTitrant.Key.CalibrationMethod, UserSelectedCalibrableTitrant.Value.Electrodes);
                        // The electrode is checked before the operation runs; a disconnected probe
                        // ends the run with a message naming it.
                        if (this.RunContext.MeasureProvider != null && this.RunContext.MeasureProvider.ElectrodeHasBeenDisconnected)
                        {
                            errorMessage = ElectrodeResolver.NotConnectedMessage(Resources.RequiredElectrodeIsNotConnected, _probeConnector, RunContext.MeasureProvider.Name);
                            currentState = ProcessState.ShowErrorThenExit;
                        }
                        else
                        {
                            // Initialize must come before DoOperation and Terminate after it,
                            // whatever result DoOperation returns.
                            specializedOperationWorker.IsTitrationMethod = this.CurrentOperationWorker as TitrationWorker != null;
                            specializedOperationWorker.IsTitrantCalibration = true;
                            specializedOperationWorker.Initialize(this.RunContext.MeasureProvider);
                            OperationEnd operationResult = this.CurrentOperationWorker.DoOperation();
                            ViewNavigator.ClearNavigationButtons();
                            specializedOperationWorker.Terminate(this.RunContext.MeasureProvider);

                            // Stop ends the run, skip and any other outcome move to the next
                            // method, and only Failure shows an error.
                            switch (operationResult)
                            {
                                case OperationEnd.StopAskedByUser:
                                    currentState = ProcessState.Exit;
                                    break;

                                case OperationEnd.SkippedByUser:
                                    currentState = ProcessState.LoopOnOperations;
                                    break;

                                case OperationEnd.Failure:
                                    // A failure caused by a disconnected electrode gets the
                                    // missing-electrode message; any other failure gets the system
                                    // failure text, plus the worker's own message when it has one.
                                    if (this.RunContext.MeasureProvider != null && this.RunContext.MeasureProvider.ElectrodeHasBeenDisconnected)
                                    {
                                        errorMessage = GetMissingElectrodeMessage(UserSelectedCalibrableTitrant.Key.SolutionName);
                                    }
                                    else
                                    {
                                        errorMessage = Resources.SystemFailure;
                                        if (!string.IsNullOrEmpty(this.CurrentOperationWorker.FailureMessage))
                                        {
                                            errorMessage += ": "+this.CurrentOperationWorker.FailureMessage;
                                        }
                                    }
                                    currentState = ProcessState.ShowErrorThenExit;
                                    break;

                                default:
                                    currentState = ProcessState.LoopOnOperations;
                                    break;
                            }
                        }

                        break;

                    case ProcessState.LoopOnOperations:
                        // After the last method the stirrer is stopped and results are processed;
                        // end of method is sent after every step, skipped ones included.
                        indexOperation++;
                        if (indexOperation < methodList.Count)
                        {
                            currentState = ProcessState.SetCurrentOperation;
                        }
                        else
                        {
                            currentState = ProcessState.ProcessOperationResult;
                            Instrument.Stirrer.StopStirring();
                        }
                        Instrument.CommunicationManager.SendEndOfMethod();
                        break;

                    case ProcessState.ProcessOperationResult:
                        // Wraps the last worker's operation results, which are those of the
                        // calibration method, with a clone of the run's solution.
                        var analysisResult = new SampleAnalysisResults { CurrentOperationWorker.OperationResults };

                        analysisResult.Solution = (Solution)this.RunContext.Solution.Clone();

                        double resultValue = CurrentOperationWorker.OperationResults[0].Result.Value;
                        // A NaN or infinite first result marks the replicate rejected, but it is
                        // still stored and sent.
                        if (Double.IsNaN(resultValue) || Double.IsInfinity(resultValue))
                        {
                            analysisResult.Rejected = true;
                        }

                        Result.AnalysisResults.Add(analysisResult);
                        Instrument.CommunicationManager.SendSampleAnalysisResult(analysisResult);
                        // Recomputes the final calibration from all replicates so far; final
                        // operation results with a standard deviation are sent only when there is
                        // more than one replicate.
                        ComputeFinalCalibration();

                        var replicateCount = Result.AnalysisResults.Replicates.Count();
                        if (replicateCount > 1)
                        {
                            foreach (OperationResult operationResult in Result.AnalysisResults.Final.SelectMany(sampleOperationResult => sampleOperationResult))
                            {
                                if (operationResult.StandardDeviation.HasValue)
                                {
                                    Instrument.CommunicationManager.SendFianlOperationResults(operationResult);
                                }
                            }
                        }

                        currentState = ProcessState.ResultDisplay;
                        break;

                    case ProcessState.ResultDisplay:
                        ViewNavigator.ChangeView(AnalysisState.TitrantCalibrationResult);
                        WaitForUserChoice();

                        // Next goes to ReplicateOrExit and any other choice to
                        // ResultRejectWarning, both handled by CommonSequence.
                        currentState = this.UserChoice == Processes.UserChoice.Next ? ProcessState.ReplicateOrExit : ProcessState.ResultRejectWarning;
                        break;

                    case ProcessState.ShowErrorThenExit:
                        // The message is logged, stored on the run context for the error view,
                        // sent out, and the loop waits for acknowledgement before exiting.
                        Logger.Log(LoggerSeverity.Error, LoggerCategory.Run, "{0}.AnalysisProcess: Show error= " + errorMessage, this);
                        this.RunContext.ErrorMessage = errorMessage;

                        ViewNavigator.ChangeView(AnalysisState.ShowError);
                        Instrument.CommunicationManager.SendErrorMessage(errorMessage);
                        WaitForUserChoice();

                        currentState = ProcessState.Exit;
                        break;

                    case ProcessState.Exit:
                        // Clears the result, shows the terminate view, flushes the raw data file
                        // to USB, and ends the loop.
                        Result.Clear();
                        ViewNavigator.ChangeView(AnalysisState.TitrantCalibrationTerminate);
                        Instrument.RawDataFile.Write(RawDataFileCommand.FlushToUsb);
                        isFinish = true;
                        break;

                    default:
                        CommonSequence(ref currentState);
                        break;
                }
            }
            while (!isFinish);

            // Cleared after the loop so no probe, application or solution carries over into the
            // next run.
            this.RunContext.MeasureProvider = null;
            this.RunContext.Application = null;
            this.RunContext.Solution = null;
        }

        /// <summary>
        /// Builds a multi-line message: the not-connected line, a titrant header with the given
        /// name, then one line per entry in ElectrodeResolver.MissingElectrodes giving its
        /// measurement type and preferred name.
        /// </summary>
        private string GetMissingElectrodeMessage(string titrantName)
        {
            var messageBuilder = new StringBuilder();
            messageBuilder.AppendLine(ElectrodeResolver.NotConnectedMessage(Resources.RequiredElectrodeIsNotConnected, _probeConnector));
            messageBuilder.AppendLine(String.Format(CultureInfo.CurrentCulture, Resources.TitrantHeader, titrantName));

            foreach (ElectrodeSelectionParameters missingElectrodeName in ElectrodeResolver.MissingElectrodes)
            {
                messageBuilder.AppendLine(String.Format(CultureInfo.CurrentCulture, Resources.ElectrodeHeader, missingElectrodeName.MeasurementType, missingElectrodeName.PreferredName));
            }

            return messageBuilder.ToString();
        }

        #endregion // Protected methods

        #region Public methods

        /// <summary>
        /// Sets the type, lets UpdateResult fill the result, and links the blank when the analysis
        /// type uses one; nothing is saved, sent or printed when there is no final result.
        /// </summary>
        public void SaveResult()
        {
            Result.Type = ResultType.TitrantCalibration;
            UpdateResult();

// ReSharper disable PossibleNullReferenceException
            if(this.RunContext.SampleAnalysisType.UsesBlank() && this.RunContext.Blank != null)
// ReSharper restore PossibleNullReferenceException
            {
                Result.BlankDatabaseId = this.RunContext.Blank.DatabaseId;
            }

            // ajuster le titre des titrants avec le textResult
            if (Result.AnalysisResults.Final != null)
            {
                foreach (var sampleOp in Result.AnalysisResults.Final)
                {
                    foreach (var result in sampleOp)
                    {
                        var titrationResult = result as TitrationResult;
                        if (titrationResult != null)
                        {
                            // The final titration value becomes the new titer while the old
                            // resolution is kept; for example, a result of 0.1012 replaces the
                            // titer value, and its resolution stays as before.
                            Titer titer = new Titer(titrationResult.Result.Value)
                            {
                                // and titer resolution
                                Resolution = sampleOp.Titrant.Titer.Resolution
                            }; // calibrated titer
                            // The new titer is set on the titrant referenced by the final sample
                            // result.
                            sampleOp.Titrant.Titer = titer;
                        }
                    }
                }

                this.RunContext.ResultsRepository.Save(Result);
                Instrument.CommunicationManager.SendResult(Result);

                // A print error shows the printer error view, sends the message out, and waits for
                // the user, but the saved result is kept.
                var printResult = Instrument.Printer.PrintTitrantCalibrationAnalysis(Result, null, this.RunContext.Solution as StandardSolution, false);
                if (printResult == ToutatisPrinter.PrintState.PrintError)
                {
                    this.RunContext.ErrorMessage = Resources.PrinterError;
                    ViewNavigator.ChangeView(Processes.AnalysisState.ShowError);
                    Instrument.CommunicationManager.SendErrorMessage(Resources.PrinterError);
                    WaitForUserChoice();
                }
            }
        }

        public override string ToString()
        {
            // Used in the log messages above through "{0}"; gives the base text followed by the
            // titrant's short description in brackets, or "no titrant" when none is selected.
            string currentTitrantString = UserSelectedCalibrableTitrant.Key != null ? UserSelectedCalibrableTitrant.Key.ShortDescription : "no titrant";

            var toString = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}[{1}]", base.ToString(), currentTitrantString);

            return toString;
        }

        #endregion // Public methods

        /// <summary>
        /// Candidate titrant and application pairs for the current selection screen, rebuilt by the
        /// Ready and BuildCalibrationMethodList states.
        /// </summary>
        public List<KeyValuePair<Titrant, ToutatisApplication>> CalibrableTitrants { get; private set; }
        /// <summary>
        /// The pair the run uses; its Key is the titrant and its Value the application that owns
        /// it.
        /// </summary>
        public KeyValuePair<Titrant, ToutatisApplication> UserSelectedCalibrableTitrant { get; set; }

    }
}
