/*
 * Runs pumps by hand from the maintenance menu. The user cycles through each installed pump plus
 * an extra "all pumps" entry, and the elapsed run time is shown. The pump is chosen by
 * _indexOfActivePump, which runs from 0 to the pump count, and the value equal to the count means
 * all pumps at once. The Run button starts or stops the pump according to the view's current
 * command. A one-second threading timer counts _seconds and pushes it to the view on the UI
 * thread. Switching pump, closing or going home first stops any running pump and its timer through
 * the _started flag.
 */
using System;
using System.Globalization;
using System.Threading;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using Resources = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class ManualPumpActivationPresenter : Presenter<IManualPumpActivationView>
    {
        private readonly IPumpsContainer _pumpsContainer;
        /// <summary>
        /// Exists only while a pump runs. StartTimer and StopTimer create it and dispose of it.
        /// </summary>
        private Timer _runningTimer;
        private bool _started;
        private int _seconds;
        /// <summary>
        /// Running from 0 to _pumpsContainer.Count inclusive, the top value selects every pump and
        /// the lower values index InstalledPumps.
        /// </summary>
        private int _indexOfActivePump;

        public ManualPumpActivationPresenter(IManualPumpActivationView view, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            string msg = string.Format(CultureInfo.InvariantCulture, "{0}", this);

            Logger.Log(LoggerSeverity.Information, msg, "CTOR");

            if (instrument.PumpsContainer == null)
            {
                throw new ArgumentNullException("pumpContainer");
            }

            _pumpsContainer = instrument.PumpsContainer;
        }

        protected override void InitializePresentation()
        {
            HomeButtonState = true;
            View.Text = Resources.Maintenance_PumpActivation;
            View.SetTitleIcon(TitleIcon.Maintenance);
            View.ArrowDownBlackVisible = false;
            View.ArrowDownWhiteVisible = true;
            View.ArrowUpBlackVisible = false;
            View.ArrowUpWhiteVisible = true;
            View.ElapsedTime = new TimeSpan(0, 0, _seconds);
            // With one pump the Previous button is hidden, so the selection stays on index 0.
            View.WithMultiplePumps = _pumpsContainer.Count > 1;
            View.ActiveMessage = ActiveMessage;
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Close, ButtonState.UpDown, View.WithMultiplePumps ? ButtonState.Previous : ButtonState.None);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Previous:
                    // A running pump is stopped before the index changes, because StopPump uses
                    // the index to pick which pump to stop.
                    if (_started)
                    {
                        StopPump();
                        StopTimer();
                        _started = false;
                    }

                    // With two pumps the index goes 0, 1, 2 (all pumps), then 3, which is greater
                    // than 2, so it wraps to 0.
                    _indexOfActivePump++;
                    if (_indexOfActivePump > _pumpsContainer.Count)
                    {
                        _indexOfActivePump = 0;
                    }

                    // The assignment inside the call resets the counter as well as the shown time.
                    View.ElapsedTime = new TimeSpan(0, 0, _seconds = 0);
                    View.ActiveMessage = ActiveMessage;
                    View.ArrowDownBlackVisible = false;
                    View.ArrowDownWhiteVisible = true;
                    View.ArrowUpBlackVisible = false;
                    View.ArrowUpWhiteVisible = true;
                    break;
                case ButtonState.Close:
                case ButtonState.Abort:
                case ButtonState.Cancel:
                    StopProcedure();
                    OnNavigationRequested(NavigationMode.Back, NavigationProfile.None);
                    break;

                case ButtonState.Run:
                    if (View.Command == PumpCommand.Start)
                    {
                        // A second Start while running is ignored, so only one pump start and one
                        // timer happen per run.
                        if (!_started)
                        {
                            StartPump();
                            StartTimer();
                            View.ElapsedTime = new TimeSpan(0, 0, _seconds = 0);
                            View.ArrowUpBlackVisible = false;
                            View.ArrowUpWhiteVisible = true;
                            View.ArrowDownBlackVisible = true;
                            View.ArrowDownWhiteVisible = false;
                            _started = true;
                        }
                    }
                    else if (View.Command == PumpCommand.Stop)
                    {
                        // The up arrow is shown black at once and turned back to white by the
                        // posted delegate after a 250 ms sleep, which gives a short visual cue
                        // that the pump stopped.
                        View.ArrowUpBlackVisible = true;
                        View.ArrowUpWhiteVisible = false;
                        View.ArrowDownBlackVisible = false;
                        View.ArrowDownWhiteVisible = true;
                        StopPump();
                        StopTimer();
                        View.SynchronizationContext.Post(() =>
                            {
                                Thread.Sleep(250);
                                View.ArrowUpBlackVisible = false;
                                View.ArrowUpWhiteVisible = true;
                            });
                        // Resetting the command means a repeated Run press does nothing until the
                        // view sets a new command.
                        View.Command = PumpCommand.None;
                        _started = false;
                    }

                    break;

                case ButtonState.Home:
                    StopProcedure();
                    base.ProcessButtonSelected(buttonState);
                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        /// <summary>
        /// Close, Abort, Cancel and Home all go through here, so leaving the screen never leaves a
        /// pump running that this presenter started.
        /// </summary>
        private void StopProcedure()
        {
            if (_started)
            {
                StopPump();
                StopTimer();
                _started = false;
            }
        }

        private void StartPump()
        {
            // The index equal to the count is the "all pumps" entry, so that one call replaces the
            // per-pump call.
            if (_indexOfActivePump == _pumpsContainer.Count)
            {
                _pumpsContainer.StartAllPumps();
            }
            else
            {
                _pumpsContainer.StartPump(_pumpsContainer.InstalledPumps[_indexOfActivePump]);
            }
        }

        private void StartTimer()
        {
            if (_runningTimer == null)
            {
                // The first tick comes one second after start and then one every second. The null
                // check means a running timer is never doubled.
                _runningTimer = new Timer(OneSecondTimerCallback, null, 1000, 1000);
            }
        }

        private void StopPump()
        {
            if (_indexOfActivePump == _pumpsContainer.Count)
            {
                _pumpsContainer.StopAllPumps();
            }
            else
            {
                _pumpsContainer.StopPump(_pumpsContainer.InstalledPumps[_indexOfActivePump]);
            }
        }

        private void StopTimer()
        {
            if (_runningTimer != null)
            {
                _runningTimer.Dispose();
                _runningTimer = null;
            }
        }

        private void OneSecondTimerCallback(object state)
        {
            _seconds++;
            // The callback runs on a timer thread, so the view is updated through Send on its
            // synchronization context, and the callback waits until the UI thread has applied it.
            View.SynchronizationContext.Send(() => View.ElapsedTime = new TimeSpan(0, 0, _seconds));
        }

        private string ActiveMessage
        {
            get
            {
                // Uses the same "index equal to count" rule as StartPump and StopPump to label the
                // selection.
                string pumpDescription = _indexOfActivePump == _pumpsContainer.Count ? Resources.AllPumps
                                                                        : _pumpsContainer.InstalledPumps[_indexOfActivePump].GetDescription();

                return pumpDescription + " " + Resources.ManualActivation;
            }
        }


    }
}
