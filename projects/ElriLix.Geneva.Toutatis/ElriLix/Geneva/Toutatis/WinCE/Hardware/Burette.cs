/*
 * Controls a burette of one or two syringes that share a single stepper motor, with one
 * electrovalve per syringe. Volume and flow-rate requests become step counts, motor speeds and
 * valve settings toward the bottle or the beaker. Each public operation checks State and its
 * preconditions, sets the valves, starts one motor command, switches State and publishes a start
 * message through Messenger.Default, then returns before the motion ends. MotionCompletedHandler,
 * attached to the motor's MotionCompleted event, then finishes the operation or, for Fill, Purge
 * and Rinse, launches the next step recorded in _fillState, _pugeInfo or _rinseInfo. A completed
 * Fill or Purge resets the motor position, and delivered volume is later read from that position.
 * Deliver, Dose and volume reads are refused until such a fill has completed and as long as no
 * titrant has since gone back to the bottle.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    public class Burette : IBurette
    {
        #region PurgeState enum

        /// <summary>
        /// Names the purge motion currently running. MotionCompletedHandler reads it to choose and
        /// launch the next motion, so each value stands for the step just started, not the one that
        /// finished.
        /// </summary>
        private enum PurgeState
        {
            Step1InProgress,
            Step2InProgress,
            Step3InProgress,
            Step4InProgress,
            Step5InProgress,
            Step6InProgress,
            Step7InProgress
        }

        #endregion

        #region RinseState enum

        /// <summary>
        /// Counts the four rinse motions: a quarter-stroke draw, an expel, a second draw and a
        /// second expel. The values do not map one to one onto Rinse_Step1 and Rinse_Step2, because
        /// each of those is launched twice.
        /// </summary>
        private enum RinseState
        {
            Step1InProgress,
            Step2InProgress,
            Step3InProgress,
            Step4InProgress
        }

        #endregion

        #region FillState enum

        /// <summary>
        /// Step1 is the move down to the switch and Step2 is the offset move up. Fill begins at
        /// Step2 when the switch already reports reached.
        /// </summary>
        private enum FillState
        {
            Step1InProgress,
            Step2InProgress,
        }

        #endregion

        #region Fields

        private const string ClassName = "Burette";

        /// <summary>
        /// Backing field of State. The failure paths in Fill, Deliver and Purge write it directly,
        /// which returns to Idle without raising OperationCompleted and without touching
        /// _stopRequested.
        /// </summary>
        private BuretteState _state;
        /// <summary>
        /// The only motor, shared by both syringes, so every step count and speed sent to it
        /// applies to both syringes at once.
        /// </summary>
        private readonly IStepperMotor _stepperMotor;
        private readonly BuretteParameters _buretteParameters;
        private readonly IElectrovalve _electrovalveOne;
        /// <summary>
        /// Replaced through the SyringeOneParameters setter. Its Stroke alone sets the motor's
        /// upper position and every step conversion.
        /// </summary>
        private SyringeParameters _syringeOneParameters;
        private readonly IElectrovalve _electrovalveTwo;
        /// <summary>
        /// Null means a single-syringe burette. SyringesCount, InstalledSyringes, the speed
        /// properties and the query methods all test this field.
        /// </summary>
        private SyringeParameters _syringeTwoParameters;
        private readonly ILogger _logger;

        /// <summary>
        /// Set only in FillOrPurgeEnd and never cleared afterwards, which lets
        /// EmptyToBottleClosingApplication tell whether the syringes were ever filled.
        /// </summary>
        private bool _firstFillWellPerformed; // Defines if at least one filling well has been performed since application opening
        /// <summary>
        /// Set by FillOrPurgeEnd. Cleared at the start of every Fill and by both syringe parameter
        /// setters. EmptyToBottleClosingApplication forces it to true.
        /// </summary>
        private bool _fillWellPerformed; // If false, no deliver will process
        /// <summary>
        /// Becomes true only when a Fill or Purge completes through FillOrPurgeEnd. Fill and
        /// ManualFill clear it, and Deliver, Dose and GetTimeStampedDeliveredVolume refuse to work
        /// while it is false.
        /// </summary>
        private bool _travelPlayEliminated;

        /// <summary>
        /// Meaningful only while State is FillInProgress; MotionCompletedHandler uses it to pick
        /// the next fill motion.
        /// </summary>
        private FillState _fillState;
        /// <summary>
        /// Set by StopOperation and consumed by MotionCompletedHandler, which then cancels the
        /// operation instead of advancing it. The State setter clears it on entry into any non-Idle
        /// state.
        /// </summary>
        private bool _stopRequested;

        /// <summary>
        /// Claimed by the first Deliver, Dose or EmptyToBeaker. Released only by FillOrPurgeEnd and
        /// Rinse_End.
        /// </summary>
        private SyringeId? _syringeIdInUse; // is null if no delivering process - then either syringe can be selected - otherwise titrant changing could not be performed
        /// <summary>
        /// Set by EmptyToBottle, ReplaceMoveDownAll, Purge and Rinse. It blocks Deliver, Dose and
        /// GetTimeStampedDeliveredVolume until FillOrPurgeEnd or Rinse_End clears it.
        /// </summary>
        private bool _someTitrantOfSyringeInUseWentBackToBottle;

        /// <summary>
        /// Holds the purge target and current step, and is reused across purges. PurgeAll and
        /// PurgeOne call Clear on it before setting the target.
        /// </summary>
        private readonly PurgeInfo _pugeInfo = new PurgeInfo();
        /// <summary>
        /// Holds the rinse target and current step, reused in the same way as _pugeInfo.
        /// </summary>
        private readonly RinseInfo _rinseInfo = new RinseInfo();
        /// <summary>
        /// Buffer the motor fills on every position read. ManualFill and
        /// GetTimeStampedDeliveredVolume both read the motor into this same instance.
        /// </summary>
        private readonly MotorTimeStampedPosition _timeStampedCurrentPosition = new MotorTimeStampedPosition();

        #endregion

        #region CTOR

        /// <summary>
        /// Accepts only one or two syringes: the first syringe's valve is placed Left and the
        /// second's Right. Parameters are checked before SetUpperPosition because the upper
        /// position is derived from the stroke. The motor is initialized before the completion
        /// handler is attached.
        /// </summary>
        public Burette(ILogger logger, BuretteParameters buretteParameters, ReadOnlyCollection<Syringe> syringeCollection, IStepperMotor stepperMotor)
        {
            // Managing parameters
            if (logger == null)
            {
                throw new ArgumentNullException("logger");
            }
            _logger = logger;

            if (buretteParameters == null)
            {
                throw new ArgumentNullException("buretteParameters");
            }
            _buretteParameters = buretteParameters;

            if (syringeCollection == null)
            {
                throw new ArgumentNullException("syringeCollection");
            }

            _logger.Log(LoggerSeverity.Debug, ClassName, "CTOR");

            _stepperMotor = stepperMotor;

            // The syringe count fixes which valve fields are non-null for the object's whole life.
            // Everything that tests _electrovalveTwo depends on this switch.
            switch (syringeCollection.Count)
            {
                case 1:
                    _syringeOneParameters = syringeCollection[0].Parameters;
                    _electrovalveOne = syringeCollection[0].Electrovalve;
                    _electrovalveOne.Location = ElectrovalveLocation.Left;
                    break;
                case 2:
                    _syringeOneParameters = syringeCollection[0].Parameters;
                    _syringeTwoParameters = syringeCollection[1].Parameters;
                    _electrovalveOne = syringeCollection[0].Electrovalve;
                    _electrovalveOne.Location = ElectrovalveLocation.Left;
                    _electrovalveTwo = syringeCollection[1].Electrovalve;
                    _electrovalveTwo.Location = ElectrovalveLocation.Right;
                    break;
                default:
                    _logger.Log(LoggerSeverity.Critical, "BURETTE", "{0}.ctor: no. syringes= {1}", ClassName, syringeCollection.Count);
                    throw new NotSupportedException("Burette can manage one or two syringes only");
            }

            // Managing syringes

            CheckSyringesParameters();
            // Needs the parameters checked just above, since the step count comes from syringe
            // one's stroke.
            SetUpperPosition();

            // Managing stepper motor

            _stepperMotor.Initialize();
            // From this point on, every motor completion is routed to the state machine in
            // MotionCompletedHandler.
            _stepperMotor.MotionCompleted += MotionCompletedHandler;

            // Managing current status
            State = BuretteState.Idle;
            // No handler can be attached yet, so the Idle assignment above raises no
            // OperationCompleted event. EmptyToBottleClosingApplication refuses until a Fill or
            // Purge has completed.
            _firstFillWellPerformed = false;
        }

        /// <summary>
        /// Detaches the completion handler from the motor when the burette is finalized.
        /// </summary>
        ~Burette()
        {
            if (_stepperMotor != null)
            {
                _stepperMotor.MotionCompleted -= MotionCompletedHandler;
            }
        }

        #endregion

        #region Syringe parameters

        /// <summary>
        /// Write-only and accepted only while Idle. The new stroke is checked against syringe two,
        /// the motor's upper position is recomputed, and the fill flag is cleared, so a new Fill or
        /// Purge must complete before delivering.
        /// </summary>
        public SyringeParameters SyringeOneParameters
        {
            set
            {
                if (State != BuretteState.Idle)
                {
                    _logger.Log(LoggerSeverity.Critical, "BURETTE", "{0}.SyringeOneParameters setter: Burette state not Idle.", ClassName);
                    throw new InvalidOperationException("Burette must be in Idle state when applying new syringe parameters");
                }

                _syringeOneParameters = value;
                CheckSyringesParameters();
                SetUpperPosition();

                // The old zero position no longer matches the new syringe geometry, hence the
                // forced refill.
                _fillWellPerformed = false;
            }
        }

        /// <summary>
        /// Throws DataException when no syringe two exists; this check comes before the Idle check.
        /// Otherwise it behaves exactly like SyringeOneParameters.
        /// </summary>
        public SyringeParameters SyringeTwoParameters
        {
            set
            {
                if (_syringeTwoParameters == null)
                {
                    _logger.Log(LoggerSeverity.Critical, "BURETTE", "{0}.SyringeTwoParameters setter: Single syringe burette.", ClassName);
                    throw new DataException("Could not apply syringe two parameters to a single syringe burette");
                }

                if (State != BuretteState.Idle)
                {
                    _logger.Log(LoggerSeverity.Critical, "BURETTE", "{0}.SyringeTwoParameters setter: Burette state not Idle.", ClassName);
                    throw new InvalidOperationException("Burette must be in Idle state when applying new syringe parameters");
                }

                _syringeTwoParameters = value;
                CheckSyringesParameters();
                SetUpperPosition();

                _fillWellPerformed = false;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts the filling sequence and returns once the first motion is launched. With the
        /// switch not reached, Fill_Step1 moves down to it and the handler later runs the offset
        /// move up. With the switch already reached, Fill starts directly with the offset move.
        /// FillOrPurgeEnd then resets the position, which becomes the zero for delivered volume.
        /// </summary>
        public bool Fill()
        {
            _logger.Log(LoggerSeverity.Information, "BURETTE", "{0}.Fill", ClassName);

            if (State != BuretteState.Idle)
            {
                _logger.Log(LoggerSeverity.Error, "BURETTE", "{0}.Fill: Fails. State={1}", ClassName, State);
                return false;
            }

            // Cleared before anything moves, so no delivery can run on a half-done fill, even if
            // this one is stopped or refused.
            _fillWellPerformed = false;
            _travelPlayEliminated = false;

            State = BuretteState.FillInProgress;

            // When the switch already reports reached, moving down to it would be a no-op, so the
            // sequence starts at step 2.
            if (!_stepperMotor.SwitchStatus)
            {
                _fillState = FillState.Step1InProgress;
                if (!Fill_Step1())
                {
                    _logger.Log(LoggerSeverity.Error, "BURETTE", "{0}.Fill: Fails. Step 1.", ClassName);
                    // Writing the field returns to Idle without an OperationCompleted event, and
                    // the flags cleared above stay cleared.
                    _state = BuretteState.Idle;
                    return false;
                }
            }
            else
            {
                _fillState = FillState.Step2InProgress;
                if (!Fill_Step2())
                {
                    _logger.Log(LoggerSeverity.Error, "BURETTE", "{0}.Fill: Fails. Step 2.", ClassName);
                    _state = BuretteState.Idle;
                    return false;
                }
            }

            SendStartOfOperationMessage(BuretteState.FillInProgress);
            return true;
        }

        /// <summary>
        /// Draws back from the bottle exactly the number of steps the motor sits above its reset
        /// position. For example, a position of 2500 gives MoveDown(2500). It needs a previous
        /// complete fill and Idle state, and it clears _travelPlayEliminated, so delivering needs a
        /// new Fill afterwards.
        /// </summary>
        public bool ManualFill()
        {
            _logger.Log(LoggerSeverity.Debug, "BURETTE", "{0}.ManualFill", ClassName);

            if (!_fillWellPerformed)
            {
                return false;
            }

            if (State != BuretteState.Idle)
            {
                return false;
            }

            _electrovalveOne.Position = ElectrovalvePosition.ToBottle;
            if (_electrovalveTwo != null)
            {
                _electrovalveTwo.Position = ElectrovalvePosition.ToBottle;
            }

            _stepperMotor.GetTimeStampedCurrentPosition(_timeStampedCurrentPosition);
            // Moving down by the current position brings the motor back to the zero set by the
            // last FillOrPurgeEnd.
            if (!_stepperMotor.MoveDown(_timeStampedCurrentPosition.Position, FillingSpeed))
            {
                return false;
            }

            _travelPlayEliminated = false;

            State = BuretteState.ManualFillInProgress;

            SendStartOfOperationMessage(State);
            return true;
        }

        /// <summary>
        /// Returns the volume of one motor step: syringe volume over full-stroke steps. With 10 mL
        /// and an upper position of 5000 steps, that is 10 / 5000 = 0.002 mL. An UpperPosition of 0
        /// gives Infinity rather than an exception, since the division is done in double.
        /// </summary>
        public double GetMinimumDeliveringVolume(SyringeId syringeId)
        {
            if (syringeId == SyringeId.Two && _syringeTwoParameters == null)
            {
                _logger.Log(LoggerSeverity.Critical, "BURETTE", "{0}.GetMinimumDeliveringVolume: Syringe 2 not installed.", ClassName);
                throw new ArgumentOutOfRangeException("syringeId", "The specified syringe is not installed");
            }

            return GetSyringeSize(syringeId)/_stepperMotor.UpperPosition;
        }

        /// <summary>
        /// Pushes a fixed volume from one syringe into the beaker. The checks run in this order:
        /// syringe installed, volume not negative, fill complete with travel play eliminated, Idle,
        /// same syringe as any earlier delivery, no titrant returned to the bottle. A volume of 0
        /// passes and becomes 0 steps.
        /// </summary>
        public bool Deliver(SyringeId syringeId, double volume)
        {
            ThrowsOnSyringeNotInstalled(syringeId, "Deliver");

            // Constraints avoiding delivering operation
            if (volume < 0)
            {
                _logger.Log(LoggerSeverity.Error, "BURETTE", "{0}.Deliver: Fails. Neagtive volume= {1} mL.", ClassName, volume);
                return false;
            }

            // Both flags come from the last FillOrPurgeEnd. A ManualFill or a Fill in progress
            // clears one of them.
            if (!_fillWellPerformed || !_travelPlayEliminated)
            {
                _logger.Log(LoggerSeverity.Error, "BURETTE", "{0}.Deliver: Fails. Fill not well performed OR travel pay not eliminated.", ClassName);
                return false;
            }

            if (State != BuretteState.Idle)
            {
                _logger.Log(LoggerSeverity.Error, "BURETTE", "{0}.Deliver: Fails. Operation '{1}' in progress.", ClassName, State);
                return false;
            }

            // The first delivery after a fill claims the syringe. Later Deliver or Dose calls for
            // the other syringe fail until a Fill, Purge or Rinse releases it.
            if (_syringeIdInUse == null)
            {
                _syringeIdInUse = syringeId;
            }
            else if (_syringeIdInUse != syringeId)
            {
                _logger.Log(LoggerSeverity.Error, "BURETTE", "{0}.Deliver: Fails. Other syringe is used.", ClassName);
                return false;                                
            }

            if (_someTitrantOfSyringeInUseWentBackToBottle)
            {
                _logger.Log(LoggerSeverity.Error, "BURETTE", "{0}.Deliver: Fails. Some titrant went back to bottle.", ClassName);
                return false;
            }

            // Computing
            var steps = ComputeSteps(syringeId, volume);

            // Preparing
            _electrovalveOne.Position = syringeId == SyringeId.One ? ElectrovalvePosition.ToBeaker : ElectrovalvePosition.ToBottle;
            // Only the selected syringe's valve opens toward the beaker; the other syringe's valve
            // is set toward the bottle.
            if (_electrovalveTwo != null)
            {
                _electrovalveTwo.Position = syringeId == SyringeId.Two ? ElectrovalvePosition.ToBeaker : ElectrovalvePosition.ToBottle;
            }

            // Action
            State = BuretteState.DeliverInProgress;

            // The cast truncates the fractional step. With a 10 mL syringe, a 50 mm stroke and 100
            // steps/mm, 1 mL is 500 steps, while 0.0015 mL is 0.75 steps and is sent as 0.
            if (!_stepperMotor.MoveUp((int) steps, DeliveringSpeed))
            {
                _logger.Log(LoggerSeverity.Error, "BURETTE", "{0}.Deliver: Fails. MoveUp stepper motor command fails.", ClassName);
                _state = BuretteState.Idle;
                return false;
            }

            SendStartOfOperationMessage(BuretteState.DeliverInProgress);
            return true;
        }

        /// <summary>
        /// Passed straight through from the motor's own flag.
        /// </summary>
        public bool IsDoseNeedRefill
        {
            get
            {
                return _stepperMotor.IsRunUpNeedRefill;
            }
        }

        /// <summary>
        /// Starts continuous delivery at a flow rate in volume per minute. Unlike Deliver, it is
        /// also accepted while a dose is already running, so a new rate can be applied. In that
        /// case State does not change, but another start message is published.
        /// </summary>
        public bool Dose(SyringeId syringeId, double flowRate)
        {
            ThrowsOnSyringeNotInstalled(syringeId, "Dose");

            // Constraints avoiding delivering operation
            if (flowRate < 0)
            {
                _logger.Log(LoggerSeverity.Error, "BURETTE", "{0}.Dose: Fails. Negative flow rate={1}.", ClassName, flowRate);
                return false;
            }

            if (!_fillWellPerformed || !_travelPlayEliminated)
            {
                _logger.Log(LoggerSeverity.Error, "BURETTE", "{0}.Dose: Fails. Fill well not performed OR travel play not eliminated.", ClassName);
                return false;
            }

            // DoseInProgress is allowed alongside Idle so that RunUp can be called again with a
            // different speed.
            if (State != BuretteState.Idle && State != BuretteState.DoseInProgress)
            {
                _logger.Log(LoggerSeverity.Error, "BURETTE", "{0}.Dose: Fails. burette not idle or dosing. Burette state={1}.", ClassName, State);
                return false;
            }

            if (_syringeIdInUse == null)
            {
                _syringeIdInUse = syringeId;
            }
            else if (_syringeIdInUse != syringeId)
            {
                _logger.Log(LoggerSeverity.Error, "BURETTE", "{0}.Dose: Fails. Other syringe is used.", ClassName);
                return false;
            }

            if (_someTitrantOfSyringeInUseWentBackToBottle)
            {
                _logger.Log(LoggerSeverity.Error, "BURETTE", "{0}.Dose: Fails. Some titrant went back to bottle.", ClassName);
                return false;
            }

            // Preparing
            _electrovalveOne.Position = syringeId == SyringeId.One ? ElectrovalvePosition.ToBeaker : ElectrovalvePosition.ToBottle;
            if (_electrovalveTwo != null)
            {
                _electrovalveTwo.Position = syringeId == SyringeId.Two ? ElectrovalvePosition.ToBeaker : ElectrovalvePosition.ToBottle;
            }

            // Computing
            double speed = ComputeSpeed(syringeId, flowRate);
            // Requests above the delivering speed are capped rather than refused. For example, an
            // asked 80 steps/s with a 50 steps/s limit runs at 50.
            if (speed > DeliveringSpeed)
            {
                _logger.Log(LoggerSeverity.Error, string.Format(CultureInfo.InvariantCulture, "{0}.Dose: Speed restricted to {2} steps/s. Asked={1} steps/s.", ClassName, speed, DeliveringSpeed), "BURETTE");
                speed = DeliveringSpeed;
            }

            // Action
            if (!_stepperMotor.RunUp(speed))
            {
                _logger.Log(LoggerSeverity.Error, "BURETTE", "{0}.Dose: Fails. RunUp stepper motor command fails.", ClassName);
                return false;
            }

            // State changes only after the motor has accepted RunUp, so a refused start leaves
            // State untouched.
            State = BuretteState.DoseInProgress;

            SendStartOfOperationMessage(State);
            return true;
        }

        /// <summary>
        /// Returns the flow rate reached at DeliveringSpeed, the same cap that Dose applies. With
        /// two syringes, that speed is the lower of the two delivering speeds, so the result
        /// depends on both syringes.
        /// </summary>
        public double GetMaximumDosingFlowRate(SyringeId syringeId)
        {
            if (syringeId == SyringeId.Two && _syringeTwoParameters == null)
            {
                _logger.Log(LoggerSeverity.Critical, "BURETTE", "{0}.GetMaximumDosingFlowRate: Syringe 2 not installed.", ClassName);
                throw new ArgumentOutOfRangeException("syringeId", "The specified syringe is not installed");
            }

            return ComputeFlowRate(syringeId, DeliveringSpeed);
        }

        /// <summary>
        /// Converts the motor's minimum acceptable speed into a flow rate with ComputeFlowRate.
        /// </summary>
        public double GetMinimumDosingFlowRate(SyringeId syringeId)
        {
            if (syringeId == SyringeId.Two && _syringeTwoParameters == null)
            {
                _logger.Log(LoggerSeverity.Critical, "BURETTE", "{0}.GetMinimumDosingFlowRate: Syringe 2 not installed.", ClassName);
                throw new ArgumentOutOfRangeException("syringeId", "The specified syringe is not installed");
            }

            return ComputeFlowRate(syringeId, _stepperMotor.MinimumSpeedAcceptable);
        }

        /// <summary>
        /// Pushes the whole remaining content of one syringe to the beaker by running up to the
        /// upper position. It records the syringe as in use only when none is. Unlike Deliver, it
        /// does not refuse when the other syringe is in use, and it ignores _travelPlayEliminated.
        /// </summary>
        public bool EmptyToBeaker(SyringeId syringeId)
        {
            _logger.Log(LoggerSeverity.Debug, string.Format(CultureInfo.InvariantCulture, "{0}.EmptyToBeaker on {1} syringe", ClassName, syringeId), "BURETTE");

            ThrowsOnSyringeNotInstalled(syringeId, "EmptyToBeaker");

            if (!_fillWellPerformed)
            {
                return false;
            }

            // Regarding state - authorized actions
            if (State != BuretteState.Idle)
            {
                return false;
            }

            if (_syringeIdInUse == null)
            {
                _syringeIdInUse = syringeId;
            }

            // Preparing
            _electrovalveOne.Position = syringeId == SyringeId.One ? ElectrovalvePosition.ToBeaker : ElectrovalvePosition.ToBottle;
            if (_electrovalveTwo != null)
            {
                _electrovalveTwo.Position = syringeId == SyringeId.Two ? ElectrovalvePosition.ToBeaker : ElectrovalvePosition.ToBottle;
            }

            // Action
            if (!_stepperMotor.MoveUpUntilUpperPosition(EmptyingSpeed))
            {
                return false;
            }

            // Messaging part
            State = BuretteState.EmptyToBeakerInProgress;

            SendStartOfOperationMessage(State);
            return true;            
        }

        /// <summary>
        /// Called in manual operation.
        /// </summary>
        /// <returns></returns>
        public bool EmptyToBeakerAll()
        {
            // Performs the same upward motion as EmptyToBeaker but with every valve open to the
            // beaker. It neither checks nor records _syringeIdInUse.
            _logger.Log(LoggerSeverity.Debug, string.Format(CultureInfo.InvariantCulture, "{0}.EmptyToBeakerAll", ClassName), "BURETTE");

            if (!_fillWellPerformed)
            {
                return false;
            }

            // Regarding state - authorized actions
            if (State != BuretteState.Idle)
            {
                return false;
            }

            // Preparing
            _electrovalveOne.Position = ElectrovalvePosition.ToBeaker;
            if (_electrovalveTwo != null)
            {
                _electrovalveTwo.Position = ElectrovalvePosition.ToBeaker;
            }

            // Action
            if (!_stepperMotor.MoveUpUntilUpperPosition(EmptyingSpeed))
            {
                return false;
            }

            // Messaging part
            State = BuretteState.EmptyToBeakerInProgress;

            SendStartOfOperationMessage(State);
            return true;    
        }

        /// <summary>
        /// Used to return titrant into bottle after cleaning.
        /// </summary>
        /// <returns></returns>
        public bool EmptyToBottle()
        {
            // Returns the content of all syringes to the bottle by running up to the upper
            // position with every valve set toward the bottle.
            _logger.Log(LoggerSeverity.Debug, string.Format(CultureInfo.InvariantCulture, "{0}.EmptyToBottle", ClassName), "BURETTE");

            // Regarding current position
            if (!_fillWellPerformed)
            {
                return false;
            }

            // Regarding state - authorized actions
            if (State != BuretteState.Idle)
            {
                return false;
            }

            // Preparing
            _electrovalveOne.Position = ElectrovalvePosition.ToBottle;
            if (_electrovalveTwo != null)
            {
                _electrovalveTwo.Position = ElectrovalvePosition.ToBottle;
            }
            // Set before the motion is started, so it stays set even if the motor refuses the
            // command. Deliveries remain blocked until a Fill, Purge or Rinse completes.
            _someTitrantOfSyringeInUseWentBackToBottle = true;

            // Action
            if (!_stepperMotor.MoveUpUntilUpperPosition(EmptyingSpeed))
            {
                return false;
            }

            // Messaging part
            State = BuretteState.EmptyToBottleInProgress;

            SendStartOfOperationMessage(State);
            return true;    
        }

        /// <summary>
        /// True once any Fill or Purge has completed since construction, and never reset.
        /// </summary>
        public bool FirstFillWellPerfomed
        {
            get
            {
                return _firstFillWellPerformed;
            }
        }

        /// <summary>
        /// Used to return titrant into bottle before setting up a titrant.
        /// </summary>
        /// <returns></returns>
        public bool EmptyToBottleClosingApplication()
        {
            // Regarding current position
            if (!_firstFillWellPerformed)
            {
                // In this case, no fill well has ever been performed: syringes can be empty - we can not return titrant.
                return false;
            }
            // Here, we just are interested on empty to bottle.
            _fillWellPerformed = true;
            // Forcing the flag lets EmptyToBottle pass its own fill check whenever a fill
            // completed earlier in this run. The flag stays true afterwards, even when
            // EmptyToBottle refuses because the burette is busy.
            return EmptyToBottle();
        }

        /// <summary>
        /// A single-syringe burette is purged through PurgeOne, which keeps SyringeId at One. With
        /// two syringes, All is set while Clear leaves SyringeId at One, so Purge_Step1 opens both
        /// valves to the beaker.
        /// </summary>
        public bool PurgeAll()
        {
            _logger.Log(LoggerSeverity.Debug, string.Format(CultureInfo.InvariantCulture, "{0}.PurgeAll", ClassName), "BURETTE");

            if (SyringesCount == 1)
            {
                // We just have a single syringe: call PurgeOne
                return PurgeOne(SyringeId.One);
            }

            _pugeInfo.Clear();
            _pugeInfo.All = true;

            return Purge();
        }

        /// <summary>
        /// Throws for a missing syringe before _pugeInfo is touched, so a rejected call leaves the
        /// previous target in place.
        /// </summary>
        public bool PurgeOne(SyringeId syringeId)
        {
            _logger.Log(LoggerSeverity.Debug, string.Format(CultureInfo.InvariantCulture, "{0}.PurgeOne {1}", ClassName, syringeId), "BURETTE");

            ThrowsOnSyringeNotInstalled(syringeId, "PurgeOne");

            _pugeInfo.Clear();
            _pugeInfo.SyringeId = syringeId;

            return Purge();
        }

        /// <summary>
        /// Targets one syringe. Rinse_Step2 then opens only that syringe's valve to the beaker
        /// during each expel.
        /// </summary>
        public bool RinseOne(SyringeId syringeId)
        {
            _logger.Log(LoggerSeverity.Debug, string.Format(CultureInfo.InvariantCulture, "{0}.RinseOne {1}", ClassName, syringeId), "BURETTE");

            ThrowsOnSyringeNotInstalled(syringeId, "RinseOne");

            _rinseInfo.Clear();
            _rinseInfo.SyringeId = syringeId;

            return Rinse();
        }

        /// <summary>
        /// Mirrors PurgeAll: with All set and SyringeId left at One by Clear, both valves open to
        /// the beaker in Rinse_Step2.
        /// </summary>
        public bool RinseAll()
        {
            _logger.Log(LoggerSeverity.Debug, string.Format(CultureInfo.InvariantCulture, "{0}.RinseAll", ClassName), "BURETTE");

            if (SyringesCount == 1)
            {
                // We just have a single syringe: call RinseOne
                return RinseOne(SyringeId.One);
            }

            _rinseInfo.Clear();
            _rinseInfo.All = true;

            return Rinse();
        }

        /// <summary>
        /// Used to go to service position.
        /// </summary>
        /// <returns></returns>
        public bool ReplaceMoveDownAll()
        {
            // Moves down a quarter of the full stroke with every valve set toward the bottle. For
            // example, 5000 / 4 = 1250 steps, with integer division dropping any remainder. As
            // after EmptyToBottle, deliveries stay blocked until a Fill, Purge or Rinse completes.
            _logger.Log(LoggerSeverity.Debug, "BURETTE", "{0}.EmptyToBottle", ClassName);

            // Regarding current position
            if (!_fillWellPerformed)
            {
                return false;
            }

            // Regarding state - authorized actions
            if (State != BuretteState.Idle)
            {
                return false;
            }

            // Preparing
            _electrovalveOne.Position = ElectrovalvePosition.ToBottle;
            if (_electrovalveTwo != null)
            {
                _electrovalveTwo.Position = ElectrovalvePosition.ToBottle;
            }
            _someTitrantOfSyringeInUseWentBackToBottle = true;

            // Action
            if (!_stepperMotor.MoveDown(_stepperMotor.UpperPosition/4, FillingSpeed))
            {
                return false;
            }

            // Messaging part
            State = BuretteState.ReplaceMoveDownInProgress;

            SendStartOfOperationMessage(State);
            return true;    
        }

        /// <summary>
        /// Always returns true. On a busy burette it only requests a soft stop. The actual
        /// cancellation, return to Idle and cancel message happen in MotionCompletedHandler when
        /// the motor reports the end of motion.
        /// </summary>
        public bool StopOperation()
        {
            if (State == BuretteState.Idle)
            {
                _logger.Log(LoggerSeverity.Error, "BURETTE", "{0}.StopOperation on Idle burette.", ClassName);
                return true;
            }

            _stopRequested = true;
            _stepperMotor.StopSoft();
            return true;
        }

        /// <summary>
        /// Converts the motor's current position, counted from the reset at the end of the last
        /// Fill or Purge, into the volume delivered by the given syringe, and copies the reading's
        /// tick count. It returns false rather than throwing when the fill is incomplete, another
        /// syringe is in use or titrant went back to the bottle. With no syringe in use, any
        /// installed syringe may be read.
        /// </summary>
        public bool GetTimeStampedDeliveredVolume(SyringeId syringeId, TimeStampedVolume deliveredVolume)
        {
            ThrowsOnSyringeNotInstalled(syringeId, "GetTimeStampedDeliveredVolume");

            if (deliveredVolume == null)
            {
                _logger.Log(LoggerSeverity.Critical, "BURETTE", "{0}.GetTimeStampedDeliveredVolume: Delivered volume is null.", ClassName);
                throw new ArgumentNullException("deliveredVolume", "Delivered volume is null");
            }

            if (!_fillWellPerformed || !_travelPlayEliminated)
            {
                return false;
            }

            // Constraints avoiding delivering operation

            if (_syringeIdInUse != null)
            {
                if (_syringeIdInUse != syringeId)
                {
                    _logger.Log(LoggerSeverity.Error, "BURETTE", "{0}.GetTimeStampedDeliveredVolume: Syringe bot currently selected.", ClassName);
                    return false;
                }
            }

            if (_someTitrantOfSyringeInUseWentBackToBottle)
            {
                _logger.Log(LoggerSeverity.Error, "BURETTE", "{0}.GetTimeStampedDeliveredVolume: Some titrant went back to bottle.", ClassName);
                return false;
            }

            // Read the current position - convert steps into volume
            _stepperMotor.GetTimeStampedCurrentPosition(_timeStampedCurrentPosition);
            deliveredVolume.Volume = ComputeDeliveredVolume(syringeId, _timeStampedCurrentPosition.Position);
            deliveredVolume.TickCount = _timeStampedCurrentPosition.TickCount;
            return true;
        }

        /// <summary>
        /// Returns NaN for an id that is neither One nor Two.
        /// </summary>
        public double GetSyringeSize(SyringeId syringeId)
        {
            if (syringeId == SyringeId.One)
            {
                return _syringeOneParameters.Volume;
            }

            if (syringeId == SyringeId.Two)
            {
                return _syringeTwoParameters.Volume;
            }

            return double.NaN;
        }

        /// <summary>
        /// Derived from syringe two's parameters, not from the valves.
        /// </summary>
        public int SyringesCount
        {
            get
            {
                if (_syringeTwoParameters != null)
                {
                    return 2;
                }

                return 1;
            }
        }

        /// <summary>
        /// Builds a new list on every read, always starting with One.
        /// </summary>
        public ReadOnlyCollection<SyringeId> InstalledSyringes
        {
            get
            {
                var installedSyringes = new List<SyringeId>();
                installedSyringes.Add(SyringeId.One);
                if (SyringesCount > 1)
                {
                    installedSyringes.Add(SyringeId.Two);
                }

                return new ReadOnlyCollection<SyringeId>(installedSyringes);
            }
        }

        /// <summary>
        /// Setting the current value again is ignored. Entering a non-Idle state clears
        /// _stopRequested, so a stop aimed at a finished operation cannot cancel the next one.
        /// Entering Idle raises OperationCompleted synchronously on the calling thread, which for
        /// motion ends is the thread that raised MotionCompleted.
        /// </summary>
        public BuretteState State
        {
            get
            {
                return _state;
            }

            private set
            {
                if (value == _state)
                {
                    return;
                }

                _state = value;
                if (_state != BuretteState.Idle)
                {
                    _stopRequested = false; // a new operation: a stop asked as the last one ended by itself is not for it
                    return;
                }

                // Filling or purging well performed.
                if (this.OperationCompleted != null)
                {
                    this.OperationCompleted(this, EventArgs.Empty);   
                }
            }
        }

        public override string ToString()
        {
            return ClassName;
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Syringe one's stroke stands for both syringes, since CheckSyringesParameters requires
        /// equal strokes when two are installed.
        /// </summary>
        private double SyringeStroke
        {
            get
            {
                return _syringeOneParameters.Stroke;
            }
        }

        /// <summary>
        /// Takes the smaller offset of the two syringes, so the offset move up after a fill never
        /// exceeds either syringe's offset.
        /// </summary>
        private double SyringeOffsetStroke
        {
            get
            {
                return _syringeTwoParameters == null
                           ? _syringeOneParameters.OffsetStroke
                           : Math.Min(_syringeOneParameters.OffsetStroke, _syringeTwoParameters.OffsetStroke);
            }
        }

        /// <summary>
        /// Throws InvalidDataException when two syringes' strokes differ beyond MathHelper's
        /// tolerance, or when the offset stroke is negative. Runs in the constructor and in both
        /// setters, each time before SetUpperPosition.
        /// </summary>
        private void CheckSyringesParameters()
        {
            if (_syringeTwoParameters != null && MathHelper.AlmostNotEqual(_syringeOneParameters.Stroke, _syringeTwoParameters.Stroke))
            {
                throw new InvalidDataException("Strokes are not similar between both syringes");
            }

            if (SyringeOffsetStroke < 0)
            {
                throw new InvalidDataException("Negative syringe offset stroke detected");
            }
        }

        /// <summary>
        /// Computes the full-stroke step count: a 50 mm stroke at 100 steps/mm gives 5000. The cast
        /// truncates, so 1666.5 steps becomes 1666.
        /// </summary>
        private void SetUpperPosition()
        {
            double upperPosition = SyringeStroke*_buretteParameters.StepsPerMm;
            _stepperMotor.UpperPosition = (int) upperPosition;
        }

        /// <summary>
        /// Advances the operation the finished motion belonged to. A pending stop takes priority:
        /// the burette goes Idle first, which raises OperationCompleted, and the cancel message
        /// follows. Otherwise, single-motion operations send their finished message and go Idle,
        /// while Fill, Purge and Rinse launch their next motion and reach Idle only after their end
        /// step succeeds.
        /// </summary>
        private void MotionCompletedHandler(object sender, EventArgs args)
        {
            if (_stopRequested)
            {
                // Retrieve current state before going back to idle
                BuretteState temporaryState = State;

                // The state was captured above because after this assignment State reads Idle, for
                // which no end message exists.
                State = BuretteState.Idle;
                _stopRequested = false;

                SendEndOfOperationMessage(temporaryState, false);

                return;
            }

            switch (State)
            {
                case BuretteState.Idle:
                    // To avoid burette state loopback between idle and filling.
                    break;
                case BuretteState.DoseInProgress:
                case BuretteState.DeliverInProgress:
                case BuretteState.ManualFillInProgress:
                case BuretteState.EmptyToBeakerInProgress:
                case BuretteState.EmptyToBottleInProgress:
                case BuretteState.ReplaceMoveDownInProgress:
                    // The finished message is published before the switch to Idle, so it is
                    // already out when OperationCompleted handlers run.
                    SendEndOfOperationMessage(State, true);
                    State = BuretteState.Idle;
                    break;
                case BuretteState.FillInProgress:
                    if (_fillState == FillState.Step1InProgress)
                    {
                        // Blocks the completion callback for one second between reaching the
                        // switch and the offset move up.
                        Thread.Sleep(1000);
                        // _fillState advances only when the next command is accepted. A refused
                        // command leaves both the step and FillInProgress unchanged.
                        if (Fill_Step2())
                        {
                            _fillState = FillState.Step2InProgress;
                        }
                    }
                    else if (_fillState == FillState.Step2InProgress)
                    {
                        // FillOrPurgeEnd sends the finished message while State is still
                        // FillInProgress; only after that does the burette go Idle.
                        if (Fill_End())
                        {
                            State = BuretteState.Idle;
                        }
                    }
                    break;
                case BuretteState.PurgeInProgress:
                    // Each case launches the motion that follows the recorded one: empty to
                    // beaker, quarter draw, empty to beaker, quarter draw, push back to bottle,
                    // move down to the switch, then the offset move up after a one-second pause.
                    // Purge_End comes last.
                    switch (_pugeInfo.State)
                    {
                        case PurgeState.Step1InProgress:
                            if (Purge_Step2())
                            {
                                _pugeInfo.State = PurgeState.Step2InProgress;
                            }
                            break;
                        case PurgeState.Step2InProgress:
                            if (Purge_Step3())
                            {
                                _pugeInfo.State = PurgeState.Step3InProgress;
                            }
                            break;
                        case PurgeState.Step3InProgress:
                            if (Purge_Step4())
                            {
                                _pugeInfo.State = PurgeState.Step4InProgress;
                            }
                            break;
                        case PurgeState.Step4InProgress:
                            if (Purge_Step5())
                            {
                                _pugeInfo.State = PurgeState.Step5InProgress;
                            }
                            break;
                        case PurgeState.Step5InProgress:
                            if (Purge_Step6())
                            {
                                _pugeInfo.State = PurgeState.Step6InProgress;
                            }
                            break;
                        case PurgeState.Step6InProgress:
                            Thread.Sleep(1000);
                            if (Purge_Step7())
                            {
                                _pugeInfo.State = PurgeState.Step7InProgress;
                            }
                            break;
                        case PurgeState.Step7InProgress:
                            if (Purge_End())
                            {
                                State = BuretteState.Idle;
                            }
                            break;
                    }
                    break;
                case BuretteState.RinseInProgress:
                    // Steps 1 and 3 follow a quarter draw and start an expel through Rinse_Step2.
                    // Step 2 follows the first expel and starts the second draw through
                    // Rinse_Step1. Step 4 ends the rinse.
                    switch (_rinseInfo.State)
                    {
                        case RinseState.Step1InProgress:
                            if (Rinse_Step2())
                            {
                                _rinseInfo.State = RinseState.Step2InProgress;
                            }
                            break;
                        case RinseState.Step2InProgress:
                            if (Rinse_Step1())
                            {
                                _rinseInfo.State = RinseState.Step3InProgress;
                            }
                            break;
                        case RinseState.Step3InProgress:
                            if (Rinse_Step2())
                            {
                                _rinseInfo.State = RinseState.Step4InProgress;
                            }
                            break;
                        case RinseState.Step4InProgress:
                            if (Rinse_End())
                            {
                                State = BuretteState.Idle;
                            }
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Computes steps as the volume's fraction of the syringe volume times the full-stroke step
        /// count. For a 10 mL syringe, a 50 mm stroke and 100 steps/mm, 2.5 mL gives 0.25 * 50 *
        /// 100 = 1250 steps. Volumes above the syringe size are not capped here.
        /// </summary>
        private double ComputeSteps(SyringeId syringeId, double volume)
        {
            double syringeSize;

            if (syringeId == SyringeId.One)
            {
                syringeSize = _syringeOneParameters.Volume;
            }
            else if (syringeId == SyringeId.Two)
            {
                syringeSize = _syringeTwoParameters.Volume;
            }
            else
            {
                throw new ArgumentOutOfRangeException("syringeId");
            }

            double computedSteps = (volume/syringeSize)*SyringeStroke*_buretteParameters.StepsPerMm;
            return computedSteps;
        }

        /// <summary>
        /// Inverts ComputeSteps for a position: 2500 steps on the same 10 mL, 5000-step syringe
        /// reads as 10 * 2500 / 5000 = 5 mL.
        /// </summary>
        private double ComputeDeliveredVolume(SyringeId syringeId, int position)
        {
            double syringeSize;

            if (syringeId == SyringeId.One)
            {
                syringeSize = _syringeOneParameters.Volume;
            }
            else if (syringeId == SyringeId.Two)
            {
                syringeSize = _syringeTwoParameters.Volume;
            }
            else
            {
                throw new ArgumentOutOfRangeException("syringeId");
            }

            return syringeSize*position/(SyringeStroke*_buretteParameters.StepsPerMm);
        }

        /// <summary>
        /// Treats the flow rate as volume per minute and returns steps per second. For example, 6
        /// mL/min on the 10 mL, 5000-step syringe gives 3000 steps per minute, which is 50 steps/s.
        /// </summary>
        private double ComputeSpeed(SyringeId syringeId, double flowRate)
        {
            return (ComputeSteps(syringeId, flowRate)/60d);
        }

        /// <summary>
        /// Inverts ComputeSpeed: 50 steps/s gives 10 * 60 * 50 / 100 / 50 = 6 mL per minute, with
        /// 100 steps/mm and a 50 mm stroke.
        /// </summary>
        private double ComputeFlowRate(SyringeId syringeId, double speed)
        {
            double syringeSize;

            if (syringeId == SyringeId.One)
            {
                syringeSize = _syringeOneParameters.Volume;
            }
            else if (syringeId == SyringeId.Two)
            {
                syringeSize = _syringeTwoParameters.Volume;
            }
            else
            {
                throw new ArgumentOutOfRangeException("syringeId");
            }

            return syringeSize * 60 * speed / _buretteParameters.StepsPerMm / SyringeStroke;
        }

        /// <summary>
        /// Moves down, with every valve set toward the bottle, until the motor's switch is reached.
        /// </summary>
        private bool Fill_Step1()
        {
            return MoveDownUntilSwitch();
        }

        /// <summary>
        /// Uses the same offset move as Purge_Step7.
        /// </summary>
        private bool Fill_Step2()
        {
            return MoveUpOffsetStroke();
        }

        /// <summary>
        /// Shared with Purge_End, so a completed fill and a completed purge leave identical state.
        /// </summary>
        private bool Fill_End()
        {
            return FillOrPurgeEnd();
        }

        /// <summary>
        /// Empties to the beaker: the purge target's valve opens to the beaker, and with All both
        /// valves do, while the motor runs to the upper position.
        /// </summary>
        private bool Purge_Step1()
        {
            _electrovalveOne.Position = _pugeInfo.SyringeId == SyringeId.One ? ElectrovalvePosition.ToBeaker : ElectrovalvePosition.ToBottle;
            if (_electrovalveTwo != null)
            {
                _electrovalveTwo.Position = _pugeInfo.SyringeId == SyringeId.Two || _pugeInfo.All ? ElectrovalvePosition.ToBeaker : ElectrovalvePosition.ToBottle;
            }

            return _stepperMotor.MoveUpUntilUpperPosition(EmptyingSpeed);
        }

        /// <summary>
        /// Draws a quarter stroke from the bottle with every valve set toward the bottle, using
        /// integer division of the upper position.
        /// </summary>
        private bool Purge_Step2()
        {
            _electrovalveOne.Position = ElectrovalvePosition.ToBottle;
            if (_electrovalveTwo != null)
            {
                _electrovalveTwo.Position = ElectrovalvePosition.ToBottle;
            }

            return _stepperMotor.MoveDown(_stepperMotor.UpperPosition/4, FillingSpeed);
        }

        /// <summary>
        /// Repeats step 1 for a second emptying into the beaker.
        /// </summary>
        private bool Purge_Step3()
        {
            return Purge_Step1();
        }

        /// <summary>
        /// Repeats the quarter-stroke draw from the bottle.
        /// </summary>
        private bool Purge_Step4()
        {
            return Purge_Step2();
        }

        /// <summary>
        /// Runs to the upper position with every valve set toward the bottle, so the titrant drawn
        /// in step 4 goes back to the bottle rather than to the beaker.
        /// </summary>
        private bool Purge_Step5()
        {
            _electrovalveOne.Position = ElectrovalvePosition.ToBottle;
            if (_electrovalveTwo != null)
            {
                _electrovalveTwo.Position = ElectrovalvePosition.ToBottle;
            }

            return _stepperMotor.MoveUpUntilUpperPosition(EmptyingSpeed);
        }

        /// <summary>
        /// Starts the full refill down to the switch, as Fill step 1 does.
        /// </summary>
        private bool Purge_Step6()
        {
            return MoveDownUntilSwitch();
        }

        /// <summary>
        /// Offset move up, after which Purge_End resets the position.
        /// </summary>
        private bool Purge_Step7()
        {
            return MoveUpOffsetStroke();
        }

        private bool Purge_End()
        {
            return FillOrPurgeEnd();
        }

        /// <summary>
        /// Quarter-stroke draw from the bottle, used for the first and third rinse motions.
        /// </summary>
        private bool Rinse_Step1()
        {
            _electrovalveOne.Position = ElectrovalvePosition.ToBottle;
            if (_electrovalveTwo != null)
            {
                _electrovalveTwo.Position = ElectrovalvePosition.ToBottle;
            }

            return _stepperMotor.MoveDown(_stepperMotor.UpperPosition / 4, FillingSpeed);
        }

        /// <summary>
        /// Expels to the upper position through the rinse target's valve, or through both valves
        /// with All. Used for the second and fourth motions.
        /// </summary>
        private bool Rinse_Step2()
        {
            _electrovalveOne.Position = _rinseInfo.SyringeId == SyringeId.One ? ElectrovalvePosition.ToBeaker : ElectrovalvePosition.ToBottle;
            if (_electrovalveTwo != null)
            {
                _electrovalveTwo.Position = _rinseInfo.SyringeId == SyringeId.Two || _rinseInfo.All ? ElectrovalvePosition.ToBeaker : ElectrovalvePosition.ToBottle;
            }

            return _stepperMotor.MoveUpUntilUpperPosition(EmptyingSpeed);
        }

        /// <summary>
        /// Unlike FillOrPurgeEnd, this leaves the motor position unreset and keeps
        /// _fillWellPerformed and _travelPlayEliminated as they were. It releases the syringe
        /// claim, clears the bottle flag and sends the finished message before the handler sets
        /// Idle.
        /// </summary>
        private bool Rinse_End()
        {
            _electrovalveOne.Position = ElectrovalvePosition.ToBottle;
            if (_electrovalveTwo != null)
            {
                _electrovalveTwo.Position = ElectrovalvePosition.ToBottle;
            }

            // All purged and then syringes are free again
            _syringeIdInUse = null;

            _someTitrantOfSyringeInUseWentBackToBottle = false;

            // Last information part
            SendEndOfOperationMessage(State, true);
            return true;
        }

        /// <summary>
        /// Shared start for PurgeAll and PurgeOne, which set _pugeInfo first. State becomes
        /// PurgeInProgress before the first motion is launched. A refused start writes the field
        /// back to Idle without raising OperationCompleted, and the bottle flag set before it stays
        /// set.
        /// </summary>
        private bool Purge()
        {
            // Regarding current position
            if (!_fillWellPerformed)
            {
                return false;
            }

            // Regarding state - authorized actions
            if (State != BuretteState.Idle)
            {
                return false;
            }

            // Set before any motion, since step 5 of the purge pushes syringe content back to the
            // bottle.
            _someTitrantOfSyringeInUseWentBackToBottle = true;

            // Internal information needed for following step
            _pugeInfo.State = PurgeState.Step1InProgress;
            State = BuretteState.PurgeInProgress;

            // First step launching
            if (!Purge_Step1())
            {
                _state = BuretteState.Idle;
                return false;
            }

            // Last information part
            SendStartOfOperationMessage(BuretteState.PurgeInProgress);
            return true;
        }

        /// <summary>
        /// Unlike Purge, this launches the first motion while State is still Idle, and sets the
        /// step and state only after the motor has accepted it. A refused start therefore needs no
        /// rollback, though the bottle flag set before it stays set.
        /// </summary>
        private bool Rinse()
        {
            // Regarding current position
            if (!_fillWellPerformed)
            {
                return false;
            }

            // Regarding state - authorized actions
            if (State != BuretteState.Idle)
            {
                return false;
            }

            _someTitrantOfSyringeInUseWentBackToBottle = true;

            // First step launching
            if (!Rinse_Step1())
            {
                return false;
            }

            // Internal information needed for following step
            _rinseInfo.State = RinseState.Step1InProgress;

            // Last information part
            State = BuretteState.RinseInProgress;

            SendStartOfOperationMessage(State);
            return true;
        }

        /// <summary>
        /// Used by Fill and Purge; every valve is set toward the bottle before the downward move.
        /// </summary>
        private bool MoveDownUntilSwitch()
        {
            // Preparing
            _electrovalveOne.Position = ElectrovalvePosition.ToBottle;
            if (_electrovalveTwo != null)
            {
                _electrovalveTwo.Position = ElectrovalvePosition.ToBottle;
            }

            return _stepperMotor.MoveDownUntilSwitch(FillingSpeed);
        }

        /// <summary>
        /// Moves up by the smaller offset stroke. For example, 1.5 mm at 100 steps/mm gives 150
        /// steps, with the cast truncating any fraction. Every valve is set toward the bottle
        /// first.
        /// </summary>
        private bool MoveUpOffsetStroke()
        {
            // Preparing
            _electrovalveOne.Position = ElectrovalvePosition.ToBottle;
            if (_electrovalveTwo != null)
            {
                _electrovalveTwo.Position = ElectrovalvePosition.ToBottle;
            }

            // Computing
            var offsetSteps = (int) (SyringeOffsetStroke*_buretteParameters.StepsPerMm);

            // Action
            return _stepperMotor.ForcedMoveUp(offsetSteps, EmptyingSpeed);
        }

        /// <summary>
        /// Makes the current motor position the zero for delivered volume, then marks the burette
        /// ready: fill flags set, syringe claim released, bottle flag cleared, and the finished
        /// message sent for the still-current Fill or Purge state. If the reset fails, nothing else
        /// changes, and returning false keeps the operation in progress.
        /// </summary>
        private bool FillOrPurgeEnd()
        {
            if (!_stepperMotor.ResetCurrentPosition())
            {
                return false;
            }

            // Every additional operation to do in _filling or purging well performed_ case.

            _fillWellPerformed = true;
            _travelPlayEliminated = true;
            _firstFillWellPerformed = true;

            // Syringes are free again
            _syringeIdInUse = null;

            _someTitrantOfSyringeInUseWentBackToBottle = false;

            // Last information part
            SendEndOfOperationMessage(State, true);
            return true;
        }

        /// <summary>
        /// Lower of the two syringes' filling speeds, since the shared motor moves both at once.
        /// Recomputed from the current parameters on every read.
        /// </summary>
        private double FillingSpeed
        {
            get
            {
                double fillingSpeedOne = ComputeSpeed(SyringeId.One, _syringeOneParameters.FillingFlowRate);
                if (_syringeTwoParameters != null)
                {
                    double fillingSpeedTwo = ComputeSpeed(SyringeId.Two, _syringeTwoParameters.FillingFlowRate);
                    return fillingSpeedOne < fillingSpeedTwo ? fillingSpeedOne : fillingSpeedTwo;
                }

                return fillingSpeedOne;
            }
        }

        /// <summary>
        /// Same rule for emptying: the slower syringe sets the speed for both.
        /// </summary>
        private double EmptyingSpeed
        {
            get
            {
                double emptyingSpeedOne = ComputeSpeed(SyringeId.One, _syringeOneParameters.EmptyingFlowRate);
                if (_syringeTwoParameters != null)
                {
                    double emptyingSpeedTwo = ComputeSpeed(SyringeId.Two, _syringeTwoParameters.EmptyingFlowRate);
                    return emptyingSpeedOne < emptyingSpeedTwo ? emptyingSpeedOne : emptyingSpeedTwo;
                }

                return emptyingSpeedOne;
            }
        }

        /// <summary>
        /// Same rule for delivering. This value is also the cap that Dose applies and the basis of
        /// GetMaximumDosingFlowRate.
        /// </summary>
        private double DeliveringSpeed
        {
            get
            {
                double deliveringSpeedOne = ComputeSpeed(SyringeId.One, _syringeOneParameters.DeliveringFlowRate);
                if (_syringeTwoParameters != null)
                {
                    double deliveringSpeedTwo = ComputeSpeed(SyringeId.Two, _syringeTwoParameters.DeliveringFlowRate);
                    return deliveringSpeedOne < deliveringSpeedTwo ? deliveringSpeedOne : deliveringSpeedTwo;
                }

                return deliveringSpeedOne;
            }
        }

        /// <summary>
        /// Maps an in-progress state to its start message and publishes it through
        /// Messenger.Default. Idle or any unlisted state publishes nothing.
        /// </summary>
        private static void SendStartOfOperationMessage(BuretteState state)
        {
            var buretteMessage = new BuretteMessage();
            switch (state)
            {
                case BuretteState.DeliverInProgress:
                    buretteMessage.Operation = BuretteMessageOperation.DeliverStarted;
                    break;
                case BuretteState.DoseInProgress:
                    buretteMessage.Operation = BuretteMessageOperation.DoseStarted;
                    break;
                case BuretteState.EmptyToBeakerInProgress:
                    buretteMessage.Operation = BuretteMessageOperation.EmptyToBeakerStarted;
                    break;
                case BuretteState.EmptyToBottleInProgress:
                    buretteMessage.Operation = BuretteMessageOperation.EmptyToBottleStarted;
                    break;
                case BuretteState.FillInProgress:
                    buretteMessage.Operation = BuretteMessageOperation.FillStarted;
                    break;
                case BuretteState.ManualFillInProgress:
                    buretteMessage.Operation = BuretteMessageOperation.ManualFillStarted;
                    break;
                case BuretteState.PurgeInProgress:
                    buretteMessage.Operation = BuretteMessageOperation.PurgeStarted;
                    break;
                case BuretteState.RinseInProgress:
                    buretteMessage.Operation = BuretteMessageOperation.RinseStarted;
                    break;
                case BuretteState.ReplaceMoveDownInProgress:
                    buretteMessage.Operation = BuretteMessageOperation.ReplaceMoveDownAllStarted;
                    break;
                default:
                    buretteMessage = null;
                    break;
            }

            if (buretteMessage != null)
            {
                Messenger.Default.Send(buretteMessage);
            }
        }

        /// <summary>
        /// Same mapping for end messages, choosing the Finished or Canceled variant from
        /// finishedCorrectly. Idle publishes nothing, which is why callers pass the state from
        /// before the switch to Idle.
        /// </summary>
        private static void SendEndOfOperationMessage(BuretteState state, bool finishedCorrectly)
        {
            var buretteMessage = new BuretteMessage();
            switch (state)
            {
                case BuretteState.DeliverInProgress:
                    buretteMessage.Operation = finishedCorrectly
                                                   ? BuretteMessageOperation.DeliverFinished
                                                   : BuretteMessageOperation.DeliverCanceled;
                    break;
                case BuretteState.DoseInProgress:
                    buretteMessage.Operation = finishedCorrectly
                                                   ? BuretteMessageOperation.DoseFinished
                                                   : BuretteMessageOperation.DoseCanceled;
                    break;
                case BuretteState.EmptyToBeakerInProgress:
                    buretteMessage.Operation = finishedCorrectly
                                                   ? BuretteMessageOperation.EmptyToBeakerFinished
                                                   : BuretteMessageOperation.EmptyToBeakerCanceled;
                    break;
                case BuretteState.EmptyToBottleInProgress:
                    buretteMessage.Operation = finishedCorrectly
                                                   ? BuretteMessageOperation.EmptyToBottleFinished
                                                   : BuretteMessageOperation.EmptyToBottleCanceled;
                    break;
                case BuretteState.FillInProgress:
                    buretteMessage.Operation = finishedCorrectly
                                                   ? BuretteMessageOperation.FillFinished
                                                   : BuretteMessageOperation.FillCanceled;
                    break;
                case BuretteState.ManualFillInProgress:
                    buretteMessage.Operation = finishedCorrectly
                                                   ? BuretteMessageOperation.ManualFillFinished
                                                   : BuretteMessageOperation.ManualFillCanceled;
                    break;
                case BuretteState.PurgeInProgress:
                    buretteMessage.Operation = finishedCorrectly
                                                   ? BuretteMessageOperation.PurgeFinished
                                                   : BuretteMessageOperation.PurgeCanceled;
                    break;
                case BuretteState.RinseInProgress:
                    buretteMessage.Operation = finishedCorrectly
                                                   ? BuretteMessageOperation.RinseFinished
                                                   : BuretteMessageOperation.RinseCanceled;
                    break;
                case BuretteState.ReplaceMoveDownInProgress:
                    buretteMessage.Operation = finishedCorrectly
                                                   ? BuretteMessageOperation.ReplaceMoveDownAllFinished
                                                   : BuretteMessageOperation.ReplaceMoveDownAllCanceled;
                    break;
                default:
                    buretteMessage = null;
                    break;
            }

            if (buretteMessage != null)
            {
                Messenger.Default.Send(buretteMessage);
            }
        }

        #endregion

        #region PurgeInfo class

        /// <summary>
        /// Holds the purge target and current step. When All is set, the syringe-two valve opens to
        /// the beaker as well as the targeted one.
        /// </summary>
        private class PurgeInfo
        {
            public PurgeInfo()
            {
                Clear();
            }

            /// <summary>
            /// Resets to syringe One, All off and step 1. The constructor calls it so a new
            /// instance starts with the same values.
            /// </summary>
            public void Clear()
            {
                All = false;
                SyringeId = SyringeId.One;
                State = PurgeState.Step1InProgress;
            }

            public bool All { get; set; }
            public SyringeId SyringeId { get; set; }
            public PurgeState State { get; set; }
        }

        #endregion

        #region RinseInfo class

        /// <summary>
        /// Rinse counterpart of PurgeInfo, with the same meaning for All and SyringeId.
        /// </summary>
        private class RinseInfo
        {
            public RinseInfo()
            {
                Clear();
            }

            /// <summary>
            /// Resets to syringe One, All off and the first rinse step.
            /// </summary>
            public void Clear()
            {
                All = false;
                SyringeId = SyringeId.One;
                State = RinseState.Step1InProgress;
            }

            public bool All { get; set; }
            public SyringeId SyringeId { get; set; }
            public RinseState State { get; set; }
        }

        #endregion

        #region Implementation of IBurette

        /// <summary>
        /// Raised by the State setter whenever the burette enters Idle from another state,
        /// including after a cancellation. Not raised when failure paths write _state directly.
        /// </summary>
        public event EventHandler<EventArgs> OperationCompleted;

        #endregion

        /// <summary>
        /// Tests the syringe-two valve, which only the constructor sets and only for two syringes,
        /// rather than the parameters the query methods test. Throws ArgumentOutOfRangeException
        /// for syringe Two when it is absent.
        /// </summary>
        private void ThrowsOnSyringeNotInstalled(SyringeId syringeId, string methodName)
        {
            if (syringeId == SyringeId.Two && _electrovalveTwo == null)
            {
                _logger.Log(LoggerSeverity.Critical, "BURETTE", "{0}.{1}: Syringe 2 not installed.", ClassName, methodName);
                throw new ArgumentOutOfRangeException("syringeId");
            }
        }
    }
}
