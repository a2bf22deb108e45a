/*
 * Drives a stepper motor through IStepperMotorSt6470Driver by sending command and register pairs,
 * converting speeds in steps/s to register units and tracking a MotorState. Public move and run
 * calls check the state, the position-reset flag and the limits (zero, UpperPosition, the switch),
 * send one command and only then set an in-progress state. A background monitoring thread polls
 * the status register every 200 ms, logs alarms, marks the motor Stopped once the driver reports
 * it idle, and hard-stops an upward run near UpperPosition. Each change to Stopped writes the
 * maximum speed back and raises MotionCompleted. ResetCurrentPosition must succeed before
 * positioned moves, runs and timestamped reads are accepted.
 */
using System;
using System.Globalization;
using System.Threading;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    public class StepperMotorSt6470 : IStepperMotor
    {
        #region Private Fields & Properties

        /// <summary>
        /// Poll interval of the monitoring loop; it also sets the run-up margin, so changing it
        /// changes how close to UpperPosition an upward run may get (200 ms × 230400 steps/s =
        /// 46080 steps).
        /// </summary>
        private const int MonitoringThreadPeriod = 200; // milliseconds
        /// <summary>
        /// Divisor used by every speed conversion below: a steps/s value is divided by 128 before
        /// being scaled to register units.
        /// </summary>
        private const double MicroSteppingRatio = 128.0;
        private const string ClassName = "ST6470";

        /// <summary>
        /// Every hardware access goes through this driver; it is opened in the constructor and
        /// closed in the finalizer.
        /// </summary>
        private readonly IStepperMotorSt6470Driver _driver;
        private readonly ILogger _logger;
        /// <summary>
        /// Set by the monitoring thread once it is running, so StartMonitoringThread can wait for
        /// it to start.
        /// </summary>
        private readonly ManualResetEvent _isMonitoringThreadAlive = new ManualResetEvent(false);

        /// <summary>
        /// True only after the last ResetCurrentPosition call got a successful reply; unforced
        /// moves, runs, MoveUpUntilUpperPosition and GetTimeStampedCurrentPosition refuse to act
        /// while it is false.
        /// </summary>
        private bool _resetCurrentPositionPerformed;

        /// <summary>
        /// Guards _state, which is read and written both by callers and by the monitoring thread.
        /// </summary>
        private readonly object _stateLock = new object();
        private MotorState _state;
        private Thread _monitoringThread;

        #endregion

        #region Constructors & Destructors

        /// <summary>
        /// Opens the driver and starts the monitoring thread before returning, so status polling
        /// begins before Initialize is called; a null driver throws before anything is logged.
        /// </summary>
        public StepperMotorSt6470(IStepperMotorSt6470Driver driver)
        {
            if (driver == null)
            {
                throw new ArgumentNullException("driver", "The driver is null");
            }

            _driver = driver;
            _logger = driver.Logger;

            _logger.Log(LoggerSeverity.Information, ClassName, "CTOR");

            _driver.Open();
            StartMonitoringThread();
        }

        /// <summary>
        /// The driver is closed only when the garbage collector finalizes the instance.
        /// </summary>
        ~StepperMotorSt6470()
        {
            if (_driver != null)
            {
                _driver.Close();
            }
        }

        #endregion

        #region Public Members

        #region IStepperMotor Members

        /// <summary>
        /// Minimun acceptable speed in steps/seconds
        /// </summary>
        public double MinimumSpeedAcceptable
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Maximun acceptable speed in steps/seconds
        /// </summary>
        public double MaximumSpeedAcceptable
        {
            get
            {
                return 230400;
            }
        }

        /// <summary>
        /// The setter acts only on a change; a change into Stopped writes the maximum speed back to
        /// the MaxSpeed register, undoing the lower limit Move sets, then raises MotionCompleted
        /// outside the lock so handlers run without holding _stateLock. The event fires on
        /// whichever thread makes the change: the monitoring thread, or the caller of HardHiz
        /// through StopHard or Initialize.
        /// </summary>
        public MotorState State
        {
            get
            {
                lock (_stateLock)
                {
                    return _state;
                }
            }

            private set
            {
                lock (_stateLock)
                {
                    if (value == _state)
                    {
                        return;
                    }

                    _state = value;
                    if (_state != MotorState.Stopped)
                    {
                        return;
                    }
                    // Example: 230400 steps/s converts to register value 118 (see
                    // MaxSpeedToRegisterValue).
                    _driver.SendCommand(Command.SetParam | Command.MaxSpeed, MaxSpeedToRegisterValue(MaximumSpeedAcceptable));
                }

                var handler = MotionCompleted;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Current Position in steps
        /// </summary>
        public int CurrentPosition
        {
            // Reads the driver's position register on every access; a failed read yields 0 rather
            // than an error.
            get
            {
                var position = AbsolutePosition;
                return (int)position;
            }
        }

        /// <summary>
        /// Event raised when motion is complete
        /// </summary>
        public event EventHandler MotionCompleted;

        public bool SwitchStatus
        {
            // Reads the status register through GetParam; bit 2 set means the switch input is
            // active. A failed read logs an error and reports false, so callers treat an
            // unreadable switch as not reached.
            get
            {
                int status;
                var returnStatus = _driver.SendCommand(Command.GetParam | Command.Status, 0, out status);
                if (returnStatus)
                {
                    return ((status & (1 << 2)) == (1 << 2));
                }
                _logger.Log(LoggerSeverity.Error, "MOTOR", "{0}.SwitchStatus: Fails to read status register", ClassName);
                return false;
            }
        }

        public int UpperPosition { get; set; }

        /// <summary>
        /// Hard-stops the bridges first, then writes every configuration register in a fixed order.
        /// </summary>
        public bool Initialize()
        {

            _logger.Log(LoggerSeverity.Trace, "MOTOR", "{0}.Initialize", ClassName);

            var success = true;

            HardHiz(); // Stop motor if needed to apply new settings
            // Forces the Stopped change even if HardHiz failed, so MaxSpeed is rewritten and
            // MotionCompleted fires whenever the state was anything else.
            State = MotorState.Stopped;

            // The bool &= operator does not short-circuit, so every register is still written
            // after an earlier failure; the result is false if any single write failed.
            success &= _driver.SendCommand(Command.SetParam | Command.AccelerationRate,            256);
            success &= _driver.SendCommand(Command.SetParam | Command.DecelerationRate,             256);
            success &= _driver.SendCommand(Command.SetParam | Command.MaxSpeed,                     MaxSpeedToRegisterValue(MaximumSpeedAcceptable));
            // MinSpeedToRegisterValue(0) is (int)(0 + 0.5) = 0.
            success &= _driver.SendCommand(Command.SetParam | Command.MinSpeed,                     MinSpeedToRegisterValue(0));
            success &= _driver.SendCommand(Command.SetParam | Command.Overcurrent_Threshold,        0x3FF);

            success &= _driver.SendCommand(Command.SetParam | Command.StepMode,                     4);
            success &= _driver.SendCommand(Command.SetParam | Command.KValueRunMode,                0x10);
            success &= _driver.SendCommand(Command.SetParam | Command.KValueAccelerationMode,       0x10);
            success &= _driver.SendCommand(Command.SetParam | Command.KValueDecelerationMode,       0x10);
            success &= _driver.SendCommand(Command.SetParam | Command.BEMFCompensationSettings,     0x0F05);
            success &= _driver.SendCommand(Command.SetParam | Command.FullStepMaxAccelerationSpeed, 0x18);
            success &= _driver.SendCommand(Command.SetParam | Command.StartingLowSpeed,             42);
            success &= _driver.SendCommand(Command.SetParam | Command.ConstantHoldTorque,           42);

            success &= _driver.SendCommand(Command.SetParam | Command.ConfigurationRegister,        4);
            success &= _driver.SendCommand(Command.SetParam | Command.AlarmEnable,                  32);

            success &= _driver.SendCommand(Command.SetParam | Command.TimingConfiguration,          0x7);

            if (!success)
            {
                _logger.Log(LoggerSeverity.Critical,"MOTOR", "{0}.Initialize: fails.", ClassName);
            }
            return success;
        }

        /// <summary>
        /// Refuses while any motion is in progress or when the switch already reads active; the
        /// RunUntil command carries the clamped speed, and the monitoring thread later sets Stopped
        /// once the driver reports the motor idle.
        /// </summary>
        public bool MoveDownUntilSwitch(double speed)
        {
            if (State != MotorState.Stopped)
            {
                return false;
            }

            if (SwitchStatus)
            {
                return false; // Motor is already at switch position
            }

            speed = RestrictSpeed(speed);
            var success = _driver.SendCommand(Command.RunUntil | Command.Down, SpeedToRegisterValue(speed));
            if (success)
            {
                State = MotorState.MoveDownUntilSwitchInProgress;
            }
            return success;
        }

        /// <summary>
        /// Moves the distance left to UpperPosition; if the position is already above UpperPosition
        /// the step count is negative and Move rejects it. Example: UpperPosition 50000 and
        /// position 12000 give a 38000-step move up.
        /// </summary>
        public bool MoveUpUntilUpperPosition(double speed)
        {
            if (!_resetCurrentPositionPerformed)
            {
                return false;
            }
            var success = Move(UpperPosition - CurrentPosition, speed, MotorDirection.Up);
            if (success)
            {
                State = MotorState.MoveUpUntilUpperPositionInProgress;
            }
            return success;
        }

        /// <summary>
        /// Each move wrapper sets its in-progress state only after Move succeeds, so a rejected
        /// request leaves State unchanged.
        /// </summary>
        public bool MoveUp(int steps, double speed)
        {
            var success = Move(steps, speed, MotorDirection.Up);
            if (success)
            {
                State = MotorState.MoveUpInProgress;
            }
            return success;
        }

        /// <summary>
        /// Forced moves skip the reset requirement and the range limits but still require Stopped,
        /// a non-negative step count and, for down moves, an inactive switch.
        /// </summary>
        public bool ForcedMoveUp(int steps, double speed)
        {
            var success = Move(steps, speed, MotorDirection.Up, true);
            if (success)
            {
                State = MotorState.MoveUpInProgress;
            }
            return success;
        }

        public bool MoveDown(int steps, double speed)
        {
            var success = Move(steps, speed, MotorDirection.Down);
            if (success)
            {
                State = MotorState.MoveDownInProgress;
            }
            return success;
        }

        public bool ForcedMoveDown(int steps, double speed)
        {
            var success = Move(steps, speed, MotorDirection.Down, true);
            if (success)
            {
                State = MotorState.MoveDownInProgress;
            }
            return success;
        }

        /// <summary>
        /// True when the position lies within the run-up margin of UpperPosition. Example:
        /// UpperPosition 100000 and margin 46080 make any position above 53920 count as needing a
        /// refill.
        /// </summary>
        public bool IsRunUpNeedRefill
        {
            get { return (CurrentPosition > UpperPosition - UpperPositionRunUpMargin); }
        }

        /// <summary>
        /// Run accepts a motor already running up, so this may be called again during an upward
        /// run, for example to change its speed.
        /// </summary>
        public bool RunUp(double speed)
        {
            var success = Run(speed, MotorDirection.Up);
            if (success)
            {
                State = MotorState.RunUpInProgress;
            }
            return success;
        }

        public bool RunDown(double speed)
        {
            var success = Run(speed, MotorDirection.Down);
            if (success)
            {
                State = MotorState.RunDownInProgress;
            }
            return success;
        }

        /// <summary>
        /// Unlike StopHard, this leaves State alone; the monitoring thread sets Stopped once the
        /// status register shows the motor idle, up to one poll period later.
        /// </summary>
        public bool StopSoft()
        {
            return SoftHiz();
        }

        /// <summary>
        /// HardHiz sets State to Stopped as soon as the command succeeds, so MotionCompleted fires
        /// on the caller's thread.
        /// </summary>
        public bool StopHard()
        {
            _logger.Log(LoggerSeverity.Trace,"MOTOR", "{0}.StopHard", ClassName);
            return HardHiz();
        }

        /// <summary>
        /// The flag takes the command's result, so a failed reset withdraws permission for
        /// position-checked commands until a later reset succeeds.
        /// </summary>
        public bool ResetCurrentPosition()
        {
            _logger.Log(LoggerSeverity.Trace, string.Format(CultureInfo.InvariantCulture, "{0}.ResetCurrentPosition", ClassName), "MOTOR");
            _resetCurrentPositionPerformed = _driver.SendCommand(Command.ResetPos);
            return _resetCurrentPositionPerformed;
        }

        /// <summary>
        /// The reset check comes before the null check, so while no reset has succeeded a null
        /// argument returns false instead of throwing. The tick count is read after the position,
        /// not together with it.
        /// </summary>
        public bool GetTimeStampedCurrentPosition(MotorTimeStampedPosition currentPosition)
        {
            if (!_resetCurrentPositionPerformed)
            {
                _logger.Log(LoggerSeverity.Error, "MOTOR", "{0}.GetTimeStampedCurrentPosition: Fails. Current position is not granted.", ClassName);
                return false;
            }

            if (currentPosition == null)
            {
                _logger.Log(LoggerSeverity.Critical, "MOTOR", "{0}.GetTimeStampedCurrentPosition: Fails. Current position is null.", ClassName);
                throw new ArgumentNullException("currentPosition", "Current position is null");
            }

            currentPosition.Position = CurrentPosition;
            currentPosition.TickCount = Environment.TickCount;

            return true;
        }

        public override string ToString()
        {
            return ClassName;
        }

        #endregion

        #endregion

        #region Private Members

        /// <summary>
        /// Clamps to the range 1 to 230400 steps/s and logs an error whenever it changes the value;
        /// NaN passes through unchanged because both comparisons are false.
        /// </summary>
        private double RestrictSpeed(double speed)
        {
            if (speed > MaximumSpeedAcceptable)
            {
                _logger.Log(LoggerSeverity.Error, "MOTOR", "{0}.RestrictSpeed : Speed to high. Restricted from {1:0.0} steps/s to {2:0.0} steps/s", ClassName, speed, MaximumSpeedAcceptable);
                speed = MaximumSpeedAcceptable;
            }
            else if (speed < MinimumSpeedAcceptable)
            {
                _logger.Log(LoggerSeverity.Error, "MOTOR", "{0}.RestrictSpeed : Speed to low. Increased from {1:0.0} steps/s to {2:0.0} steps/s", ClassName, speed, MinimumSpeedAcceptable);
                speed = MinimumSpeedAcceptable;
            }

            return speed;
        }

        /// <summary>
        /// Starts the thread at most once per instance. The wait for the start signal is limited to
        /// 100 ms and its result is ignored, so construction goes on even if the thread has not
        /// signalled by then.
        /// </summary>
        private void StartMonitoringThread()
        {
            if (_monitoringThread != null)
            {
                return;
            }

            _monitoringThread = new Thread(MonitoringThread)
            {
                Name = "ST6470 Monitor",
                IsBackground = true,
                Priority = ThreadPriority.Normal
            };

            _isMonitoringThreadAlive.Reset();
            _monitoringThread.Start();

            // Need to wait thread is actually running
            _isMonitoringThreadAlive.WaitOne(100, false);
            Thread.Sleep(1);
        }

        /// <summary>
        /// Runs for the life of the process as a background thread. Each pass reads the status
        /// register and logs every active alarm, so an alarm that stays active is logged again
        /// every 200 ms; a failed read skips the pass. Besides HardHiz, this loop is what returns a
        /// moving motor to Stopped.
        /// </summary>
        private void MonitoringThread()
        {
            _logger.Log(LoggerSeverity.Information, string.Format(CultureInfo.InvariantCulture,"{0}.MonitoringThread: Monitoring Thread Started", ClassName), "MOTOR");

            _isMonitoringThreadAlive.Set();

            var alarmsStatus = new StatusRegister();
            while (true)
            {
                var returnStatus = GetStatusRegister(alarmsStatus);
                if (returnStatus)
                {
                    if (alarmsStatus.StepLossB)
                    {
                        _logger.Log(LoggerSeverity.Critical, string.Format(CultureInfo.InvariantCulture, "{0} Motor status indicates \"Stall detected on bridge B\"", ClassName), "MOTOR");
                    }
                    if (alarmsStatus.StepLossA)
                    {
                        _logger.Log(LoggerSeverity.Critical, string.Format(CultureInfo.InvariantCulture, "{0} Motor status indicates \"Stall detected on bridge A\"", ClassName), "MOTOR");
                    }
                    if (alarmsStatus.OverCurrent)
                    {
                        _logger.Log(LoggerSeverity.Critical, string.Format(CultureInfo.InvariantCulture, "{0} Motor status indicates \"Overcurrent detected\"", ClassName), "MOTOR");
                    }
                    if (alarmsStatus.ThermalShutdown)
                    {
                        _logger.Log(LoggerSeverity.Critical, string.Format(CultureInfo.InvariantCulture, "{0} Motor status indicates \"Thermal shut down detected\"", ClassName), "MOTOR");
                    }
                    if (alarmsStatus.ThermalWarning)
                    {
                        _logger.Log(LoggerSeverity.Critical, string.Format(CultureInfo.InvariantCulture, "{0} Motor status indicates \"Thermal warning detected\"", ClassName), "MOTOR");
                    }
                    if (alarmsStatus.UnderVoltage)
                    {
                        _logger.Log(LoggerSeverity.Critical, string.Format(CultureInfo.InvariantCulture, "{0} Motor status indicates \"UnderVoltage detected\"", ClassName), "MOTOR");
                    }
                    if (alarmsStatus.WrongCommand)
                    {
                        _logger.Log(LoggerSeverity.Critical, string.Format(CultureInfo.InvariantCulture, "{0} Motor status indicates \"Wrong command received on SPI\"", ClassName), "MOTOR");
                    }
                    if (alarmsStatus.NotPerformedCommand)
                    {
                        _logger.Log(LoggerSeverity.Critical, string.Format(CultureInfo.InvariantCulture, "{0} Motor status indicates \"Last command received on SPI was not performed\"", ClassName), "MOTOR");
                    }
                    if (alarmsStatus.SwitchEvent)
                    {
                        _logger.Log(LoggerSeverity.Trace, string.Format(CultureInfo.InvariantCulture, "{0} Motor switch event", ClassName), "MOTOR");
                    }

                    // MotorStatus 0 means the driver reports no motion; that ends any in-progress
                    // state, including those left by MoveDownUntilSwitch and StopSoft.
                    if (State != MotorState.Stopped)
                    {
                        if (alarmsStatus.MotorStatus == 0)
                        {
                            State = MotorState.Stopped;
                        }

                        // Uses the same threshold as IsRunUpNeedRefill; since this check runs once
                        // per poll, the margin equals one poll period's travel at maximum speed.
                        if (State == MotorState.RunUpInProgress && CurrentPosition > UpperPosition - UpperPositionRunUpMargin)
                        {
                            HardHiz();
                        }
                    }
                }

                Thread.Sleep(MonitoringThreadPeriod);
            }
        }

        /// <summary>
        /// Returns false without touching status when status is null or the read fails, and the
        /// caller then skips that pass.
        /// </summary>
        private bool GetStatusRegister(StatusRegister status)
        {
            if (status == null)
            {
                return false;
            }

            int statusRegister;
            var returnCode = _driver.SendCommand(Command.GetStatus, 0, out statusRegister);
            if (!returnCode)
            {
                return false;
            }

            // Bit Field

            // For all these status, since they are 'active low' status, decode their value in the opposite way
            status.StepLossB       = ((statusRegister >> 14) & 1) == 0;
            status.StepLossA       = ((statusRegister >> 13) & 1) == 0;
            status.OverCurrent     = ((statusRegister >> 12) & 1) == 0;
            status.ThermalShutdown = ((statusRegister >> 11) & 1) == 0;
            status.ThermalWarning  = ((statusRegister >> 10) & 1) == 0;
            status.UnderVoltage    = ((statusRegister >> 9)  & 1) == 0;
            // WrongCommand and NotPerformedCommand are decoded as active high, unlike the six
            // flags above.
            status.WrongCommand    = ((statusRegister >> 8)  & 1) == 1;

            status.NotPerformedCommand = ((statusRegister >> 7) & 1) == 1;

            // Example: 0x7E20 >> 5 is 0x3F1, and & 3 gives MotorStatus 1; the same value has bits
            // 9 to 14 set, so all six active-low alarms decode as false.
            status.MotorStatus = ((statusRegister >> 5) & 3); // Bits 6 & 5

            status.Direction = ((statusRegister >> 4) & 1);

            status.SwitchEvent = ((statusRegister >> 3) & 1) == 1;
            status.SwitchState = ((statusRegister >> 2) & 1) == 1;
            // Busy is active low, like the alarm flags.
            status.Busy           = ((statusRegister >> 1) & 1) == 0;

            return true;
        }

        /// <summary>
        /// Holder for one decoded status read; the monitoring loop reuses one instance across all
        /// passes.
        /// </summary>
        private class StatusRegister
        {
            public bool StepLossB { get; set; }
            public bool StepLossA { get; set; }
            public bool OverCurrent { get; set; }
            public bool ThermalShutdown { get; set; }
            public bool ThermalWarning { get; set; }
            public bool UnderVoltage { get; set; }
            public bool WrongCommand { get; set; }
            public bool NotPerformedCommand { get; set; }
            public int MotorStatus { get; set; }
            public int Direction { get; set; }
            public bool SwitchEvent { get; set; }
            public bool SwitchState { get; set; }
            public bool Busy { get; set; }
        }

        /// <summary>
        /// Register value back to steps/s as 128 × (register + 0.5) / 0.065536; 118 gives about
        /// 231445.
        /// </summary>
        private static double MaxSpeedToStepsBySecond(int speedRegisterValue)
        {
            return MicroSteppingRatio * (speedRegisterValue + 0.5) / 0.065536;
        }

        /// <summary>
        /// Scales steps/s by 0.065536 / 128 and rounds half up through the + 0.5 and truncation;
        /// example: 230400 gives 117.9648 + 0.5, truncated to 118.
        /// </summary>
        private static int MaxSpeedToRegisterValue(double speedInStepsBySecond)
        {
            return (int)(speedInStepsBySecond * 0.065536 / MicroSteppingRatio + 0.5);
        }

        /// <summary>
        /// Register value back to steps/s as 128 × (register + 0.5) / 4.194304.
        /// </summary>
        private static double MinSpeedToStepsBySecond(int speedRegisterValue)
        {
            return MicroSteppingRatio * (speedRegisterValue + 0.5) / 4.194304;
        }

        /// <summary>
        /// Same rounding with factor 4.194304 / 128; example: 128 steps/s gives 4.194304 + 0.5,
        /// truncated to 4.
        /// </summary>
        private static int MinSpeedToRegisterValue(double speedInStepsBySecond)
        {
            return (int)(speedInStepsBySecond * 4.194304 / MicroSteppingRatio + 0.5);
        }

        /// <summary>
        /// Register value back to steps/s as 128 × (register − 0.5) / 67.108864.
        /// </summary>
        private static double SpeedToStepsBySecond(int speedRegisterValue)
        {
            return MicroSteppingRatio * (speedRegisterValue - 0.5) / 67.108864;
        }

        /// <summary>
        /// Run-speed register value with factor 67.108864 / 128 and the same rounding; example:
        /// 1000 steps/s gives 524.288 + 0.5, truncated to 524.
        /// </summary>
        private static int SpeedToRegisterValue(double speedInStepsBySecond)
        {
            return (int)(speedInStepsBySecond * 67.108864 / MicroSteppingRatio + 0.5);
        }

        /// <summary>
        /// Checks run in order: state, step sign, reset flag, then direction limits; each failure
        /// logs and returns false before anything is sent.
        /// </summary>
        private bool Move(int steps, double speed, MotorDirection direction, bool motionForced = false)
        {
            if (State != MotorState.Stopped)
            {
                _logger.Log(LoggerSeverity.Error, "MOTOR", "{0}.Move: Fails. State={1}.", ClassName, State);
                return false;
            }

            if (steps < 0)
            {
                _logger.Log(LoggerSeverity.Error, "MOTOR", "{0}.Move: Fails. Steps={1}.", ClassName, steps);
                return false;
            }

            if (!motionForced && !_resetCurrentPositionPerformed)
            {
                _logger.Log(LoggerSeverity.Error, "MOTOR", "{0}.Move: Fails. Current position is not granted.", ClassName);
                return false;
            }

            switch (direction)
            {
                case MotorDirection.Down:
                    // This switch check applies to forced moves too, so no move down starts while
                    // the switch reads active.
                    if (SwitchStatus)
                    {
                        _logger.Log(LoggerSeverity.Error, "MOTOR", "{0}.Move: Down fails. Optical barrier already reached.", ClassName);
                        return false;
                    }
                    // Example: position 300 with 500 steps would target −200 and is refused unless
                    // forced.
                    if (!motionForced && CurrentPosition - steps < 0)
                    {
                        _logger.Log(LoggerSeverity.Error, "MOTOR", "{0}.Move: Down fails. Target position < 0. Cur.pos.={1}, steps={2}", ClassName, CurrentPosition, steps);
                        return false;
                    }
                    break;

                case MotorDirection.Up:
                    if (!motionForced && CurrentPosition + steps > UpperPosition)
                    {
                        _logger.Log(LoggerSeverity.Error, "MOTOR", "{0}.Move: Up fails. Target position > UpperPosition. Cur.pos.={1}, steps={2}", ClassName, CurrentPosition, steps);
                        return false;
                    }
                    break;
            }

            speed = RestrictSpeed(speed);
            // The requested speed goes into MaxSpeed as this move's speed limit and stays there
            // until State next becomes Stopped, which writes the maximum back; if this write fails
            // no move is sent.
            if (!_driver.SendCommand(Command.SetParam | Command.MaxSpeed, MaxSpeedToRegisterValue(speed)))
            {
                return false;
            }

            // The command flags are combined and narrowed to a byte for the driver; the step count
            // is sent as the command's argument.
            var returnCommand = (byte)(direction == MotorDirection.Up ? Command.Move | Command.Up : Command.Move | Command.Down);
            return _driver.SendCommand(returnCommand, steps);

        }

        /// <summary>
        /// Unlike Move, this accepts a motor already running in the same direction, checks the
        /// run-up margin rather than UpperPosition itself, and passes the speed as the run
        /// command's argument instead of through MaxSpeed.
        /// </summary>
        private bool Run(double speed, MotorDirection direction)
        {
            if (!_resetCurrentPositionPerformed)
            {
                _logger.Log(LoggerSeverity.Error, "MOTOR", "{0}.Run: Fails. Current position not granted.", ClassName);
                return false;
            }

            switch (direction)
            {
                case MotorDirection.Down:
                    if (SwitchStatus)
                    {
                        _logger.Log(LoggerSeverity.Error, "MOTOR", "{0}.Run: Down fails. Optical barrier already reached", ClassName);
                        return false;
                    }
                    if ((State != MotorState.Stopped) && (State != MotorState.RunDownInProgress))
                    {
                        _logger.Log(LoggerSeverity.Error, "MOTOR", "{0}.Run: Down fails. Not stopped and not going down.", ClassName);
                        return false;
                    }
                    break;

                case MotorDirection.Up:
                    if ((State != MotorState.Stopped) && (State != MotorState.RunUpInProgress))
                    {
                        _logger.Log(LoggerSeverity.Error, "MOTOR", "{0}.Run: Up fails. Not stopped and not going up.", ClassName);
                        return false;
                    }
                    if (IsRunUpNeedRefill)
                    {
                        _logger.Log(LoggerSeverity.Error, "MOTOR", "{0}.Run: Up fails. Too close to upper position.", ClassName);
                        return false;
                    }
                    break;
            }

            var directionCommand = (byte)((direction == MotorDirection.Up) ? (Command.Run | Command.Up) : (Command.Run | Command.Down));
            speed = RestrictSpeed(speed);
            var success = _driver.SendCommand(directionCommand, SpeedToRegisterValue(speed));
            return success;
        }

        /// <summary>
        /// Sends only the command; State is left for the monitoring thread to update.
        /// </summary>
        private bool SoftHiz()
        {
            var success = _driver.SendCommand(Command.SoftHiz);
            return success;
        }

        /// <summary>
        /// Setting Stopped here rewrites MaxSpeed and raises MotionCompleted; after a failed
        /// command the state is left as it was.
        /// </summary>
        private bool HardHiz()
        {
            var success = _driver.SendCommand(Command.HardHiz);
            if (success)
            {
                State = MotorState.Stopped;
            }
            return success;
        }

        /// <summary>
        /// Turns the raw register value into a position with the sign flipped: for any nonzero
        /// value v from 1 to 0x3FFFFF the steps reduce to 0x400000 − v, so 0x3FFF38 reads as 200
        /// and 1 reads as 0x3FFFFF; zero stays zero.
        /// </summary>
        private uint AbsolutePosition
        {
            get
            {
                int value;
                var success = _driver.SendCommand(Command.GetParam | Command.AbsolutePosition, 0, out value);
                if (success == false)
                {
                    return 0; // Instead of Int32.MinValue to avoid unknown behavior when dealing with negative
                }

                if (value != 0)
                {
                    value = 0x1FFFFF - value;
                    if (value < 0x200000)
                    {
                        value = 0x200000 + value;
                    }
                    else
                    {
                        value &= 0x1FFFFF;
                    }
                    value++;
                }
                return (uint)value;
            }
        }

        /// <summary>
        /// 200 × 230400 / 1000 = 46080 steps, the distance covered in one monitoring period at
        /// maximum speed.
        /// </summary>
        private int UpperPositionRunUpMargin
        {
            get
            {
                // Let the user run for 200 ms at the motor maximum speed
                return (int)(MonitoringThreadPeriod * MaximumSpeedAcceptable / 1000.0f);
            }
        }
    }
        #endregion
}
