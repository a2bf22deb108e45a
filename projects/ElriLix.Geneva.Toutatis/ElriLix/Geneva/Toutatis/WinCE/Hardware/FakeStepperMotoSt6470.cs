using System;
using System.Threading;
using ElriLix.Geneva.Common.Services;

namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    public class FakeStepperMotoSt6470 : IStepperMotor
    {
        public bool FaultyMoveDownUntilSwitchResult { get; set; }

        private readonly object _runLock = new object();

        private int _run;

        #region Constructors

        public FakeStepperMotoSt6470()
        {
            CurrentPosition = 123456;
            FaultyMoveDownUntilSwitchResult = false;
            State = MotorState.Stopped;
        }

        private MotorState _state;

        public MotorState State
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
                if (_state != MotorState.Stopped)
                {
                    return;
                }

                var handler = MotionCompleted;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Public Members

        #region IStepperMotor  Members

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
        /// Current Position in steps
        /// </summary>
        public int CurrentPosition { get; set; }

        /// <summary>
        /// Event raised when motion is complete
        /// </summary>
        public event EventHandler MotionCompleted;

        public bool SwitchStatus { get; set; }

        public int UpperPosition { get; set; }

        public bool Initialize()
        {
            return true;
        }

        /// <summary>
        /// Makes the stepper move down until the position switch is hit.
        /// </summary>
        /// <param name="speed">desired speed in steps/second</param>
        /// <returns>bool : True for success, False otherwise</returns>
        public bool MoveDownUntilSwitch(double speed)
        {
            State = MotorState.MoveDownUntilSwitchInProgress;
            CurrentPosition = -125;

            if (!FaultyMoveDownUntilSwitchResult)
            {
                ThreadPool.QueueUserWorkItem(o =>
                {
                    Thread.Sleep(1);
                    SwitchStatus = true;
                    State = MotorState.Stopped;
                });
            }

            return true;
        }

        public bool MoveUpUntilUpperPosition(double speed)
        {
            State = MotorState.MoveUpUntilUpperPositionInProgress;
            SwitchStatus = false;
            CurrentPosition = UpperPosition;

            ThreadPool.QueueUserWorkItem(o =>
                {
                    Thread.Sleep(1);
                    State = MotorState.Stopped;
                });
            return true;
        }

        /// <summary>
        /// Move up "n" steps at defined velocity
        /// </summary>
        /// <param name="steps">Steps quantity</param>
        /// <param name="speed">Desired speed in steps/second</param>
        /// <returns></returns>
        public bool MoveUp(int steps, double speed)
        {
            if (CurrentPosition + steps > UpperPosition)
            {
                return false;
            }

            State = MotorState.MoveUpInProgress;
            SwitchStatus = false;
            CurrentPosition = CurrentPosition + steps;

            ThreadPool.QueueUserWorkItem(o =>
                {
                    Thread.Sleep(1);
                    State = MotorState.Stopped;
                });
            return true;
        }

        /// <summary>
        /// Move up "n" steps at defined velocity regardless current position
        /// </summary>
        /// <param name="steps">Steps quantity</param>
        /// <param name="speed">Desired speed in steps/second</param>
        /// <returns></returns>
        public bool ForcedMoveUp(int steps, double speed)
        {
            State = MotorState.MoveUpInProgress;
            SwitchStatus = false;
            CurrentPosition = CurrentPosition + steps;

            ThreadPool.QueueUserWorkItem(o =>
            {
                Thread.Sleep(1);
                State = MotorState.Stopped;
            });
            return true;
        }

        /// <summary>
        /// Move down "n" steps at defined velocity
        /// </summary>
        /// <param name="steps">Steps quantity</param>
        /// <param name="speed">Desired speed in steps/second</param>
        /// <returns></returns>
        public bool MoveDown(int steps, double speed)
        {
            if (CurrentPosition - steps < 0)
            {
                return false;
            }

            State = MotorState.MoveDownInProgress;
            CurrentPosition = CurrentPosition - steps;

            ThreadPool.QueueUserWorkItem(o =>
            {
                Thread.Sleep(1);
                State = MotorState.Stopped;
            });
            return true;
        }

        /// <summary>
        /// Move down "n" steps at defined velocity regardless current position
        /// </summary>
        /// <param name="steps">Steps quantity</param>
        /// <param name="speed">Desired speed in steps/second</param>
        /// <returns></returns>
        public bool ForcedMoveDown(int steps, double speed)
        {
            State = MotorState.MoveDownInProgress;
            CurrentPosition = CurrentPosition - steps;

            ThreadPool.QueueUserWorkItem(o =>
            {
                Thread.Sleep(1);
                State = MotorState.Stopped;
            });
            return true;
        }

        public bool IsRunUpNeedRefill
        {
            get { return CurrentPosition >= UpperPosition; }
        }

        /// <summary>
        /// Makes Stepper motor go up
        /// </summary>
        /// <param name="speed">desired speed in steps/second</param>
        /// <returns>bool : True for success, False otherwise</returns>
        public bool RunUp(double speed)
        {
            State = MotorState.RunUpInProgress;
            SwitchStatus = false;
            Run(speed);
            return true;
        }

        /// <summary>
        /// Makes Stepper motor go down
        /// </summary>
        /// <param name="speed">desired speed in steps/second</param>
        /// <returns>bool : True for success, False otherwise</returns>
        public bool RunDown(double speed)
        {
            State = MotorState.RunDownInProgress;
            Run(-speed);
            return true;
        }

        /// <summary>
        /// Soft Stop. Full steps. Motor goes on stopping supposing constant speed
        /// Has to be followed by a regular stop (Move, GoToPos, Stop)
        /// </summary>
        /// <returns>bool : True for success, False otherwise</returns>
        public bool StopSoft()
        {
            EndRun();
            ThreadPool.QueueUserWorkItem(o =>
            {
                Thread.Sleep(1);
                State = MotorState.Stopped;
            });
            return true;
        }

        /// <summary>
        /// Hard Stop. The motor ceases its activity abruptly
        /// Has to be followed by a regular stop (Move, GoToPos, Stop)
        /// </summary>
        /// <returns>bool : True for success, False otherwise</returns>
        public bool StopHard()
        {
            EndRun();
            ThreadPool.QueueUserWorkItem(o =>
            {
                Thread.Sleep(1);
                State = MotorState.Stopped;
            });
            return true;
        }

        /// <summary>
        /// Resets the stepper indexer counter
        /// </summary>
        /// <returns>bool : True for success, False otherwise</returns>
        public bool ResetCurrentPosition()
        {
            CurrentPosition = 0;
            return true;
        }

        /// <summary>
        /// Returns the motor position values along with the timestamp,
        /// as got when data was retrieved from the onboard driver.
        /// </summary>
        /// <param name="currentPosition">If return status is true,
        ///                               this variable holds the motor current position and timestamp; return status will indicate the success of the method.</param>
        /// <returns>bool : True for success, False otherwise</returns>
        public bool GetTimeStampedCurrentPosition(MotorTimeStampedPosition currentPosition)
        {
            if (currentPosition == null)
            {
                throw new ArgumentNullException("currentPosition", "Current position is null");
            }
                    
            currentPosition.Position = CurrentPosition;
            currentPosition.TickCount = Environment.TickCount;

            return true;
        }

        #endregion

        #endregion

        /// <summary>
        /// The position follows the speed (steps/second, negative down) while the motor runs, as the driver's counter
        /// does: until a stop or another run, or until the syringe's bottom or top, where the motor stops.
        /// </summary>
        private void Run(double speed)
        {
            int run, start, tick = Environment.TickCount;
            lock (_runLock)
            {
                run = ++_run;
                start = CurrentPosition;
            }

            ThreadPool.QueueUserWorkItem(o =>
            {
                bool atEnd = false;
                while (!atEnd)
                {
                    Thread.Sleep(10);
                    lock (_runLock)
                    {
                        if (run != _run)
                        {
                            return;
                        }

                        double position = start + (speed * (Environment.TickCount - tick) / 1000);
                        CurrentPosition = (int)Math.Max(0, Math.Min(UpperPosition, position));
                        atEnd = position <= 0 || position >= UpperPosition;
                    }
                }

                State = MotorState.Stopped;
            });
        }

        private void EndRun()
        {
            lock (_runLock)
            {
                _run++;
            }
        }
    }
}
