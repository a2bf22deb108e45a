/*
 * Runs one sample analysis session as a state machine. StartAnalysis takes the application,
 * chooses the analysis type and the solution to measure, sets up raw-data recording and starts the
 * run thread. AnalysisProcess then loops through a fixed order of states: check electrodes,
 * resolve probe conflicts, optionally start KF cell standby, run each method in turn, collect
 * results, build replicate statistics, and finally offer replicate, new sample, cell management or
 * exit. The states share _application, _operationsDuration, RunContext and Result. AnalysisProcess
 * reads _application, which only StartAnalysis sets in this class, so StartAnalysis has to be
 * called first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.Printer;
using ILogger = ElriLix.Geneva.WinCE.Tools.ILogger;
using LoggerSeverity = ElriLix.Geneva.WinCE.Tools.LoggerSeverity;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Adds probe resolution, KF cell standby handling, sample ID substitution and result saving
    /// and printing on top of the common AnalysisSequencer flow.
    /// </summary>
    public class SampleAnalysisSequencer : AnalysisSequencer
    {
        #region Declarations

        /// <summary>
        /// Accumulated milliseconds of agitation and auxiliary addition methods since the last
        /// analysis titration. The object is created once and only its Value changes; it is handed
        /// to each TitrationWorker as PreviousOperationsDuration.
        /// </summary>
        private readonly Duration _operationsDuration;
        private readonly ISmartProbeConnector _probeConnector;
        /// <summary>
        /// Deduplicated probes found for the application's methods. It is rebuilt in the
        /// StartKFCellStandby state and exposed read-only through RequiredSmartProbes.
        /// </summary>
        private readonly List<ISmartProbe> _requiredElectrodes;
        /// <summary>
        /// Set only by StartAnalysis. It stays null until then, and ToString prints "null" in that
        /// case.
        /// </summary>
        private ToutatisApplication _application;
        private readonly IResultsRepository _repository;
        #endregion

        #region Constructor

        public SampleAnalysisSequencer(ILogger logger, IViewNavigator viewNavigator,
                                       RunContext runContext, ISmartProbeConnector probeConnector,
                                       ToutatisInstrument instrument, IRemoteDebugger remoteDebugger,
                                       ISystemSettingsProvider settingsProvider,
                                       IBalanceSerialPort balanceSerial, IResultsRepository repository)
            : base(logger, viewNavigator, runContext, instrument, settingsProvider, remoteDebugger, balanceSerial)
        {
            _probeConnector = probeConnector;
            _requiredElectrodes = new List<ISmartProbe>();
            // Starts at zero; AnalysisProcess adds to it and resets it as methods run.
            _operationsDuration = new Duration(0, DurationUnit.ms);
            _repository = repository;
        }

        #endregion

        #region Public methods

        public bool StartAnalysis(ToutatisApplication application)
        {
            // The exception is logged under the "RUN" category before it is thrown, so the failed
            // call is recorded even if the caller swallows it.
            if (application == null)
            {
                var ex = new ArgumentNullException("application", "Application is a null reference on app sequencer 'StartAnalysis' call.");
                Logger.Log(ex, "RUN");
                throw ex;
            }

            _application = application;

            // The type becomes SampleWithBlank when the last stored blank for this application's
            // database id contains a blank result, otherwise Sample. Later the blank id is written
            // to the result only when the type UsesBlank() and RunContext.Blank is set.
            RunContext.SampleAnalysisType = ResultValidation.ContainsBlank(_repository.GetLastBlank(application.DatabaseId))
                                                ? SampleAnalysisType.SampleWithBlank
                                                : SampleAnalysisType.Sample;

            // With a constant solution volume, the measured solution is a Clone of the
            // application's sample. It is this clone whose Name is later rewritten by the sample
            // ID substitution.
            if (RunContext.VolumeCalibrationType == VolumeCalibrationType.ConstantSolutionVolume)
            {
                RunContext.Solution = (Solution)_application.Sample.Clone();
            }
            else
            {
                // Every other calibration type measures a standard solution whose name and
                // concentration come from the application's volume calibration settings.
                RunContext.Solution = new StandardSolution
                                          {
                                              Name = RunContext.Application.VolumeCalibration.SolutionName,
                                              Concentration = RunContext.Application.VolumeCalibration.SolutionConcentration
                                          };
            }
            // DefaultName keeps the unexpanded sample ID template, including any '?' or '*'. Each
            // new sample re-derives Name from it, and SavePrintAnalysisResult checks it to decide
            // whether the counter advances.
            RunContext.Solution.DefaultName = RunContext.Solution.Name;

            // Raw-data recording is prepared with the application name before the thread starts.
            InitializeRawDataManagement(_application.Name);

            // CurrentProcess is switched to SampleAnalysis only when the thread was created. On a
            // false return the instrument's process is left as it was.
            var threadCreated = StartRunThread();
            if (threadCreated)
            {
                Instrument.CurrentProcess = ToutatisProcess.SampleAnalysis;
            }

            return threadCreated;
        }

        /// <summary>
        /// Each pass handles one state and assigns the next one. The loop ends only when the Exit
        /// state sets completed, so every path, including errors and cancellations, passes through
        /// Exit. WaitForUserChoice blocks until the view reports UserChoice. States without a case
        /// here are delegated to CommonSequence.
        /// </summary>
        protected override void AnalysisProcess()
        {
            var errorMessage = string.Empty;
            var currentMethodIndex = -1;
            Method currentMethod = null;
            // Null-object placeholder. SetCurrentOperation replaces it with the worker built for
            // the method before RunOperation calls Initialize and Terminate on it.
            var specializedOperationWorker = (SpecializedOperationWorker)new NullSpecializedOperationWorker();
            var smartProbeResolutions = new List<SmartProbeResolution>();
            SampleAnalysisResults analysisResults = null;
            // Non-null only while KF cell standby is active. Its presence changes stirrer and
            // raw-data handling in RunOperation, LoopOnOperations, DisplayAnalysisResults,
            // CellManagement and Exit.
            KFCellStandbyWorker kFCellStandbyWorker = null;

            // Cleared at the start of every run so probes from a previous run are not reported as
            // required.
            _requiredElectrodes.Clear();
            var state = ProcessState.Ready;
            var completed = false;
            // Zero means the current method's start time has not been taken yet.
            // SetCurrentOperation resets it, and the first RunOperation for the method stores
            // Environment.TickCount.
            var operationReferenceTimerMilliseconds = 0;

            do
            {
                switch (state)
                {
                    case ProcessState.Ready:
                        // Discards any probe the user picked in a previous run before conflicts
                        // are resolved again.
                        UserSelectedSmartProbe = null;

                        // An application without methods cannot run; the error state shows the
                        // message and then exits.
                        if (_application.Methods.Count == 0)
                        {
                            errorMessage = Resources.NoMethodInApplication;
                            state = ProcessState.ShowErrorThenExit;
                        }
                        else
                        {
                            // Checks that every electrode the application needs is connected
                            // before any per-method resolution. If one is missing, the error
                            // message lists the missing electrodes.
                            var electrodesAreAvailable = ElectrodeResolver.CheckRequiredElectrodes(RunContext.Application, _probeConnector);

                            if (!electrodesAreAvailable)
                            {
                                Logger.Log(LoggerSeverity.Warning, "RUN", "{0}.StartAnalysis: At least one required electrode is missing.", this);
                                errorMessage = GetMissingElectrodeMessage();
                                state = ProcessState.ShowErrorThenExit;
                            }
                            else
                            {
                                state = ProcessState.BuildElectrodeResolutionList;
                            }
                        }
                        break;
                    case ProcessState.BuildElectrodeResolutionList:
                        // Builds one resolution per method, in method order. conflictFound ends up
                        // true if any single method has a conflict.
                        smartProbeResolutions.Clear();
                        var conflictFound = false;

                        foreach (var method in _application.Methods)
                        {
                            var probesForMethod = new List<ISmartProbe>(
                                ElectrodeResolver.SelectElectrodesForMethod(method, _application, _probeConnector));

                            var smartProbeResolution = new SmartProbeResolution(method, probesForMethod);
                            smartProbeResolutions.Add(smartProbeResolution);
                            conflictFound |= smartProbeResolution.HasConflict;
                        }

                        state = conflictFound ? ProcessState.ResolveElectrodeConflict : ProcessState.StartKFCellStandby;
                        break;
                    case ProcessState.ResolveElectrodeConflict:
                        // First cannot fail here, because this state is entered only when at least
                        // one resolution has a conflict. The conflicting resolution that comes
                        // first in method order is handled first.
                        var resolutionInConflict = smartProbeResolutions.First(resolution => resolution.HasConflict);

                        // The candidate probes are published before the electrode selection view
                        // opens, so the view can offer only probes that match this method.
                        UsableSmartProbes =
                            new List<ISmartProbe>(resolutionInConflict.FoundProbes);

                        ViewNavigator.ChangeView(AnalysisState.ElectrodeSelection);

                        WaitForUserChoice();

                        if (UserChoice == UserChoice.Select)
                        {
                            resolutionInConflict.SelectedSmartProbe = UserSelectedSmartProbe;

                            // The user's probe is applied to every still-conflicting resolution
                            // with the same ElectrodeUsageId. Example: methods A and B share usage
                            // id 3 and C uses 5; one choice settles A and B, then the state
                            // repeats to ask about C.
                            var usageId = resolutionInConflict.Method.ElectrodeUsageId;
                            var resolutions = smartProbeResolutions.Where(resolution => resolution.HasConflict);
                            foreach (var resolution in resolutions)
                            {
                                if (resolution.Method.ElectrodeUsageId == usageId)
                                {
                                    resolution.SelectedSmartProbe = UserSelectedSmartProbe;
                                }
                            }

                            // Re-evaluated after the assignment, so the state repeats until no
                            // resolution has a conflict.
                            conflictFound = smartProbeResolutions.Any(resolution => resolution.HasConflict);
                            state = conflictFound ? ProcessState.ResolveElectrodeConflict : ProcessState.StartKFCellStandby;
                        }
                        else
                        {
                            // Any choice other than Select ends the run through Exit without
                            // showing an error.
                            state = ProcessState.Exit;
                        }
                        break;
                    case ProcessState.StartKFCellStandby:
                        // The required list is computed once all conflicts are resolved. It is
                        // built from every found probe, not only the selected ones.
                        SetRequiredElectrodes(smartProbeResolutions);
                        // Standby runs only on a KF instrument, with the CellStandby setting on,
                        // and with at least one titration method using KF addition parameters. The
                        // first such method configures the worker.
                        bool isCellStandby = Instrument.ModelParameters.InstrumentType == InstrumentType.KF &&
                                             SettingsProvider.CurrentSettings.CellStandby &&
                                             _application.Methods.OfType<TitrationMethod>().Any(method => method.Addition is KFAdditionParameters);
                        if (isCellStandby)
                        {
                            //stop the raw data filing prior to starting the cell standby
                            Instrument.RawDataFile.Write("RawDataCmd-Enabledfalse");
                            TitrationMethod titrationMethod = _application.Methods.OfType<TitrationMethod>().First(method => method.Addition is KFAdditionParameters);
                            // The method's resolution always exists here, because
                            // BuildElectrodeResolutionList added one for every method. Its
                            // selected probe becomes the measure provider for the standby worker.
                            RunContext.MeasureProvider = smartProbeResolutions.Find(resolution => Equals(resolution.Method, titrationMethod)).SelectedSmartProbe;
                            kFCellStandbyWorker = OperationWorkerFactory.CreateKFStandbyWorker
                               (RunContext, titrationMethod, Instrument.Burette, Instrument.Stirrer, _application.Electrodes,
                               RemoteDebugger);
                            // The worker is published as KFRegulationInformationProvider until the
                            // Exit state clears it.
                            KFRegulationInformationProvider = kFCellStandbyWorker;
                            kFCellStandbyWorker.Start();
                        }

                        state = ProcessState.WaitUntilUserStartAnalysis;
                        break;
                    case ProcessState.WaitUntilUserStartAnalysis:
                        // Every start, whether first, replicate or new sample, begins at the first
                        // method with an empty SampleAnalysisResults.
                        currentMethodIndex = 0;
                        analysisResults = new SampleAnalysisResults();
                        if (RunContext.SampleAnalysisType == SampleAnalysisType.SampleWithBlank ||
                            RunContext.SampleAnalysisType == SampleAnalysisType.Sample)
                        {
                            // When sample ID is a series with "?" used as a counter char,
                            // Change the name of the solution here. 
                            // It cannot be processed in "SampleIDrationAE" or in "ResultsViewModel"
                            // because there are too many calls done at that place.
                            if(RunContext.Solution.DefaultName.Contains('?') ||
                                RunContext.Solution.DefaultName.Contains('*'))
                            {
                                // Substitution happens only while no final replicate result
                                // exists, so replicates of one sample keep the name of the first
                                // run.
                                if (Result.AnalysisResults.Final == null)
                                {
                                    // Replace the char "?" by the next available int 
                                    var sampleID = RunContext.Solution.DefaultName;
                                    sampleID = sampleID.Replace("?", string.Format("{0}",
                                        RunContext.Application.SampleIdCounter));
                                    // Example: template "S?-*" with counter 7 becomes "S7-"
                                    // followed by 12 digits of the current time in yyMMddHHmmss
                                    // form. The counter is not incremented here but in
                                    // SavePrintAnalysisResult. Names longer than 100 characters
                                    // are cut to their first 100; a 130-character ID loses its
                                    // last 30.
                                    sampleID = sampleID.Replace("*", string.Format("{0:yyMMddHHmmss}", System.DateTime.Now));
                                    // Clip String if necessary
                                    RunContext.Solution.Name = sampleID.Length > 100 ? 
                                        sampleID.Remove(100, sampleID.Length - 100)
                                        : sampleID;
                                }
                            }
                            
                        }

                        // Constant-volume runs show the normal start view; volume calibration runs
                        // show the calibration start view.
                        if (RunContext.VolumeCalibrationType == VolumeCalibrationType.ConstantSolutionVolume)
                        {
                            ViewNavigator.ChangeView(AnalysisState.Start);
                        }
                        else
                        {
                            ViewNavigator.ChangeView(AnalysisState.CalibrationVolumeStart);
                        }

                        WaitForUserChoice();

                        if (UserChoice == UserChoice.Select)
                        {
                            // GlobalVariable is cleared so values from a previous sample or
                            // replicate do not carry into this one.
                            analysisResults.Solution = RunContext.Solution;
                            GlobalVariable.Clear();
                            ViewNavigator.ShowAutoHideWaitingBox(Resources.StartingAnalysis);
                            state = ProcessState.SetCurrentOperation;
                        }
                        else
                        {
                            // A probe disconnection reported while waiting becomes an error. Any
                            // other non-Select choice saves and prints whatever results exist and
                            // exits without error.
                            if (UserChoice == UserChoice.ProbeDisconnection)
                            {
                                errorMessage = GetMissingElectrodeMessage();
                                state = ProcessState.ShowErrorThenExit;
                            }
                            else
                            {
                                SavePrintAnalysisResult();
                                Result.Clear();
                                state = ProcessState.Exit;
                            }
                        }
                        break;
                    case ProcessState.SetCurrentOperation:
                        currentMethod = _application.Methods[currentMethodIndex];
                        var copy = currentMethod;
                        // The leveling-deactivated flag is consumed by the first LevelingMethod
                        // reached. That method is skipped and the flag reset, so later leveling
                        // methods and later analyses run normally.
                        if (RunContext.IsLevelingHasBeenDeactivated && currentMethod is LevelingMethod)
                        {
                            RunContext.IsLevelingHasBeenDeactivated = false;
                            CurrentOperationWorker = null;//maintenance on next method, levelling have to be deactivated only once per analysis
                            state = ProcessState.ProcessOperationResult;  
                        }
                        else if (!currentMethod.ActiveOnSampleAnalysis)
                        {
                            // Methods inactive for sample analysis are skipped. With the null
                            // worker, ProcessOperationResult adds nothing for them.
                            CurrentOperationWorker = null;
                            state = ProcessState.ProcessOperationResult;
                        }
                        else
                        {
                            // copy gives the lambda its own variable to capture. The measure
                            // provider is the probe resolved for this method, which may be null.
                            RunContext.MeasureProvider = smartProbeResolutions.Find(resolution => Equals(resolution.Method, copy)).SelectedSmartProbe;

                            specializedOperationWorker = OperationWorkerFactory.CreateSpecializedOperationWorker(currentMethod, _application.Electrodes);

                            // A probe that was disconnected since resolution is caught before the
                            // operation starts rather than during it.
                            if (RunContext.MeasureProvider != null && RunContext.MeasureProvider.ElectrodeHasBeenDisconnected)
                            {
                                errorMessage = GetMissingElectrodeMessage();
                                state = ProcessState.ShowErrorThenExit;
                            }
                            else
                            {
                                state = ProcessState.RunOperation;
                                operationReferenceTimerMilliseconds = 0;
                            }
                        }
                        break;
                    case ProcessState.RunOperation:
                        // Standby is paused and raw-data filing re-enabled while a method runs.
                        // DisplayAnalysisResults reverses both once all methods are done.
                        if (kFCellStandbyWorker != null)
                        {
                            kFCellStandbyWorker.Pause();
                            //Resume the raw data filing
                            Instrument.RawDataFile.Write("RawDataCmd-Enabledtrue");
                        }
                        // Set only once per method, so the measured duration covers the whole
                        // method.
                        if (operationReferenceTimerMilliseconds == 0)
                        {
                            operationReferenceTimerMilliseconds = Environment.TickCount;
                        }

                        CurrentOperationWorker = OperationWorkerFactory.CreateOperationWorker(currentMethod, RunContext, Instrument, RemoteDebugger, Logger, ViewNavigator);
                        // On a KF instrument the raw-data name part is the application name plus
                        // "_cell cond". Otherwise it is the application name, an underscore and
                        // the method name.
                        Instrument.RawDataFile.Write(Instrument.ModelParameters.InstrumentType == InstrumentType.KF ? string.Format("RawDataCmd-VariablePartOfName:{0}", _application.Name + "_cell cond") : string.Format("RawDataCmd-VariablePartOfName:{0}", _application.Name + "_" + currentMethod.Name));

                        //instantiate titration speed or agitation speed if titration or agitation type
                        var titrationWorker = CurrentOperationWorker as TitrationWorker;
                        // The shared ForegroundInputEvent is reset before being handed over, so an
                        // earlier signal cannot end this titration. The worker also receives the
                        // duration accumulated by preceding agitation and auxiliary additions.
                        if (titrationWorker != null)
                        {
                            ForegroundInputEvent.Reset();
                            titrationWorker.ForegroundInputEvent = ForegroundInputEvent;
                            titrationWorker.PreviousOperationsDuration = _operationsDuration;
                        }

                        RequestViewChange();

                        // The flag is true exactly when the operation worker is a TitrationWorker.
                        specializedOperationWorker.IsTitrationMethod = !(CurrentOperationWorker as TitrationWorker == null);
                        specializedOperationWorker.IsTitrantCalibration = false;
                        specializedOperationWorker.Initialize(RunContext.MeasureProvider);
                        // DoOperation blocks until the method ends and reports how it ended.
                        var operationEnd = CurrentOperationWorker.DoOperation();
                        ViewNavigator.ClearNavigationButtons();
                        // While a standby worker exists, Terminate is not called on the
                        // specialized worker after the operation.
                        if (kFCellStandbyWorker == null)
                        {
                            specializedOperationWorker.Terminate(RunContext.MeasureProvider);
                        }

                        switch (operationEnd)
                        {
                            // A user stop discards all results of this session, including earlier
                            // replicates, and exits without saving.
                            case OperationEnd.StopAskedByUser:
                                Result.Clear();
                                state = ProcessState.Exit;
                                break;
                            // A skipped method produces no result and moves straight to the next
                            // method.
                            case OperationEnd.SkippedByUser:
                                state = ProcessState.LoopOnOperations;
                                break;
                            // The failure message is chosen in priority order: a disconnected
                            // probe first, then an overflow with the worker's own message alone,
                            // otherwise the generic system failure with the worker's message
                            // appended when it has one.
                            case OperationEnd.Failure:
                                //error occured
                                if (RunContext.MeasureProvider != null && RunContext.MeasureProvider.ElectrodeHasBeenDisconnected)
                                {
                                    errorMessage = GetMissingElectrodeMessage();
                                }
                                else if (RunContext.OverflowManager.OverflowDetected)
                                {
                                    errorMessage = CurrentOperationWorker.FailureMessage;
                                }
                                else
                                {
                                    errorMessage = Resources.SystemFailure;
                                    if (!string.IsNullOrEmpty(CurrentOperationWorker.FailureMessage))
                                    {
                                        errorMessage += ": " + CurrentOperationWorker.FailureMessage;
                                    }
                                }

                                state = ProcessState.ShowErrorThenExit;
                                break;
                            // Any other ending, normal completion included, goes on to collect the
                            // operation's results.
                            default:
                                state = ProcessState.ProcessOperationResult;
                                break;
                        }

                        //cumulate operations execution time for the titrations or the agitations.
                        //ignore the e-values or conditionning methods. For these kind of methods, 
                        //the reference time is set to zero at every titration loop.
                        //so it must be initilised in some way (it is increased during the titration loop).
                        if (currentMethod is AnalysisTitrationMethod)
                        {
                            // Example: a 5000 ms agitation then a 3000 ms auxiliary addition leave
                            // 8000 ms, which the next titration receives. Zero is set here only
                            // after the analysis titration has run.
                            _operationsDuration.Value = 0;
                        }
                        else if (currentMethod is AuxiliaryAdditionMethod || currentMethod is AgitationMethod)
                        {
                            // Measured from the TickCount stored in the first RunOperation of this
                            // method to the end of the operation.
                            var measuredDurationOfAgitationOrAuxAddition = new Duration(
                                Environment.TickCount - operationReferenceTimerMilliseconds,
                                DurationUnit.ms);
                            _operationsDuration.Value += measuredDurationOfAgitationOrAuxAddition.Value;

                        }
                        break;
                    case ProcessState.ProcessOperationResult:
                        if (CurrentOperationWorker != null &&
                            CurrentOperationWorker.OperationResults != null)
                        {
                            // In volume calibration, only the first operation result is tested. A
                            // NaN or infinite amount marks the whole replicate Rejected, but its
                            // results are still added.
                            if (RunContext.VolumeCalibrationType !=
                                VolumeCalibrationType.ConstantSolutionVolume)
                            {
                                var amount = CurrentOperationWorker.OperationResults[0].Result.Value;
                                if (double.IsNaN(amount) || double.IsInfinity(amount))
                                {
                                    analysisResults.Rejected = true;
                                }
                            }

                            analysisResults.Add(CurrentOperationWorker.OperationResults);
                        }

                        state = ProcessState.LoopOnOperations;
                        break;
                    case ProcessState.LoopOnOperations:
                        // Moves to the next method. After the last one, results are displayed, and
                        // the stirrer is stopped only when no standby worker keeps the cell
                        // running.
                        currentMethodIndex++;
                        if (currentMethodIndex < _application.Methods.Count)
                        {
                            state = ProcessState.SetCurrentOperation;
                        }
                        else
                        {
                            state = ProcessState.DisplayAnalysisResults;
                            if (kFCellStandbyWorker == null)
                            {
                                Instrument.Stirrer.StopStirring();
                            }
                        }
                        // The end-of-method notice is sent after every method, including skipped
                        // and inactive ones.
                        Instrument.CommunicationManager.SendEndOfMethod();
                        break;
                    case ProcessState.DisplayAnalysisResults:
                        // Each pass appends one replicate to Result. Date, application and user
                        // are overwritten with the latest replicate's values.
                        Result.Type = RunContext.SampleAnalysisType.ToResultType();
                        analysisResults.Solution = (Solution)RunContext.Solution.Clone();
                        Result.AnalysisResults.Add(analysisResults);
                        Result.Date = DateTime.Now;
                        Result.ApplicationName = RunContext.Application.Name;
                        Result.ApplicationId = RunContext.Application.DatabaseId;
                        Result.User = RunContext.AnalysisSequencer.SelectedUser;

                        if (RunContext.SampleAnalysisType.UsesBlank() && RunContext.Blank != null)
                        {
                            Result.BlankDatabaseId = RunContext.Blank.DatabaseId;
                        }

                        Instrument.CommunicationManager.SendSampleAnalysisResult(analysisResults);
                        // Final statistics are computed only when there are at least two
                        // replicates. Only operations that received a StandardDeviation are sent
                        // on.
                        var replicateNumber = Result.AnalysisResults.Replicates.Count();
                        if (replicateNumber > 1)
                        {
                            Result.AnalysisResults.Final = ReplicateResultComputer.ComputeReplicateAnalysisResults(Result.AnalysisResults.Replicates);
                            foreach (var oper in Result.AnalysisResults.Final.SelectMany(sampleOperationResult => sampleOperationResult))
                            {
                                //send the final results computed with repeatability
                                if (oper.StandardDeviation != null)
                                {
                                    Instrument.CommunicationManager.SendFianlOperationResults(oper);
                                }
                            }
                        }
                        // Between analyses the cell returns to standby, with raw-data filing
                        // stopped again.
                        if (kFCellStandbyWorker != null)
                        {
                            //Stop the raw data filing
                            Instrument.RawDataFile.Write("RawDataCmd-Enabledfalse");
                            kFCellStandbyWorker.Resume();
                        }


                        // Volume calibration runs show the calibration result; the others show the
                        // sample result.
                        state = ((RunContext.VolumeCalibrationType == VolumeCalibrationType.ConstantSolutionVolume)
                                     ? ProcessState.ShowSampleAnalysisResult
                                     : ProcessState.ShowVolumeCalibrationResult);
                        break;
                    case ProcessState.ShowSampleAnalysisResult:
                        ViewNavigator.ChangeView(AnalysisState.SampleAnalysisResult);

                        WaitForUserChoice();

                        // Next leads to the continue menu. Any other choice saves and prints the
                        // result and ends the session.
                        if (UserChoice == UserChoice.Next)
                        {
                            state = ProcessState.ContinueAfterAnalysis;
                        }
                        else
                        {
                            SavePrintAnalysisResult();
                            Result.Clear();
                            state = ProcessState.Exit;
                        }
                        break;
                    case ProcessState.ContinueAfterAnalysis:
                        ViewNavigator.ChangeView(AnalysisState.Continue);

                        WaitForUserChoice();

                        switch (UserChoice)
                        {
                            // Replicate keeps Result, so the next run is added as another
                            // replicate of the same sample with a new raw-data recording.
                            case UserChoice.Replicate:
                                InitializeRawDataManagement(_application.Name);
                                state = ProcessState.WaitUntilUserStartAnalysis;
                                break;
                            case UserChoice.Exit:
                                SavePrintAnalysisResult();
                                Result.Clear();
                                state = ProcessState.Exit;
                                break;
                            case UserChoice.NewSample:
                                // A new sample flushes raw data, saves and prints the current
                                // sample, and clears Result before the next start. The cleared
                                // Final lets the sample ID template be expanded again.
                                Instrument.RawDataFile.Write("RawDataCmd-FlushToUsb");
                                InitializeRawDataManagement(_application.Name);
                                SavePrintAnalysisResult();
                                Result.Clear();
                                state = ProcessState.WaitUntilUserStartAnalysis;
                                break;
                            // Entered from the continue menu only.
                            case UserChoice.CellManagement:
                                state = ProcessState.CellManagement;
                                break;
                        }
                        break;
                    case ProcessState.CellManagement:
                        // Standby is paused and stirring stopped while the cell management view is
                        // open. Choices other than Exit re-enter this state, which pauses and
                        // opens the view again.
                        if (kFCellStandbyWorker != null)
                        {
                            kFCellStandbyWorker.Pause();
                            Instrument.Stirrer.StopStirring();
                        }
                        
                        ViewNavigator.ChangeView(AnalysisState.CellManagement);
                        
                        WaitForUserChoice();
                        // Exit resumes standby and returns to the continue menu, not to the end of
                        // the session.
                        if (UserChoice == UserChoice.Exit)
                        {
                            if (kFCellStandbyWorker != null)
                            {
                                kFCellStandbyWorker.Resume();
                            }
                            state = ProcessState.ContinueAfterAnalysis;
                        }
                        break;
                    // The error is logged, shown and sent. After the user acknowledges it, results
                    // are discarded without saving.
                    case ProcessState.ShowErrorThenExit:
                        Logger.Log(LoggerSeverity.Error, "RUN", "{0}.StartAnalysis: Show error= {1}.", this, errorMessage);
                        RunContext.ErrorMessage = errorMessage;
                        ViewNavigator.ChangeView(AnalysisState.ShowError);
                        Instrument.CommunicationManager.SendErrorMessage(errorMessage);
                        WaitForUserChoice();
                        Result.Clear();
                        state = ProcessState.Exit;
                        break;
                    case ProcessState.Exit:
                        // Standby is stopped and released, and raw-data filing is re-enabled
                        // before the final flush to USB. state is set back to Ready, but the loop
                        // ends because completed is set.
                        if (kFCellStandbyWorker != null)
                        {
                            kFCellStandbyWorker.Stop();
                            kFCellStandbyWorker = null;
                            KFRegulationInformationProvider = null;
                            //Resume the raw data filing
                            Instrument.RawDataFile.Write("RawDataCmd-Enabledtrue");
                        }
                        state = ProcessState.Ready;
                        ViewNavigator.ChangeView(AnalysisState.Terminate);
                        Instrument.RawDataFile.Write("RawDataCmd-FlushToUsb");
                        completed = true;
                        break;
                    default:
                        // States not handled above are delegated to the base sequencer, which
                        // updates state through the reference.
                        CommonSequence(ref state);
                        break;
                }
            } while (!completed);
        }

        #endregion
        #region Private methods
        /// <summary>
        /// Returns without saving when there are no results. Otherwise it saves, advances the
        /// sample ID counter, sends and prints the result, then counts and persists the analysis.
        /// Every caller clears Result after it returns.
        /// </summary>
        private void SavePrintAnalysisResult()
        {
            if (Result.AnalysisResults.Final == null &&
                !Result.AnalysisResults.Replicates.Any())
            {
                return;
            }

            // Saving needs at least one non-empty group in Final.
            bool hasValidAnalysis = Result.AnalysisResults.Final.Any(results => results.Count > 0);

            if (!hasValidAnalysis)
            {
                return;
            }

            ViewNavigator.ShowAutoHideWaitingBox(Resources.SavingAnalysisResult);

            RunContext.ResultsRepository.Save(Result);

            // The counter advances only after a successful save call, so the next sample gets the
            // next number. A '*' timestamp needs no counter.
            if (RunContext.Solution.DefaultName.Contains('?'))
            {
                // Increment the Count if the Sample ID Method "?"
                RunContext.Application.SampleIdCounter++;

            }
            Instrument.CommunicationManager.SendResult(Result);

            // Print Sample ANalyses
            ToutatisPrinter.PrintState printStatus;

            // A print error shows the printer error view and waits for acknowledgement. The
            // analysis is still counted and the settings saved afterwards.
            printStatus = Instrument.Printer.PrintSampleAnalysis(Result);
            // PB Printing
            if (printStatus == ToutatisPrinter.PrintState.PrintError)
            {
                RunContext.ErrorMessage = Resources.PrinterError;
                ViewNavigator.ChangeView(AnalysisState.ShowError);
                Instrument.CommunicationManager.SendErrorMessage(Resources.PrinterError);
                WaitForUserChoice();
            }

            // The instrument's analysis count is incremented and persisted once for each saved
            // result.
            SystemSettings currentSettings = SettingsProvider.CurrentSettings;
            currentSettings.IncrementNumberOfAnalysis();
            SettingsProvider.Save();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Rebuilt in the StartKFCellStandby state of each run and empty before that.
        /// </summary>
        public IEnumerable<ISmartProbe> RequiredSmartProbes
        {
            get { return _requiredElectrodes; }
        }

        #endregion

        private string GetMissingElectrodeMessage()
        {
            // The plural message is used when more than one electrode is missing.
            var areMissing = ElectrodeResolver.MissingElectrodes.Count() > 1;
            var builder = new StringBuilder();
            // The message is built as: the not-connected text, then the application name, then one
            // line per missing electrode with its measurement type and preferred name.
            builder.AppendLine(ElectrodeResolver.NotConnectedMessage(
                areMissing ? Resources.RequiredElectrodesAreNotConnected : Resources.RequiredElectrodeIsNotConnected, _probeConnector));
            builder.AppendLine(string.Format(CultureInfo.CurrentCulture, Resources.ApplicationHeader, RunContext.Application.Name));
            foreach (var probeSpec in ElectrodeResolver.MissingElectrodes)
            {
                builder.AppendLine(string.Format(CultureInfo.CurrentCulture, Resources.ElectrodeHeader, probeSpec.MeasurementType, probeSpec.PreferredName));
            }

            return builder.ToString();
        }

        //build the list of electrodes to be found
        private void SetRequiredElectrodes(IEnumerable<SmartProbeResolution> resolutions)
        {
            // Probes are deduplicated by Name and ParameterId, and the first occurrence is kept.
            // Example: two methods that both found probe "P1" with parameter id 4 add it once.
            _requiredElectrodes.Clear();
            foreach (var smartProbeResolution in resolutions)
            {
                foreach (var smartProbe in smartProbeResolution.FoundProbes)
                {
                    var probeCopy = smartProbe;
                    var isAlreadyIn = _requiredElectrodes.Any(p => p.Name == probeCopy.Name && p.ParameterId == probeCopy.ParameterId);
                    if (!isAlreadyIn)
                    {
                        _requiredElectrodes.Add(smartProbe);
                    }
                }
            }
        }

        public override string ToString()
        {
            // Used as the "{0}" in this class's log messages, so log lines show the application
            // name.
            return string.Format(CultureInfo.InvariantCulture, "{0}[{1}]", base.ToString(), _application == null ? "null" : _application.Name);
        }
    }
}
