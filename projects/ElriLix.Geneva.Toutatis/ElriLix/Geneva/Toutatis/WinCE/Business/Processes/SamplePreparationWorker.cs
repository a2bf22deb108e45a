/*
 * Runs the preparation that comes before a titration. The steps are the burette initial fill, KF
 * electrode settling, cell conditioning, waiting for sample injection, switching to the titration
 * view, AT electrode settling, excess (back) titrant addition, predose and a delay. PrepareSample
 * is a polled state machine. Each call advances _preparationStep and chains immediate transitions
 * while repeat is set. It returns false whenever it must wait for time, the burette, the
 * regulation worker or the view, and returns true once Ended has been reached. InitialFill and
 * ExcessTitrantAddition share that step field with PrepareSample and are also driven by
 * StandAloneInitiaFill and StandAloneExcessTitrantAddition, which enter their step ranges
 * directly. Skip requests arrive through SkipOperation, and burette completion arrives through the
 * OperationCompleted subscription that sets ExcessTitrantAdditionEnded.
 */
using System;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Common.Data;
using System.Globalization;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ProcessesResources = ElriLix.Geneva.Toutatis.WinCE.Business.Processes.Properties.Resources;
using System.Linq;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
	/// <summary>
	/// Sample preparation operations sequence:
	/// 1. KF electrode regulation
	/// 2. Sample injection waiting
	/// 3. AT electrode regulation
	/// 4. Predose
	/// 5. Delay
	/// </summary>
	internal class SamplePreparationWorker
	{
		//---------------------------------------------------------------------
		#region Constants
		//---------------------------------------------------------------------
		private const double MinimumMessageTime = 2;
		/// <summary>
		/// Prefix written into every log message of this class, so log lines can be traced back to
		/// the step that produced them.
		/// </summary>
		private const string ClassName = "SamplePreparationWorker";
		#endregion
		//---------------------------------------------------------------------
		#region Internal Type Definitions
		//---------------------------------------------------------------------
		private enum SamplePreparationStep
		{
			/// <summary>
			/// Steps are only compared for equality and switched on, so the numeric order of these
			/// values does not drive the sequence. Every transition is set explicitly in
			/// PrepareSample, InitialFill or ExcessTitrantAddition.
			/// </summary>
			Initialize = 0,
			KFElectrodeSettlingTimeCheck,
			KFElectrodeSettlingTimeStart,
			KFElectrodeSettlingTimePendingCompletion,
			/// <summary>
			/// These four steps are handled entirely by InitialFill, both during full preparation
			/// and in the stand-alone initial fill.
			/// </summary>
			InitialFillCheckState,
			InitialFillStart,
			InitialFillPendingCompletion,
			InitialFillWorkaround,
			CellConditioningCheck,
			CellConditioningStart,
			CellConditioningProcess,
			SampleInjectionCheck,
			SampleInjectionStart,
			SampleInjectionPendingCompletion,
			StartTitration,
			StartTitrationWaitView,
			StartTitrationBuretteFillingCheck,
			StartTitrationBuretteFillingPendingCompletion,
			/// <summary>
			/// These seven steps are handled by ExcessTitrantAddition. IsExcessTitrantAddition
			/// reports true only during the two pending-completion steps of this group.
			/// </summary>
			ExcessTitrantAdditionCheck,
			ExcessTitrantAdditionInitialize,
			ExcessTitrantAdditionProcess,
			ExcessTitrantAdditionPendingCompletion,
			ExcessTitrantAdditionRefill,
			ExcessTitrantAdditionRefillPendingCompletion,
			ExcessTitrantAdditionTerminate,
			PredoseCheck,
			PredoseInitialize,
			PredoseStartDelivering,
			PredoseDeliverPendingCompletion,
			PredoseStartRefilling,
			PredoseRefillPendingCompletion,
			PredoseTerminate,
			DelayCheck,
			DelayStart,
			DelayPendingCompletion,
			ATElectrodeSettlingTimeCheck,
			ATElectrodeSettlingTimeStart,
			ATElectrodeSettlingTimePendingCompletion,
			/// <summary>
			/// Terminate only logs and moves to Ended. Ended makes IsRunning false and makes
			/// PrepareSample return true on the following call.
			/// </summary>
			Terminate,
			Ended
		}

		/// <summary>
		/// Sub-state of StandAloneExcessTitrantAddition. Prepare positions _preparationStep once,
		/// and Execute then delegates every later call without resetting that step.
		/// </summary>
		private enum StandAloneExcessTitrantAdditionStep
		{
			Prepare,
			Execute
		}

		/// <summary>
		/// Sub-state of StandAloneInitiaFill, working the same way as the excess titrant sub-state:
		/// one Prepare pass, then Execute on every later call.
		/// </summary>
		private enum StandAloneInitialFillStep
		{
			Prepare,
			Execute
		}
		#endregion
		//---------------------------------------------------------------------
		#region Fields
		//---------------------------------------------------------------------
		private readonly TitrationDebugger _titrationDebugger;
		/// <summary>
		/// Receives every trace of the state machine, with ClassName and the current step name
		/// embedded in the message text.
		/// </summary>
		private readonly ILogger _logger;
		/// <summary>
		/// Burette used for the automatic back-titration syringe and for its OperationCompleted
		/// event. Other syringe work goes through the TitrationSyringe passed to each call.
		/// </summary>
		private readonly IBurette _burette;
		private readonly ToutatisApplication _application;
		private readonly AnalysisMethod _method;
		private readonly KFRegulationWorker _regulationWorker;
		private readonly IViewNavigator _viewNavigator;
		/// <summary>
		/// Shows or hides the user message box. ShowWithStopAndSkipButtons is used for the waits
		/// the user can skip: AT settling, predose and delay.
		/// </summary>
		private readonly Action<MessageEventArgs.MessageAction, string> _showMessage;
		private readonly Action<ExcessTitrantAdditionMessage> _showTitrantAdditionMessage;
		private readonly Action<KFRegulationInformation> _showRegulationInformation;
		/// <summary>
		/// Electrode settling time in seconds, compared against differences of
		/// measure.ElapsedTime.ToSeconds(). It is 0 when the selected electrode measurement is not
		/// PtPt, and it is left at 0 by the stand-alone constructor.
		/// </summary>
		private readonly double _settlingTimeDuration;
		/// <summary>
		/// Delay in seconds taken from the method's addition parameters. A value of 0 or less
		/// disables the delay steps.
		/// </summary>
		private readonly double _titrationDelayDuration;

		/// <summary>
		/// Set when KF settling has already switched to the CellConditioning view, so that
		/// CellConditioningStart does not request the same view a second time.
		/// </summary>
		private bool _isCellConditioningStepSet;
		/// <summary>
		/// Syringe identifier of the titrant chosen for automatic back titration. It is resolved in
		/// ExcessTitrantAdditionInitialize and used for every Deliver call to the burette.
		/// </summary>
		private SyringeId _automaticTitrantSyringeId;
		private TitrationSyringe _automaticTitrantSyringe;
		/// <summary>
		/// Created in PredoseInitialize, then overwritten field by field before each AddPoint and
		/// DrawMeasurementPoint call during predose.
		/// </summary>
		private CurvePoint _measPoint;
		private SamplePreparationStep _preparationStep;
		/// <summary>
		/// Elapsed measurement time, in seconds, at which the current timed step began. KF
		/// settling, AT settling and the delay each overwrite it in turn.
		/// </summary>
		private double _startTime;
		/// <summary>
		/// Set by SkipOperation. It is read by the waiting steps and cleared when a skip is acted
		/// on, and also when cell conditioning, predose or excess addition starts.
		/// </summary>
		private bool _skipAsked;
		/// <summary>
		/// Volume still to be delivered in mL. Volume predose and automatic excess titrant addition
		/// share it, and each reloads it in its own initialize step.
		/// </summary>
		private double _remainingVolumeToPredose;
		/// <summary>
		/// Size of the chunk currently being delivered: the remaining volume capped at the syringe
		/// size. It is subtracted from the remaining volume once the delivery completes.
		/// </summary>
		private double _lastVolumeToPredose;
		/// <summary>
		/// Copied from the KF addition parameters in SampleInjectionStart. It lets a detected
		/// injection end the wait without a user signal.
		/// </summary>
		private bool _automaticStartEnabled;
		/// <summary>
		/// View state requested in StartTitration and polled in StartTitrationWaitView until the
		/// navigator no longer reports that change as pending.
		/// </summary>
		private AnalysisState _titrationState;
		/// <summary>
		/// In the full constructor this is true when at least one ExcessTitrantAdditionMethod in
		/// the application is active on sample analysis. The stand-alone constructor sets it false.
		/// When true, ExcessTitrantAddition goes straight from Check to Terminate.
		/// </summary>
		private readonly bool _skipExcessTitrantAddition;
		private StandAloneInitialFillStep _standAloneInitialFillStep;
		private StandAloneExcessTitrantAdditionStep _standAloneExcessTitrantAdditionStep;
		/// <summary>
		/// Remembers that the stand-alone initial fill showed a Fill message, so the message is
		/// hidden only if it was shown.
		/// </summary>
		private bool _initialFillNotification;
		#endregion
		//---------------------------------------------------------------------
		#region Constructor
		//---------------------------------------------------------------------
		/// <summary>
		/// Initializes a new instance of the <see cref="SamplePreparationWorker"/> class.
		/// </summary>
		/// <param name="application">Application</param>
		/// <param name="method">Method</param>
		/// <param name="regulationWorker">KF regulation worker</param>
		/// <param name="viewNavigator">View service</param>
		/// <param name="showMessage">Method to show message to user</param>
		/// <param name="showTitrantAdditionMessage">Method to show titrant addition action message to user</param>
		/// <param name="showRegulationInformation">Method to show regulation information</param>
		/// <param name="burette">Burette to use</param>
		/// <param name="logger">Object to log</param>
		/// <param name="titrationDebugger">Titration debug instance</param>
		internal SamplePreparationWorker(ToutatisApplication application, AnalysisMethod method,
			KFRegulationWorker regulationWorker,
			IViewNavigator viewNavigator, Action<MessageEventArgs.MessageAction, string> showMessage,
			Action<ExcessTitrantAdditionMessage> showTitrantAdditionMessage,
			Action<KFRegulationInformation> showRegulationInformation, IBurette burette, ILogger logger,
			TitrationDebugger titrationDebugger)
		{
			// Logs construction under the class name before any field is assigned.
			logger.Log(LoggerSeverity.Information, "CTOR", "{0}", new object[] { ClassName });

			_logger = logger;
			_burette = burette;
			_application = application;
			_viewNavigator = viewNavigator;
			_showMessage = showMessage;
			_showTitrantAdditionMessage = showTitrantAdditionMessage;
			_showRegulationInformation = showRegulationInformation;
			_method = method;
			_regulationWorker = regulationWorker;

			// Set delay
			_titrationDelayDuration = method.Addition.Delay;

			_titrationDebugger = titrationDebugger;

			// Settling time
			ElectrodeRequirement electrodeRequirement = ElectrodeResolver.SelectElectrodeRequirementForMethod(_method, _application.Electrodes);

			// Only a PtPt measurement carries a settling time. Any other measurement type makes
			// the cast null and the duration 0, which disables both the KF and the AT settling
			// steps.
			PtPtMeasurementParameters electrode = electrodeRequirement.Measurement as PtPtMeasurementParameters;
			_settlingTimeDuration = (electrode != null) ? electrode.ElectrodeSettlingTime : 0;

			// Full preparation always begins at Initialize, which chooses between cell standby
			// recovery and the normal settling path.
			_preparationStep = SamplePreparationStep.Initialize;

			// Check that there is some excess titrant additions
			_skipExcessTitrantAddition = _application.Methods.OfType<ExcessTitrantAdditionMethod>().Any(additionMethod => additionMethod.ActiveOnSampleAnalysis);

			// Only InitialFill sets this flag, and only in stand-alone mode.
			_initialFillNotification = false;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SamplePreparationWorker"/> class.
		/// </summary>
		/// <param name="application">Application</param>
		/// <param name="method">Method</param>
		/// <param name="showTitrantAdditionMessage">Action</param>
		/// <param name="burette">Burette to use</param>
		/// <param name="logger">Logger</param>
		internal SamplePreparationWorker(ToutatisApplication application, TitrationMethod method, Action<ExcessTitrantAdditionMessage> showTitrantAdditionMessage, IBurette burette, ILogger logger)
		{
			// Serves the stand-alone operations. It leaves the regulation worker, view navigator,
			// debugger, _showMessage and _showRegulationInformation unassigned, and keeps the
			// settling and delay durations at 0.
			logger.Log(LoggerSeverity.Information, "CTOR", "{0}", new object[] { ClassName });

			_logger = logger;
			_burette = burette;
			_application = application;
			_showTitrantAdditionMessage = showTitrantAdditionMessage;
			_method = method;

			// Initial position for excess titrant work. The stand-alone Prepare steps overwrite
			// _preparationStep anyway before executing.
			_preparationStep = SamplePreparationStep.ExcessTitrantAdditionCheck;
			_skipExcessTitrantAddition = false;
			// Both stand-alone sub-machines start at Prepare, so their first call positions
			// _preparationStep at the right entry step.
			_standAloneInitialFillStep = StandAloneInitialFillStep.Prepare;
			_standAloneExcessTitrantAdditionStep = StandAloneExcessTitrantAdditionStep.Prepare;
			_initialFillNotification = false;
		}
		#endregion
		//---------------------------------------------------------------------
		#region Public members
		//---------------------------------------------------------------------
		/// <summary>
		/// Gets a value indicating whether operation is running.
		/// </summary>
		public bool IsRunning
		{
			get
			{
				// Only the Terminate step of PrepareSample sets Ended. The stand-alone methods
				// report completion through their return values instead of through this property.
				return (_preparationStep != SamplePreparationStep.Ended);
			}
		}

		/// <summary>
		/// Gets a value indicating that sample preparation is inside addition of excess titrant.
		/// </summary>
		public bool IsExcessTitrantAddition
		{
			get
			{
				// True only while a chunk of automatic back-titration titrant is being delivered
				// or the syringe is refilling after it.
				return ((_preparationStep == SamplePreparationStep.ExcessTitrantAdditionPendingCompletion) ||
					(_preparationStep == SamplePreparationStep.ExcessTitrantAdditionRefillPendingCompletion));
			}
		}

		/// <summary>
		/// Gets a value indicating that titration is started.
		/// </summary>
		public bool IsTitrationStarted { get; private set; }

		/// <summary>
		/// Request skip of operation
		/// </summary>
		public void SkipOperation()
		{
			// The request stays pending until a step consumes it or a starting step clears it. A
			// skip asked between steps can therefore end the next skippable wait on its first
			// poll.
			_skipAsked = true;
		}

		/// <summary>
		/// Gets a value indicating whether user can use skip command next in sample preparation
		/// </summary>
		public bool WillSkipNavigate { get; private set; }

		/// <summary>
		/// Main method.
		/// </summary>
		/// <param name="measure">Measurement</param>
		/// <param name="titrationData">Data to fill</param>
		/// <param name="syringe">Syringe to use</param>
		/// <param name="foregroundEvent">Event to set the application at foreground</param>
		/// <returns>True if sample preparation is ended</returns>
		public bool PrepareSample(MeasurementSet measure, TitrationData titrationData, TitrationSyringe syringe, System.Threading.ManualResetEvent foregroundEvent)
		{
			// Once Ended is reached, every further call returns true without touching the hardware
			// or the views.
			if (_preparationStep == SamplePreparationStep.Ended)
			{
				return true;
			}
			// These flags are recomputed on every call. stopBySyringe is local and starts false
			// each time, so it only affects DelayCheck when predose stops and DelayCheck runs
			// within the same call through repeat.
			bool performDelay = (_titrationDelayDuration > 0);
			// KF settling needs a regulation worker, while AT settling needs its absence. At most
			// one of the two settling waits runs, and neither runs when the duration is 0.
			bool performKFSettling = (_regulationWorker != null && _settlingTimeDuration > 0);
			// Ordinate predose doses at a speed until the measured ordinate crosses a target
			// value. Every other predose type is handled as delivery by volume in
			// PredoseStartDelivering.
			bool performPredose = (_method.Addition.Predose.Type == PredoseType.Ordinate);
			bool stopBySyringe = false;

			bool repeat;
			// Each case either sets repeat to run the next step within this same call, or leaves
			// it false so the method returns false and resumes on the next poll. For example, with
			// KF settling disabled, one call goes from Initialize through
			// KFElectrodeSettlingTimeCheck into InitialFillCheckState.
			do
			{
				repeat = false;
				switch (_preparationStep)
				{
					//---------------------------------------
					case SamplePreparationStep.Initialize:
						//---------------------------------------
						WillSkipNavigate = true;
						// Reset at the start of each run, because StartTitration and KF settling
						// set these values later in the sequence.
						_isCellConditioningStepSet = false;
						IsTitrationStarted = false;
						// When the regulation worker reports that cell standby is still working,
						// KF settling and the initial fill are bypassed and preparation goes
						// straight to cell conditioning.
						if (_regulationWorker != null && _regulationWorker.IsCellStandbyWorking)
						{
							// KF cell stand-by in process, cell conditioning must be executed
							_logger.Log(LoggerSeverity.Debug, "RUN",
										"{0}.PrepareSample[Initialize]: Cell standby is running.", new object[] { ClassName });
							_preparationStep = SamplePreparationStep.CellConditioningCheck;
						}
						else
						{
							// Else stand-by was done well, sample preparation starts normaly
							_logger.Log(LoggerSeverity.Information, "RUN",
										"{0}.PrepareSample[Initialize]", new object[] { ClassName });
							_preparationStep = SamplePreparationStep.KFElectrodeSettlingTimeCheck;
						}
						// Initialize never waits; both branches continue immediately into the
						// chosen step.
						repeat = true;
						break;

					//---------------------------------------
					case SamplePreparationStep.KFElectrodeSettlingTimeCheck:
						//---------------------------------------
						_preparationStep = (performKFSettling)
						                   	? SamplePreparationStep.KFElectrodeSettlingTimeStart
						                   	: SamplePreparationStep.InitialFillCheckState;
						// With settling disabled the flow falls through to the initial fill within
						// the same call.
						repeat = true;
						break;

					//---------------------------------------
					case SamplePreparationStep.KFElectrodeSettlingTimeStart:
						//---------------------------------------
						WillSkipNavigate = false; 
						// Show pending title
						_viewNavigator.ChangeView(AnalysisState.CellConditioning);
						// Recorded so that CellConditioningStart skips its own view change for
						// this run.
						_isCellConditioningStepSet = true;

						// No repeat follows, so measuring the elapsed time starts on the next poll
						// against this start time.
						_startTime = measure.ElapsedTime.ToSeconds();
						_logger.Log(LoggerSeverity.Debug, "RUN",
									"{0}.PrepareSample[KFElectrodeSettlingTimeStart]: Starts at {1:0.0} for {2:0.0}s.",
									new object[] { ClassName, _startTime, _settlingTimeDuration });

						_preparationStep = SamplePreparationStep.KFElectrodeSettlingTimePendingCompletion;
						break;

					//---------------------------------------
					case SamplePreparationStep.KFElectrodeSettlingTimePendingCompletion:
						//---------------------------------------
						double elapsedTimeInSeconds = measure.ElapsedTime.ToSeconds();
						// Only elapsed time ends this wait. For example, with a start time of 12.0
						// s and a duration of 30 s, the step completes on the first poll where the
						// elapsed time reaches 42.0 s.
						double executionTime = elapsedTimeInSeconds - _startTime;
						if (executionTime >= _settlingTimeDuration)
						{
							// Step completed
							WillSkipNavigate = true;
							_preparationStep = SamplePreparationStep.InitialFillCheckState;
							repeat = true;
						}
						break;

					//---------------------------------------
					case SamplePreparationStep.InitialFillCheckState:
					case SamplePreparationStep.InitialFillStart:
					case SamplePreparationStep.InitialFillPendingCompletion:
					case SamplePreparationStep.InitialFillWorkaround:
						//---------------------------------------
						InitialFill(syringe, true);
						// repeat is not set after InitialFill. Even when the fill completes and
						// moves to CellConditioningCheck, this call returns and conditioning
						// starts on the next poll. With continueSamplePreparation true,
						// InitialFill only returns false, so its result is not needed here.
						break;

					//---------------------------------------
					case SamplePreparationStep.CellConditioningCheck:
						//---------------------------------------
						_preparationStep = (_regulationWorker == null)
						                   	? SamplePreparationStep.StartTitration
						                   	: SamplePreparationStep.CellConditioningStart;
						// Without a regulation worker, conditioning and injection are bypassed and
						// the flow goes directly to StartTitration.
						repeat = true;
						break;

					//---------------------------------------
					case SamplePreparationStep.CellConditioningStart:
						//---------------------------------------
						_logger.Log(LoggerSeverity.Information, "RUN", "{0}.PrepareSample[CellConditioningStart]", new object[] { ClassName });
						// Clears any earlier request so that only a skip asked during conditioning
						// can end it.
						_skipAsked = false;
						_preparationStep = SamplePreparationStep.CellConditioningProcess;

						// Requests the conditioning view only if KF settling has not already shown
						// it during this run.
						if (!_isCellConditioningStepSet)
						{
							_viewNavigator.ChangeView(AnalysisState.CellConditioning);
						}
						// Conditioning is started once by command. Its progress is then driven by
						// the Regulate calls in CellConditioningProcess on later polls.
						_regulationWorker.AcceptCommand(KFRegulationWorker.ControlCommand.StartCellConditioning);
						break;

					//---------------------------------------
					case SamplePreparationStep.CellConditioningProcess:
						//---------------------------------------
						if (_skipAsked)
						{
							// A skip does not stop the loop here. It marks the titration for
							// termination and flags the skipped conditioning, and the step still
							// waits for the regulation to report its end.
							_skipAsked = false;
							titrationData.TerminateRequest = true;
							// Set flag used to show "Cell conditionning skip" into titration result
							titrationData.KFRegulation.IsCellConditioningSkipped = true;
							_logger.Log(LoggerSeverity.Warning, "RUN", "{0}.PrepareSample[CellConditioningProcess]: Skip.", new object[] { ClassName });
						}
						// Regulate is called with the current measurement on every poll. The step
						// then reads completion from titrationData.KFRegulation.IsRegulationEnded.
						bool ended = _regulationWorker.Regulate(measure);

						// Don't show information when ending titration: KFFactor is set at 0
						if (!titrationData.TerminateRequest && !titrationData.KFRegulation.IsRegulationEnded)
						{
							// Live regulation information is shown only while the regulation runs
							// and no termination is pending.
							_showRegulationInformation(titrationData.KFRegulation);
						}
						// When the regulation ends, a burette refill command is sent and the
						// injection check runs immediately in the same call.
						if (titrationData.KFRegulation.IsRegulationEnded)
						{
							_logger.Log(LoggerSeverity.Debug, "RUN",
										"{0}.PrepareSample[CellConditioningProcess]: Process ended. Send burette 'Refill' command.",
										new object[] { ClassName });
							_viewNavigator.ShowAutoHideWaitingBox(ProcessesResources.BuretteFillingWait);
							_regulationWorker.AcceptCommand(KFRegulationWorker.ControlCommand.Refill);
							_preparationStep = SamplePreparationStep.SampleInjectionCheck;
							repeat = true;
						}
						break;

					//---------------------------------------
					case SamplePreparationStep.SampleInjectionCheck:
						//---------------------------------------
						_preparationStep = (_regulationWorker == null)
						                   	? SamplePreparationStep.StartTitration
						                   	: SamplePreparationStep.SampleInjectionStart;
						// The same worker test as CellConditioningCheck, for the path that reaches
						// injection after conditioning.
						repeat = true;
						break;

					//---------------------------------------
					case SamplePreparationStep.SampleInjectionStart:
						//---------------------------------------
						_automaticStartEnabled = false;
						// Automatic start is only possible when the method's addition parameters
						// are KF parameters. Any other type keeps it off, so only the user signal
						// can end the wait.
						KFAdditionParameters kFAdditionParameters = _method.Addition as KFAdditionParameters;
						if (kFAdditionParameters != null)
						{
							_automaticStartEnabled = kFAdditionParameters.AutomaticStartOnSampleInjection;
						}
						_logger.Log(LoggerSeverity.Information, "RUN", "{0}.PrepareSample[SampleInjectionStart]: Starts waiting sample injection; autostart={1}", new object[] { ClassName, _automaticStartEnabled });
						// The view is switched before detection starts, so the injection view is
						// up when the regulation worker begins detecting.
						_viewNavigator.ChangeView(AnalysisState.SampleInjection);
						_regulationWorker.AcceptCommand(KFRegulationWorker.ControlCommand.StartSampleInjectionDetection);

						// No repeat follows; detection results are read on the following polls.
						_preparationStep = SamplePreparationStep.SampleInjectionPendingCompletion;
						break;

					//---------------------------------------
					case SamplePreparationStep.SampleInjectionPendingCompletion:
						//---------------------------------------
						ended = _regulationWorker.Regulate(measure);

						// Information is refreshed on every poll while waiting for the injection.
						_showRegulationInformation(titrationData.KFRegulation);

						// The wait ends when an injection is detected with autostart enabled, or
						// when foregroundEvent is already signaled. WaitOne(0, false) only tests
						// the event and does not block.
						bool autoStart = (_automaticStartEnabled && titrationData.KFRegulation.IsSampleInjected);
						if (autoStart || foregroundEvent.WaitOne(0, false))
						{
							_viewNavigator.ShowAutoHideWaitingBox(ProcessesResources.StartingTitration);
							_logger.Log(LoggerSeverity.Debug, "RUN", "{0}.PrepareSample[SampleInjectionPendingCompletion]: Process ended. Cause= {1}.", new object[] { ClassName, autoStart ? "Injection detected" : "Injection signaled by user" });
							// A ManualResetEvent stays signaled until it is reset. The reset stops
							// the same user signal from ending a later injection wait.
							foregroundEvent.Reset();
							_preparationStep = SamplePreparationStep.StartTitration;
						}
						break;

					//---------------------------------------
					case SamplePreparationStep.StartTitration:
						//---------------------------------------

						// Hide KF view
						if (_method is VolumeCalibrationMethod)
						{
							// A volume calibration uses TitrationPending for a Sample solution and
							// TitrationStandardPending otherwise. TitrantCalibrationMethod always
							// uses the standard state, and every other method uses
							// TitrationPending.
							VolumeCalibrationMethod myCalibrationMethod = _method as VolumeCalibrationMethod;
							_titrationState = (myCalibrationMethod.SolutionType == SolutionType.Sample)
							                  	? AnalysisState.TitrationPending
							                  	: AnalysisState.TitrationStandardPending;
						}
						else
						{
							_titrationState = (_method is TitrantCalibrationMethod)
							                  	? AnalysisState.TitrationStandardPending
							                  	: AnalysisState.TitrationPending;
						}
						// The view change is only requested here. The next step polls until the
						// navigator finishes it, so the titration view is ready before the burette
						// check.
						_viewNavigator.ChangeView(_titrationState);
						_preparationStep = SamplePreparationStep.StartTitrationWaitView;
						break;

					//---------------------------------------
					case SamplePreparationStep.StartTitrationWaitView:
						//---------------------------------------
						bool viewChangeFinished = !_viewNavigator.IsViewChangePending(_titrationState);
						if (viewChangeFinished)
						{
							_preparationStep = SamplePreparationStep.StartTitrationBuretteFillingCheck;
						}
						break;

					//---------------------------------------
					case SamplePreparationStep.StartTitrationBuretteFillingCheck:
						//---------------------------------------
						if (syringe.State == BuretteState.Idle)
						{
							// IsTitrationStarted becomes true only once the view is ready and the
							// syringe reports Idle. A refill still running, such as the one sent
							// after conditioning, defers it.
							IsTitrationStarted = true;
							_preparationStep = SamplePreparationStep.ATElectrodeSettlingTimeCheck;
							repeat = true;
						}
						else
						{
							_logger.Log(LoggerSeverity.Debug, "RUN",
										"{0}.PrepareSample[StartTitrationBuretteFillingCheck]: Burette is filling. Starts waiting...",
										new object[] { ClassName });
							// The message stays up until the pending-completion step sees the
							// syringe idle and hides it.
							_showMessage(MessageEventArgs.MessageAction.Show, ProcessesResources.BuretteFillingWait);
							_preparationStep = SamplePreparationStep.StartTitrationBuretteFillingPendingCompletion;
						}
						break;

					//---------------------------------------
					case SamplePreparationStep.StartTitrationBuretteFillingPendingCompletion:
						//---------------------------------------
						if (syringe.State == BuretteState.Idle)
						{
							_logger.Log(LoggerSeverity.Debug, "RUN",
										"{0}.PrepareSample[StartTitrationBuretteFillingPendingCompletion]: Burette filling completed.",
										new object[] { ClassName });
							// Hides the waiting message shown by the check step, then continues
							// exactly like the idle branch of that step.
							_showMessage(MessageEventArgs.MessageAction.Hide, string.Empty);
							IsTitrationStarted = true;
							_preparationStep = SamplePreparationStep.ATElectrodeSettlingTimeCheck;
							repeat = true;
						}
						break;

					//---------------------------------------
					case SamplePreparationStep.ATElectrodeSettlingTimeCheck:
						//---------------------------------------
						bool performATSettling = (_regulationWorker == null && _settlingTimeDuration > 0);
						if (performATSettling)
						{
							// If potentiometric titration
							_preparationStep = SamplePreparationStep.ATElectrodeSettlingTimeStart;
						}
						else
						{
							_preparationStep = SamplePreparationStep.ExcessTitrantAdditionCheck;
						}
						repeat = true;
						break;

					//---------------------------------------
					case SamplePreparationStep.ATElectrodeSettlingTimeStart:
						//---------------------------------------
						_startTime = measure.ElapsedTime.ToSeconds();
						_logger.Log(LoggerSeverity.Debug, "RUN",
									"{0}.PrepareSample[ATElectrodeSettlingTimeStart]: Started for {1:0.0}s.",
									new object[] { ClassName, _startTime });
						WillSkipNavigate = false;
						// Waits of MinimumMessageTime (2 s) or less run without a message box.
						if (_settlingTimeDuration > MinimumMessageTime)
						{
							_showMessage(MessageEventArgs.MessageAction.ShowWithStopAndSkipButtons, ProcessesResources.WaitingElectrodeSettlingTime);
						}
						_preparationStep = SamplePreparationStep.ATElectrodeSettlingTimePendingCompletion;
						break;

					//---------------------------------------
					case SamplePreparationStep.ATElectrodeSettlingTimePendingCompletion:
						//---------------------------------------
						elapsedTimeInSeconds = measure.ElapsedTime.ToSeconds();
						// The wait ends when the settling time has elapsed or when a skip has been
						// requested.
						executionTime = elapsedTimeInSeconds - _startTime;
						if (executionTime >= _settlingTimeDuration ||
							_skipAsked)
						{
							// The literal 2 equals MinimumMessageTime, so the message is hidden
							// under the same condition under which it was shown.
							if (_settlingTimeDuration > 2)
							{
								_showMessage(MessageEventArgs.MessageAction.Hide, null);
							}
							// Step completed
							WillSkipNavigate = true;
							_preparationStep = SamplePreparationStep.ExcessTitrantAdditionCheck;
							// Consumes the skip so that it does not also end the predose or the
							// delay.
							_skipAsked = false;
							repeat = true;
						}
						break;

					//---------------------------------------
					case SamplePreparationStep.ExcessTitrantAdditionCheck:
					case SamplePreparationStep.ExcessTitrantAdditionInitialize:
					case SamplePreparationStep.ExcessTitrantAdditionProcess:
					case SamplePreparationStep.ExcessTitrantAdditionPendingCompletion:
					case SamplePreparationStep.ExcessTitrantAdditionRefill:
					case SamplePreparationStep.ExcessTitrantAdditionRefillPendingCompletion:
					case SamplePreparationStep.ExcessTitrantAdditionTerminate:
						//---------------------------------------
						ExcessTitrantAddition(_method as AnalysisTitrationMethod, titrationData, true);
						// The cast gives null for methods that are not AnalysisTitrationMethod,
						// and ExcessTitrantAddition then goes straight to its Terminate step. Its
						// final step moves to PredoseCheck, but repeat stays false here, so
						// predose starts on the next poll.
						break;

					//---------------------------------------
					case SamplePreparationStep.PredoseCheck:
						//---------------------------------------
						_preparationStep = ((performPredose && _method.Addition.Predose.Ordinate.Speed > 0) ||
											(_method.Addition.Predose.Type == PredoseType.Volume && _method.Addition.Predose.Volume > 0))
											? SamplePreparationStep.PredoseInitialize
											: SamplePreparationStep.DelayCheck;
						// Predose runs for Ordinate type with a positive speed, or for Volume type
						// with a positive volume. For example, Volume type with 0 mL goes directly
						// to DelayCheck.
						repeat = true;
						break;

					//---------------------------------------
					case SamplePreparationStep.PredoseInitialize:
						//---------------------------------------
						_logger.Log(LoggerSeverity.Information, "RUN",
									"{0}.PrepareSample[PredoseInitialize]. Volume={1}",
									new object[] { ClassName, _method.Addition.Predose });
						// Reloads the shared volume fields, overwriting anything left by excess
						// titrant addition.
						_remainingVolumeToPredose = _method.Addition.Predose.Volume;
						_lastVolumeToPredose = 0;
						_skipAsked = false;
						// The message offers Stop and Skip. A skip is honoured in
						// PredoseDeliverPendingCompletion, and PredoseTerminate hides the message.
						_showMessage(MessageEventArgs.MessageAction.ShowWithStopAndSkipButtons, string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}", ProcessesResources.PredoseAddition, Environment.NewLine, ProcessesResources.PleaseWait));
						WillSkipNavigate = false;
						_preparationStep = SamplePreparationStep.PredoseStartDelivering;
						// A fresh point object is used for this predose; all of its fields are set
						// before each use.
						_measPoint = new CurvePoint();
						repeat = true;
						break;

					//---------------------------------------
					case SamplePreparationStep.PredoseStartDelivering:
						//---------------------------------------
						if (performPredose)
						{
							// Deliver by speed
							double speed = _method.Addition.Predose.Ordinate.Speed;
							// Ordinate mode doses continuously at the configured speed, logged in
							// mL/min, and stops only when the pending step decides to stop it.
							if (syringe.Dose(speed))
							{
								_logger.Log(LoggerSeverity.Debug, "RUN",
											"{0}.PrepareSample[PredoseProgress]: Predose started at {1} mL/min.",
											new object[] { ClassName, speed });

								// Add a point for this ordinate if it is an incremental titration
								var additionParameters = _method.Addition as IncrementalAdditionParameters;
								// Only incremental titrations record a predose curve. The debugger
								// curve is initialized, and the first point is taken at the
								// syringe's current total volume.
								if (additionParameters != null)
								{
									_titrationDebugger.InitializeTitrationAdditionCurve(_method.MeasurementType,
																						additionParameters, syringe.Size);
									TimeStampedVolume syringeTimeStampedVolume = new TimeStampedVolume();
									syringe.GetTimeStampedTotalVolume(syringeTimeStampedVolume);
									_measPoint.Volume = syringeTimeStampedVolume.Volume;
									_measPoint.Potential = measure.GetMeasure(TitrationMeasurementType.mV).Value;
									_measPoint.Ordinate = measure.GetMeasure(_method.MeasurementType).Value;
									_measPoint.Temperature = measure.Temperature.Value;
									// Elapsed milliseconds are divided by 1000 so that the point
									// time is stored in seconds.
									_measPoint.Time = measure.ElapsedTime.Toms() / 1000;
									_measPoint.Angle = 0;
									_measPoint.Speed = _method.Addition.Predose.Ordinate.Speed;
									_measPoint.Drift = 0;
									_measPoint.Stable = true;
									titrationData.PredoseCurve.AddPoint(_measPoint);

									// Also draw it on the diagram if we are in a calibration evaluation tuning and
									// the diagram is already initialized
									_titrationDebugger.DrawMeasurementPoint(_method.MeasurementType, _measPoint);
								}
								// The first point is recorded before the pending step begins
								// adding points on each poll.
								_preparationStep = SamplePreparationStep.PredoseDeliverPendingCompletion;
								repeat = true;
							}
							else
							{
								_logger.Log(LoggerSeverity.Error, "RUN",
											"{0}.PrepareSample[PredoseProgress]: Syringe dose fails.", new object[] { ClassName });
								// A dose failure records a system error and a terminate request.
								// Terminate runs on the next call, which sets Ended, so the call
								// after that returns true.
								titrationData.StopCause = TitrationStopCause.SystemError;
								titrationData.StopCauseDescription = string.Format(CultureInfo.InvariantCulture, ProcessesResources.BuretteDoseFails, speed);
								titrationData.TerminateRequest = true;
								_preparationStep = SamplePreparationStep.Terminate;
							}
						}
						else
						{
							// Volume mode delivers at most one syringe at a time. For example, 12
							// mL with a 5 mL syringe delivers 5, 5 and then 2 mL, with a refill
							// between chunks.
							_lastVolumeToPredose = (_remainingVolumeToPredose > syringe.Size) ? syringe.Size : _remainingVolumeToPredose;
							// Deliver by volume
							if (syringe.Deliver(_lastVolumeToPredose))
							{
								_logger.Log(LoggerSeverity.Debug, "RUN",
											"{0}.PrepareSample[PredoseProgress]: Delivering {1:0.000} mL.",
											new object[] { ClassName, _lastVolumeToPredose });
								// Delivery completion is read from syringe.OperationCompleted in
								// the pending step.
								_preparationStep = SamplePreparationStep.PredoseDeliverPendingCompletion;
								repeat = true;
							}
							else
							{
								// Same failure handling as the dose failure, with the
								// deliver-specific description.
								titrationData.StopCause = TitrationStopCause.SystemError;
								titrationData.StopCauseDescription = ProcessesResources.BuretteDeliverFails;
								titrationData.TerminateRequest = true;
								_logger.Log(LoggerSeverity.Error, "RUN",
											"{0}.PrepareSample[PredoseProgress]: Syringe deliver fails.",
											new object[] { ClassName });
								_preparationStep = SamplePreparationStep.Terminate;
							}
						}
						break;

					//---------------------------------------
					case SamplePreparationStep.PredoseDeliverPendingCompletion:
						//---------------------------------------
						if (_skipAsked)
						{
							// A skip stops the syringe and ends predose without further refills.
							// No repeat is set, so PredoseTerminate runs on the next poll.
							_logger.Log(LoggerSeverity.Warning, "RUN", "{0}.PrepareSample[PredoseDeliverPendingCompletion]: Skip.", new object[] { ClassName });
							syringe.Stop();
							_skipAsked = false;
							_preparationStep = SamplePreparationStep.PredoseTerminate;
						}
						else if (performPredose)
						{
							// Calculate the transition
							double ordinateValue = measure.GetMeasure(_method.MeasurementType).Value;
							// For current measurements the generic value is replaced by the value
							// converted to µA.
							Current currentMeasure = measure.GetMeasure(_method.MeasurementType) as Current;
							if (currentMeasure != null)
							{
								// Get the current directly from a Current measurement because of the unit precision
								ordinateValue = currentMeasure.TouA();
							}
							double predoseOrdinate = _method.Addition.Predose.Ordinate.Value;
							// The direction decides what counts as reaching the target. For
							// example, with a target of 100 and an increasing direction, a reading
							// of 101 is reached, while with a decreasing direction the reading
							// must drop below 100.
							bool ordinateReached = ((_method.Addition.TitrationDirection == TitrationDirection.Increasing) ? (ordinateValue > predoseOrdinate) : (ordinateValue < predoseOrdinate));

							// Check the maximum titration volume
							TimeStampedVolume syringeTimeStampedVolume = new TimeStampedVolume();
							// Requires a valid syringe answer and a total volume strictly above
							// the method's maximum volume. An invalid answer never triggers the
							// volume stop.
							stopBySyringe = syringe.GetTimeStampedTotalVolume(syringeTimeStampedVolume) &&
											syringeTimeStampedVolume.Volume > _method.Addition.StopMode.MaximumVolume;

							// During the predose add a point; this is used for diagram declaration also
							{
								// One point is added on every poll of ordinate predose, and it
								// also feeds the debugger diagram.
								_measPoint.Volume = syringeTimeStampedVolume.Volume;
								_measPoint.Potential = measure.GetMeasure(TitrationMeasurementType.mV).Value;
								_measPoint.Ordinate = ordinateValue;
								_measPoint.Temperature = measure.Temperature.Value;
								_measPoint.Time = measure.ElapsedTime.Toms() / 1000;
								_measPoint.Angle = 0;
								_measPoint.Speed = _method.Addition.Predose.Ordinate.Speed;
								_measPoint.Stable = true; // Always stable because only one regulation then one measure
								_measPoint.Drift = 0;
								titrationData.PredoseCurve.AddPoint(_measPoint);

								// Also draw it on the diagram if we are in a calibration
								// evaluation tuning and the diagram is already initialized
								_titrationDebugger.DrawMeasurementPoint(_method.MeasurementType, _measPoint);
							}
							if (ordinateReached)
							{
								_logger.Log(LoggerSeverity.Debug, "RUN",
											"{0}.PrepareSample[PredoseDeliverPendingCompletion]: Predose ordinate ({1}) reached at {2}mL.",
											new object[] { ClassName, predoseOrdinate, _measPoint.Volume });
							}
							if (stopBySyringe)
							{
								// Stop addition if max volume achieved
								_logger.Log(LoggerSeverity.Information, "RUN", "{0}.PrepareSample[PredoseDeliverPendingCompletion]: Max volume={1:0.000}mL reached.", new object[] { ClassName, _method.Addition.StopMode.MaximumVolume });
							}
							// Ordinate predose ends its current stroke when the syringe finishes,
							// the target is crossed, or the maximum volume is exceeded. The
							// syringe is stopped only if it is still moving. An empty stroke
							// without reaching the target refills and doses again.
							if (syringe.OperationCompleted ||
								ordinateReached ||
								stopBySyringe)
							{
								if (!syringe.OperationCompleted)
								{
									syringe.Stop();
								}
								_preparationStep = ordinateReached || stopBySyringe
								                   	? SamplePreparationStep.PredoseTerminate
								                   	: SamplePreparationStep.PredoseStartRefilling;
								repeat = true;
							}
						}
						else if (syringe.OperationCompleted)
						{
							// Volume mode counts the completed chunk. For example, 12 - 5 leaves 7
							// mL, which is positive, so a refill follows before the next chunk.
							_remainingVolumeToPredose -= _lastVolumeToPredose;

							_logger.Log(LoggerSeverity.Debug, "RUN",
										"{0}.PrepareSample[PredoseDeliverPendingCompletion]: Refill needed; remains {1:0.000} mL to predose.",
										new object[] { ClassName, _remainingVolumeToPredose });
							_preparationStep = (_remainingVolumeToPredose > 0)
							                   	? SamplePreparationStep.PredoseStartRefilling
							                   	: SamplePreparationStep.PredoseTerminate;
							repeat = true;
						}
						break;

					//---------------------------------------
					case SamplePreparationStep.PredoseStartRefilling:
						//---------------------------------------
						if (syringe.Fill())
						{
							// The refill is polled in PredoseRefillPendingCompletion, which leads
							// back to PredoseStartDelivering.
							_logger.Log(LoggerSeverity.Debug, "RUN",
										"{0}.PrepareSample[PredoseRefill]: Starts filling.",
										new object[] { ClassName });
							_preparationStep = SamplePreparationStep.PredoseRefillPendingCompletion;
							repeat = true;
						}
						else
						{
							_logger.Log(LoggerSeverity.Error, "RUN",
										"{0}.PrepareSample[PredoseRefill]: Syringe fill fails.",
										new object[] { ClassName });
							// A failed fill aborts preparation through Terminate, with a system
							// error as the stop cause.
							titrationData.StopCause = TitrationStopCause.SystemError;
							titrationData.StopCauseDescription = ProcessesResources.BuretteFillFails;
							titrationData.TerminateRequest = true;
							_preparationStep = SamplePreparationStep.Terminate;
						}
						break;

					//---------------------------------------
					case SamplePreparationStep.PredoseRefillPendingCompletion:
						//---------------------------------------
						if (syringe.OperationCompleted)
						{
							_logger.Log(LoggerSeverity.Debug, "RUN",
										"{0}.PrepareSample[PredoseRefillPendingCompletion]: Fill completed.",
										new object[] { ClassName });
							// Delivering starts again. In volume mode the next chunk is recomputed
							// from the remaining volume.
							_preparationStep = SamplePreparationStep.PredoseStartDelivering;
							repeat = true;
						}
						break;

					//---------------------------------------
					case SamplePreparationStep.PredoseTerminate:
						//---------------------------------------
						_showMessage(MessageEventArgs.MessageAction.Hide, null);
						// Hides the predose message and allows skip navigation again before the
						// optional delay.
						WillSkipNavigate = true;
						_preparationStep = SamplePreparationStep.DelayCheck;
						repeat = true;
						break;

					//---------------------------------------
					case SamplePreparationStep.DelayCheck:
						//---------------------------------------
						_preparationStep = (!stopBySyringe && performDelay)
						                   	? SamplePreparationStep.DelayStart
						                   	: SamplePreparationStep.Terminate;
						// The delay is skipped when predose stopped on maximum volume during this
						// call, or when the delay duration is not positive.
						repeat = true;
						break;

					//---------------------------------------
					case SamplePreparationStep.DelayStart:
						//---------------------------------------
						_startTime = measure.ElapsedTime.ToSeconds();
						// Uses the measurement clock, as the settling steps do, so the delay is
						// measured against ElapsedTime.
						_logger.Log(LoggerSeverity.Information, "RUN",
									"{0}.PrepareSample[DelayStart]: Starts at {1:0}s for {2:0}s.",
									new object[] { ClassName, _startTime, _titrationDelayDuration });
						WillSkipNavigate = false;
						// Delays of MinimumMessageTime or less run silently; longer ones show the
						// duration with Stop and Skip buttons.
						if (_titrationDelayDuration > MinimumMessageTime)
						{
							// Show the delay for less than 2 seconds is not interesting
							string message = string.Format(CultureInfo.CurrentCulture, ProcessesResources.WaitDelayBeforeTitration, _titrationDelayDuration);
							_showMessage(MessageEventArgs.MessageAction.ShowWithStopAndSkipButtons, message + Environment.NewLine + ProcessesResources.PleaseWait);
						}
						_preparationStep = SamplePreparationStep.DelayPendingCompletion;
						break;

					//---------------------------------------
					case SamplePreparationStep.DelayPendingCompletion:
						//---------------------------------------
						elapsedTimeInSeconds = measure.ElapsedTime.ToSeconds();
						executionTime = elapsedTimeInSeconds - _startTime;
						// The wait ends when the delay has elapsed or on skip. For example, a 10 s
						// delay started at 50 s ends on the first poll at or after 60 s.
						if (executionTime >= _titrationDelayDuration ||
							_skipAsked)
						{
							// Hide the message
							if (_titrationDelayDuration > MinimumMessageTime)
							{
								// Show the delay for less than 2 seconds is not interesting
								_showMessage(MessageEventArgs.MessageAction.Hide, null);
							}
							if (_skipAsked)
							{
								_logger.Log(LoggerSeverity.Warning, "RUN", "{0}.PrepareSample[DelayPendingCompletion]: Skip.", new object[] { ClassName });
							}
							else
							{
								_logger.Log(LoggerSeverity.Debug, "RUN", "{0}.PrepareSample[DelayPendingCompletion]: Delay completed.", new object[] { ClassName });
							}
							// Step completed
							WillSkipNavigate = true;
							// Moves to Terminate immediately and clears the skip so no stale
							// request remains for the next run.
							_preparationStep = SamplePreparationStep.Terminate;
							_skipAsked = false;
							repeat = true;
						}
						break;

					//---------------------------------------
					case SamplePreparationStep.Terminate:
						//---------------------------------------
						_logger.Log(LoggerSeverity.Information, "RUN", "{0}.PrepareSample[Terminate]", new object[] { ClassName });
						// Terminate does not repeat, so this call returns false and the next call
						// returns true through the Ended check.
						WillSkipNavigate = true;
						_preparationStep = SamplePreparationStep.Ended;
						break;
					//---------------------------------------
					default:
						//---------------------------------------
						_logger.Log(LoggerSeverity.Error, "RUN", "{0}.PrepareSample[{1}]: Unexpected state reached.", new object[] { ClassName, _preparationStep });
						// Any step not handled here, including Ended reached inside the loop, is
						// logged and routed to Terminate.
						_preparationStep = SamplePreparationStep.Terminate;
						break;
				}
			} while (repeat);
			// Leaving the loop always means preparation is still in progress or has just
			// terminated. Completion is reported on a later call.
			return false;
		}

		/// <summary>
		/// Performed excess titrant addition.
		/// </summary>
		/// <param name="titrationMethod">Titration method</param>
		/// <param name="titrationData">Data to fill</param>
		/// <returns>True if sample preparation is ended.</returns>
		public bool StandAloneExcessTitrantAddition(AnalysisTitrationMethod titrationMethod, TitrationData titrationData)
		{
			// The first call positions _preparationStep at ExcessTitrantAdditionCheck and falls
			// through to Execute in the same call. Later calls go straight to Execute, so progress
			// is kept across polls.
			bool repeat;
			do
			{
				repeat = false;
				switch (_standAloneExcessTitrantAdditionStep)
				{
					case StandAloneExcessTitrantAdditionStep.Prepare:
						// The full sequence is bypassed; only the excess titrant addition steps
						// run from here.
						_preparationStep = SamplePreparationStep.ExcessTitrantAdditionCheck;
						_standAloneExcessTitrantAdditionStep = StandAloneExcessTitrantAdditionStep.Execute;
						repeat = true;
						break;
					case StandAloneExcessTitrantAdditionStep.Execute:
						// Returns the addition's result: true only once its Terminate step has run
						// in stand-alone mode.
						return ExcessTitrantAddition(titrationMethod, titrationData, false);
				}
			} while (repeat);
			// Only reached if the sub-state matches neither case.
			return false;
		}

		/// <summary>
		/// Excess titrant addition.
		/// </summary>
		/// <param name="titrationMethod">Titration method</param>
		/// <param name="titrationData">Data to fill</param>
		/// <param name="continueSamplePreparation">True if titration sample preparation is performed, else stand-alone excess titrant addition</param>
		/// <returns>True when the stand-alone excess titrant addition is ended</returns>
		private bool ExcessTitrantAddition(AnalysisTitrationMethod titrationMethod, TitrationData titrationData, bool continueSamplePreparation)
		{
			// Addition runs only for an AnalysisTitrationMethod that has back-titration settings,
			// and only while _skipExcessTitrantAddition is false. Otherwise the Check step goes
			// directly to Terminate.
			bool performExcessTitrantAddition = (titrationMethod != null && titrationMethod.BackTitration != null &&
												 !_skipExcessTitrantAddition);

			bool repeat;
			do
			{
				repeat = false;
				switch (_preparationStep)
				{
					//---------------------------------------
					case SamplePreparationStep.ExcessTitrantAdditionCheck:
						//---------------------------------------
						_preparationStep = (performExcessTitrantAddition)
											? SamplePreparationStep.ExcessTitrantAdditionInitialize
											: SamplePreparationStep.ExcessTitrantAdditionTerminate;
						// Check never waits; it chains into initialization or termination.
						repeat = true;
						break;

					//---------------------------------------
					case SamplePreparationStep.ExcessTitrantAdditionInitialize:
						_logger.Log(LoggerSeverity.Information, "RUN", "{0}.PrepareSample[ExcessTitrantAdditionInitialize].", new object[] { ClassName });
						// Blocks skip navigation and subscribes to burette completion. The
						// subscription is removed in the Terminate step and on a fill failure.
						_skipAsked = false;
						WillSkipNavigate = false;
						_burette.OperationCompleted += BuretteActionCompletedHandler;
						// Manual addition shows a prompt and blocks the calling thread, polling
						// ExcessTitrantAdditionEnded every 100 ms. Either the burette handler or
						// an external setter of that public property ends the wait.
						if (titrationMethod.BackTitration.Type == BackTitrationType.Manual)
						{
							_logger.Log(LoggerSeverity.Information, "RUN", "{0}.PrepareSample[ExcessTitrantAdditionInitialize]: Manual back titrant addition asked", new object[] { ClassName });
							_showTitrantAdditionMessage(ExcessTitrantAdditionMessage.Manual);
							while (!ExcessTitrantAdditionEnded)
							{
								System.Threading.Thread.Sleep(100);
							}
							// NavigateSkip is now possible
							WillSkipNavigate = true;
							_preparationStep = SamplePreparationStep.ExcessTitrantAdditionTerminate;
						}
						else
						{
							_logger.Log(LoggerSeverity.Information, "RUN", "{0}.PrepareSample[ExcessTitrantAdditionInitialize]: Automatic back titrant addition started", new object[] { ClassName });
							// The titrant is matched on UsageId. With no match, the step
							// terminates without delivering anything.
							var backTitrationTitrantUsageId = titrationMethod.BackTitration.AutomaticTitrant;
							Titrant titrant = _application.Titrants.FirstOrDefault(candidate => candidate.UsageId == backTitrationTitrantUsageId);
							if (titrant == null)
							{
								_preparationStep = SamplePreparationStep.ExcessTitrantAdditionTerminate;
							}
							else
							{
								_showTitrantAdditionMessage(ExcessTitrantAdditionMessage.AutomaticStart);

								// Retrieve syringe; volume and speed have already been controlled
								_automaticTitrantSyringeId = titrant.SyringeId;
								// The syringe comes from the factory for the titrant's syringe id.
								// Its Size caps each delivered chunk.
								_automaticTitrantSyringe = OperationWorkerFactory.GetTitrationSyringe(_burette, _automaticTitrantSyringeId);

								// The excess volume is loaded into the fields also used by volume
								// predose; predose reloads them in its own initialize step.
								_remainingVolumeToPredose = ((Volume)titrationMethod.BackTitration.ExcessVolume).Value;
								_lastVolumeToPredose = 0;
								_preparationStep = SamplePreparationStep.ExcessTitrantAdditionProcess;
							}
						}
						// Both the manual and the automatic branch continue in the same call,
						// either to Terminate or to the first delivery.
						repeat = true;
						break;

					//---------------------------------------
					case SamplePreparationStep.ExcessTitrantAdditionProcess:
						//---------------------------------------
						_lastVolumeToPredose = (_remainingVolumeToPredose > _automaticTitrantSyringe.Size) ? _automaticTitrantSyringe.Size : _remainingVolumeToPredose;

						// Delivers one chunk, at most one syringe volume. For example, 7 mL with a
						// 5 mL syringe is delivered as 5 mL and then 2 mL.
						_burette.Deliver(_automaticTitrantSyringeId, _lastVolumeToPredose);

						// Reset event
						ExcessTitrantAdditionEnded = false;

						// No repeat follows, so the caller's next poll checks the completion flag.
						_preparationStep = SamplePreparationStep.ExcessTitrantAdditionPendingCompletion;
						break;

					//---------------------------------------
					case SamplePreparationStep.ExcessTitrantAdditionPendingCompletion:
						//---------------------------------------
						if (ExcessTitrantAdditionEnded)
						{
							// After the completion event, the chunk is counted and a refill always
							// follows, even after the last chunk.
							_logger.Log(LoggerSeverity.Debug, "RUN", "{0}.PrepareSample[ExcessTitrantAdditionPendingCompletion]: Addition completed", new object[] { ClassName });
							_remainingVolumeToPredose -= _lastVolumeToPredose;
							_preparationStep = SamplePreparationStep.ExcessTitrantAdditionRefill;
						}
						else
						{
							// Each pending poll sleeps 100 ms and then returns false to the
							// caller.
							System.Threading.Thread.Sleep(100);
						}
						break;

					//---------------------------------------
					case SamplePreparationStep.ExcessTitrantAdditionRefill:
						//---------------------------------------

						// Need a pause before fill request because Pegasus needs time for protocol asking
						System.Threading.Thread.Sleep(100);
						// The syringe is refilled after every chunk. When nothing remains, the
						// user is told about the fill while it runs.
						if (_automaticTitrantSyringe.Fill())
						{
							_logger.Log(LoggerSeverity.Debug, "RUN", "{0}.PrepareSample[ExcessTitrantAdditionRefill]: Starts filling.", new object[] { ClassName });

							// Last delivery: start the fill in background even the delivery is not finished
							if (_remainingVolumeToPredose <= 0)
							{
								// Hide the delivery information (because now the cell is blocked)
								_showTitrantAdditionMessage(ExcessTitrantAdditionMessage.HideUserMessage);
								// Tell the user to prepare for the fill
								_showTitrantAdditionMessage(ExcessTitrantAdditionMessage.Fill);
							}

							// Reset event
							ExcessTitrantAdditionEnded = false;

							// The flag was cleared after Fill was issued, so this step waits for
							// the next OperationCompleted event.
							_preparationStep = SamplePreparationStep.ExcessTitrantAdditionRefillPendingCompletion;
						}
						else
						{
							// A failed fill records a system error and a terminate request. Full
							// preparation goes to Terminate, and stand-alone mode goes to its own
							// Terminate step.
							_logger.Log(LoggerSeverity.Error, "RUN", "{0}.PrepareSample[ExcessTitrantAdditionRefill]: Syringe fill fails.", new object[] { ClassName });
							titrationData.TerminateRequest = true;
							titrationData.StopCause = TitrationStopCause.SystemError;
							titrationData.StopCauseDescription = ProcessesResources.BuretteFillFails;
							_burette.OperationCompleted -= BuretteActionCompletedHandler;
							_preparationStep = (continueSamplePreparation)
												? SamplePreparationStep.Terminate
												: SamplePreparationStep.ExcessTitrantAdditionTerminate;
						}
						// Repeats in both branches. In stand-alone mode the Terminate step returns
						// true in this same call, while the full-preparation Terminate step is
						// left for PrepareSample.
						repeat = true;
						break;

					//---------------------------------------
					case SamplePreparationStep.ExcessTitrantAdditionRefillPendingCompletion:
						//---------------------------------------
						if (ExcessTitrantAdditionEnded)
						{
							_logger.Log(LoggerSeverity.Debug, "RUN",
										"{0}.PrepareSample[ExcessTitrantAdditionRefillPendingCompletion]: Fill completed.",
										new object[] { ClassName });
							// Another chunk follows while volume remains; otherwise the addition
							// terminates in this same call.
							_preparationStep = (_remainingVolumeToPredose > 0)
													? SamplePreparationStep.ExcessTitrantAdditionProcess
													: SamplePreparationStep.ExcessTitrantAdditionTerminate;
							repeat = true;
						}
						else
						{
							// Sleeps 100 ms per pending poll while waiting for the refill.
							System.Threading.Thread.Sleep(100);
						}
						break;

					//---------------------------------------
					case SamplePreparationStep.ExcessTitrantAdditionTerminate:
						//---------------------------------------

						// Hide end titrant addition message box if needed
						_showTitrantAdditionMessage(ExcessTitrantAdditionMessage.HideUserMessage);
						// Removes the subscription added at initialization, so later burette
						// completions no longer set the flag.
						_burette.OperationCompleted -= BuretteActionCompletedHandler;
						// NavigateSkip is now possible
						WillSkipNavigate = true;
						if (continueSamplePreparation)
						{
						// In full preparation, predose follows. No repeat is set, so PrepareSample
						// picks it up on its next call.
						_preparationStep = SamplePreparationStep.PredoseCheck;
						}
						else
						{
							// Stand-alone addition reports completion here.
							return true;
						}
						break;
				}
			} while (repeat);
			// Returned whenever a step is waiting, or when _preparationStep is outside the excess
			// titrant range.
			return false;
		}

		/// <summary>
		/// Performs an initial filling of syringe
		/// </summary>
		/// <param name="syringe">Titration syringe</param>
		/// <returns>True when initial filling is completed</returns>
		public bool StandAloneInitiaFill(TitrationSyringe syringe)
		{
			// The first call positions _preparationStep at InitialFillCheckState and executes in
			// the same call. Later calls resume the fill without repositioning.
			bool repeat;
			do
			{
				repeat = false;
				switch (_standAloneInitialFillStep)
				{
					case StandAloneInitialFillStep.Prepare:
						// Enters the fill sequence at its state check, bypassing the rest of
						// sample preparation.
						_preparationStep = SamplePreparationStep.InitialFillCheckState;
						_standAloneInitialFillStep = StandAloneInitialFillStep.Execute;
						repeat = true;
						break;
					case StandAloneInitialFillStep.Execute:
						// True once the fill is verified, or when the syringe was already filled.
						return InitialFill(syringe, false);
				}
			} while (repeat);
			return false;
		}

		/// <summary>
		/// Performs an initial filling of syringe
		/// </summary>
		/// <param name="syringe">Titration syringe</param>
		/// <param name="continueSamplePreparation">True if titration sample preparation is performed, else stand-alone excess titrant addition</param>
		/// <returns>True when initial filling is completed</returns>
		private bool InitialFill(TitrationSyringe syringe, bool continueSamplePreparation)
		{
			// Sub-machine over the four InitialFill steps. It decides from the syringe state
			// whether to start a fill, wait for a running one, or stop and refill, then verifies
			// the result.
			bool repeat;
			do
			{
				repeat = false;
				switch (_preparationStep)
				{
					case SamplePreparationStep.InitialFillCheckState:
						// Idle leads to a fill check. A fill already in progress is only awaited.
						// Any other state stops the syringe and fills it.
						switch (syringe.State)
						{
							//---------------------------------------
							case BuretteState.Idle:
								//---------------------------------------
								_logger.Log(LoggerSeverity.Debug, "RUN", "{0}.PrepareSample[InitialFillCheckState]: Syringe is idle; fill it.", new object[] { ClassName });
								_preparationStep = SamplePreparationStep.InitialFillStart;
								// Chains into InitialFillStart, which checks whether a fill is
								// actually needed.
								repeat = true;
								break;
							//---------------------------------------
							case BuretteState.FillInProgress:
								//---------------------------------------
								// A filling buret state means that the syringe is already filling: do not start another filling
								_logger.Log(LoggerSeverity.Debug, "RUN", "{0}.PrepareSample[InitialFillCheckState]: Syringe is filling. Waits...", new object[] { ClassName });
								_preparationStep = SamplePreparationStep.InitialFillPendingCompletion;
								if (!continueSamplePreparation)
								{
									// Only the stand-alone fill shows this notification, and it
									// records that it did so for the later hide.
									_initialFillNotification = true;
									_showTitrantAdditionMessage(ExcessTitrantAdditionMessage.Fill);
								}
								break;
							//---------------------------------------
							default:
								//---------------------------------------
								// An unexpected buret state means that we are on this sample preparation for the first time, or an error occurred to the previous
								// period (activation or spm to d9317): syringe could already be full or not
								// => stop then fill
								_logger.Log(LoggerSeverity.Debug, "RUN", "{0}.PrepareSample[InitialFillCheckState]: Unexpected syringe state={1}; Stops then fill...", new object[] { ClassName, syringe.State });
								// Covers every state except Idle and FillInProgress by stopping
								// and filling, then waiting for the syringe to become idle.
								syringe.StopThenFill(true);
								_preparationStep = SamplePreparationStep.InitialFillPendingCompletion;
								if (!continueSamplePreparation)
								{
									_initialFillNotification = true;
									_showTitrantAdditionMessage(ExcessTitrantAdditionMessage.Fill);
								}
								break;
						}
						break;
					case SamplePreparationStep.InitialFillStart:
						// An idle syringe whose current volume reads almost zero counts as filled,
						// and no fill is started.
						if (IsSyringeFilled(syringe))
						{
							_logger.Log(LoggerSeverity.Debug, "RUN", "{0}.PrepareSample[InitialFillStart]: Already filled.", new object[] { ClassName });
							if (continueSamplePreparation)
							{
								_preparationStep = SamplePreparationStep.CellConditioningCheck;
							}
							else
							{
								// In stand-alone mode, an already filled syringe ends the
								// operation at once.
								return true;
							}
							repeat = true;
						}
						else
						{
							_logger.Log(LoggerSeverity.Debug, "RUN", "{0}.PrepareSample[InitialFillStart]: Starts filling.", new object[] { ClassName });
							// Starts a fill and waits across polls; completion is detected by the
							// syringe returning to Idle.
							syringe.Fill();
							_preparationStep = SamplePreparationStep.InitialFillPendingCompletion;
						}
						break;
					case SamplePreparationStep.InitialFillPendingCompletion:
						// Only the Idle state ends the wait; verification follows immediately in
						// the same call.
						if (syringe.State == BuretteState.Idle)
						{
							_logger.Log(LoggerSeverity.Debug, "RUN", "{0}.PrepareSample[InitialFillPendingCompletion]: Completed.", new object[] { ClassName });
							_preparationStep = SamplePreparationStep.InitialFillWorkaround;
							repeat = true;
						}
						break;
					case SamplePreparationStep.InitialFillWorkaround:
						// Verifies the fill with the same check as InitialFillStart. On failure it
						// fills again and returns to waiting, repeating until the check passes.
						if (IsSyringeFilled(syringe))
						{
							// Hide notification
							if (!continueSamplePreparation && _initialFillNotification)
							{
								// Hides the notification only if this stand-alone fill displayed
								// one.
								_showTitrantAdditionMessage(ExcessTitrantAdditionMessage.HideUserMessage);
							}
							_logger.Log(LoggerSeverity.Debug, "RUN", "{0}.PrepareSample[InitialFillWorkaround]: Fill OK.", new object[] { ClassName });
							if (continueSamplePreparation)
							{
								_preparationStep = SamplePreparationStep.CellConditioningCheck;
							}
							else
							{
								// Stand-alone fill reports completion after a verified fill.
								return true;
							}
							repeat = true;
						}
						else
						{
							_logger.Log(LoggerSeverity.Warning, "RUN", "{0}.PrepareSample[InitialFillWorkaround]: Fill KO; fill again.", new object[] { ClassName });
							syringe.Fill();
							_preparationStep = SamplePreparationStep.InitialFillPendingCompletion;
						}
						break;
				}
			} while (repeat);
			// Returned while waiting, or when _preparationStep is outside the initial fill range.
			return false;
		}

		/// <summary>
		/// Any OperationCompleted raised by the burette while subscribed sets the flag. The sender
		/// and the arguments are not examined.
		/// </summary>
		private void BuretteActionCompletedHandler(object sender, EventArgs args)
		{
			ExcessTitrantAdditionEnded = true;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the excess titrant addition is ended [stand alone].
		/// </summary>
		/// <value><c>true</c> if [stand alone excess titrant addition is ended]; <c>false</c> otherwise.</value>
		public bool ExcessTitrantAdditionEnded { get; set; }

		/// <summary>
		/// Determines whether the specified syringe is filled.
		/// </summary>
		/// <param name="syringe">The syringe.</param>
		/// <returns>
		/// 	<c>true</c> if the specified syringe is filled; otherwise, <c>false</c>.
		/// </returns>
		private static bool IsSyringeFilled(TitrationSyringe syringe)
		{
			// A syringe that is not Idle is reported as not filled, without querying its volume.
			if (syringe.State != BuretteState.Idle)
			{
				return false;
			}

			TimeStampedVolume syringeTimeStampedVolume = new TimeStampedVolume();
			// Requires a valid volume answer. The current volume must be almost zero by
			// MathHelper.AlmostZero for the syringe to count as filled.
			bool isAnswerValid = syringe.GetTimeStampedCurrentVolume(syringeTimeStampedVolume);
			return (isAnswerValid && MathHelper.AlmostZero(syringeTimeStampedVolume.Volume));
		}
		#endregion
	}
}
