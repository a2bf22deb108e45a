namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using System.Threading;
    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Views;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// CellManagementPresenter
    /// </summary>
    public class CellManagementPresenter : SequencablePresenter<ICellManagementView>
    {
        /// <summary>
        /// Max timeout when pumping to fill the cell
        /// </summary>
        private const int MaximumSecurityTimeFillCell = 17;

        /// <summary>
        /// Max timeout when pumping to empty the cell
        /// </summary>
        private const int MaximumSecurityTimeEmptyCell = 60;

        /// <summary>
        /// The Pumping State
        /// </summary>
        private PumpingState _pumpState;

        /// <summary>
        /// Indicates if the stirrer is stirring or not
        /// </summary>
        private bool _stirring;

        /// <summary>
        /// Indicates if the pump is running or not
        /// </summary>
        private bool _pumping;

        /// <summary>
        /// The stirrer speed
        /// </summary>
        private readonly int _stirrerSpeed;

        /// <summary>
        /// The Stirrer
        /// </summary>
        private readonly IStirrer _stirrer;

        /// <summary>
        /// The pumps container
        /// </summary>
        private readonly IPumpsContainer _pumpsContainer;

        /// <summary>
        /// The active pump
        /// </summary>
        private PumpId _activePump;

        /// <summary>
        /// The current analysis context
        /// </summary>
        private readonly RunContext _context;

        /// <summary>
        /// The overflow manager
        /// </summary>
        private readonly CellOverflowManager _overflowManager;

        /// <summary>
        /// The pumping timer
        /// </summary>
        private readonly Timer _pumpingTimer;

        /// <summary>
        /// Seconds remaining, before an auto stop prevents overflowing the cell
        /// </summary>
        private int _seconds;

        /// <summary>
        /// Initializes a new instance of the <see cref="CellManagementPresenter"/> class.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// A required dependency was null.
        /// </exception>
        /// <param name="view">The view</param>
        /// <param name="context">The analysis context</param>
        /// <param name="overflowManager">The cell overflow manager</param>
        /// <param name="instrument">The Instrument</param>
        /// <param name="settings">The SystemSettings</param>
        public CellManagementPresenter(ICellManagementView view, RunContext context, CellOverflowManager overflowManager, ToutatisInstrument instrument, SystemSettings settings)
            : base(view, context.AnalysisSequencer, instrument)
        {
            if (instrument.PumpsContainer == null)
            {
                throw new ArgumentNullException("instrument", "The PumpsContainer property is a null reference");
            }

            _pumpsContainer = instrument.PumpsContainer;

            if (instrument.Stirrer == null)
            {
                throw new ArgumentNullException("instrument", "The Stirrer property is a null reference");
            }

            _stirrer = instrument.Stirrer;

            if (overflowManager == null)
            {
                throw new ArgumentNullException("overflowManager");
            }

            _overflowManager = overflowManager;

            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            _stirrerSpeed = settings.CurrentStirring;

            _context = context;
            _pumpState = PumpingState.Idle;
            _pumpingTimer = new Timer(SecurityPumpingTimerProcess, null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Initializes a presentation.
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Debug, "NAV", "{0}.InitializePresentation", this);
            HomeButtonState = _context.AnalysisSequencer == null;
            View.SetTitleIcon(TitleIcon.Cell);
            View.ArrowsLeftVisible = false;
            View.ArrowsUpVisible = false;
            View.ArrowsRightVisible = false;
            View.ArrowsDownVisible = false;
            View.StirringSpeedPercent = 0;
            View.SecurityTime = new TimeSpan(0, 0, 0);
            View.StirringSpeedPercent = 0;
            _overflowManager.ResetDurations();
        }

        /// <summary>
        /// Updates the state of the buttons.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Menu, ButtonState.UpDownEnter, ButtonState.None);
        }

        /// <summary>
        /// Processes the button selected.
        /// </summary>
        /// <param name="buttonState">State of the button.</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            WaitCallback adjustArrows = null;
            switch (buttonState)
            {
                case ButtonState.Back:
                case ButtonState.Menu:
                case ButtonState.Clear:
                    {
                        // Cancel pumping to avoid a possible overflow
                        StopPumping();
                        _stirrer.StopStirring();
                        if (_context.AnalysisSequencer != null)
                        {
                            SetUserChoice(UserChoice.Retry);
                        }
                        else
                        {
                            base.ProcessButtonSelected(buttonState);
                        }
                    }

                    break;
                case ButtonState.Up:
                    {
                        switch (View.Command)
                        {
                            case CellManagementCommand.StartStopStirrer:
                                _stirring = !_stirring;
                                View.ArrowsDownVisible = _stirring;
                                if (_stirring)
                                {
                                    _stirrer.StartStirring(_stirrerSpeed);
                                    View.StirringSpeedPercent = _stirrerSpeed;
                                }
                                else
                                {
                                    _stirrer.StopStirring();
                                    View.StirringSpeedPercent = 0;
                                }

                                break;
                            case CellManagementCommand.StartFillingCell:
                                {
                                    if (_pumpState == PumpingState.Filling)
                                    {
                                        return;
                                    }

                                    if (_pumpState == PumpingState.Emptying)
                                    {
                                        StopPumping();
                                    }

                                    _pumpState = PumpingState.Filling;
                                    StartPump(PumpId.One);
                                    break;
                                }

                            case CellManagementCommand.StartEmptyingCell:
                                {
                                    if (_pumpState == PumpingState.Emptying)
                                    {
                                        return;
                                    }

                                    if (_pumpState == PumpingState.Filling)
                                    {
                                        StopPumping();
                                    }

                                    _pumpState = PumpingState.Emptying;
                                    StartPump(PumpId.Two);
                                    break;
                                }

                            case CellManagementCommand.StopPump:
                                {
                                    if (_pumpState == PumpingState.Idle)
                                    {
                                        return;
                                    }

                                    StopPumping();
                                    View.SecurityTime = new TimeSpan(0, 0, 0);
                                    View.ArrowsLeftVisible = false;
                                    View.ArrowsUpVisible = true;
                                    View.ArrowsRightVisible = false;
                                    if (adjustArrows == null)
                                    {
                                        adjustArrows = obj =>
                                        {
                                            Thread.Sleep(500);
                                            View.SynchronizationContext.Send(() => View.ArrowsUpVisible = false);
                                        };
                                    }

                                    ThreadPool.QueueUserWorkItem(adjustArrows);

                                    break;
                                }

                            default:
                            {
                                break;
                            }
                        }

                        break;
                    }

                case ButtonState.Continue:
                    {
                        // Stop the stirrer and pump
                        StopPumping();
                        _stirrer.StopStirring();
                        base.ProcessButtonSelected(buttonState);
                        break;
                    }

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        /// <summary>
        /// Stops the pumping.
        /// </summary>
        private void StopPumping()
        {
            if (_pumpingTimer != null)
            {
                _pumpingTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }

            if (_pumping)
            {
                _pumpsContainer.StopPump(_activePump);
                _pumping = false;
            }

            if (_activePump == PumpId.One)
            {
                _overflowManager.FillingStopped();
            }
            else
            {
                _overflowManager.EmptyingStopped();
            }

            _pumpState = PumpingState.Idle;
        }

        /// <summary>
        /// Starts the pump
        /// </summary>
        /// <param name="id">Pump ID</param>
        private void StartPump(PumpId id)
        {
            _activePump = id;
            _pumpsContainer.StartPump(id);
            _pumping = true;
            if (id == PumpId.One)
            {
                _overflowManager.FillingStarted();
            }
            else
            {
                _overflowManager.EmptyingStarted();
            }

            View.ArrowsUpVisible = false;
            View.ArrowsRightVisible = id == PumpId.Two;
            View.ArrowsLeftVisible = id == PumpId.One;
            _seconds = id == PumpId.One ? MaximumSecurityTimeFillCell : MaximumSecurityTimeEmptyCell;
            View.SecurityTime = new TimeSpan(0, 0, _seconds);
            _pumpingTimer.Change(1000, 1000);
        }

        /// <summary>
        /// Fired once a second while the pump is running, to make sure the pump will be stopped before the
        /// overflow cell gets full
        /// </summary>
        /// <param name="o">The timer state.</param>
        private void SecurityPumpingTimerProcess(object o)
        {
            View.SynchronizationContext.Send(() =>
            {
                if (!_pumping)
                {
                    return;
                }

                _seconds--;
                if (_seconds <= 0)
                {
                    _seconds = 0;
                    _pumpingTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    StopPumping();
                    View.ArrowsLeftVisible = false;
                    View.ArrowsRightVisible = false;
                }

                View.SecurityTime = new TimeSpan(0, 0, _seconds);
            });
        }

        /// <summary>
        /// Indicates the direction in which the pump runs
        /// </summary>
        private enum PumpingState
        {
            /// <summary>
            /// Pump is idle
            /// </summary>
            Idle,

            /// <summary>
            /// Pump is used to fill the cell
            /// </summary>
            Filling,

            /// <summary>
            /// Pump is used to empty the cell
            /// </summary>
            Emptying
        }
    }
}
