/*
 * Runs a timed electrode-cleaning cycle on a background thread. InitializePresentation starts
 * ActionToDo, which calls InitialAction to start the stirrer, impose a continuous voltage and set
 * a 300 s duration. It then polls every 100 ms, refreshing the countdown whenever its seconds
 * value changes, and calls RepetitiveAction, which alternates the voltage between +450 and -450.
 * When time runs out, FinalAction navigates on through the view's synchronization context. Cancel
 * pauses the loop and removes the signal. Confirming sets _aborted so the thread exits; declining
 * resumes with the time that was left. TerminatePresentation restores and saves the stirring
 * setting, removes the signal and stops the stirrer.
 */
using System;
using System.Globalization;
using System.Threading;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class CleanElectrodeInAcidPresenter : Presenter<ICleanElectrodeView>
    {
        /// <summary>
        /// Seconds; ActionToDo splits it with /60 and %60, so 300 becomes 5 minutes 0 seconds.
        /// </summary>
        private const int StepTime = 300;
        private readonly ISystemSettingsProvider _settingsProvider;
        /// <summary>
        /// Number of RepetitiveAction calls between voltage flips; with the 100 ms sleep per pass,
        /// a flip comes roughly every 600 ms.
        /// </summary>
        private const int Period = 6;
        private int _period;
        /// <summary>
        /// Written on the UI thread in ProcessButtonSelected and read by the worker loop to pause
        /// the countdown.
        /// </summary>
        private bool _userBreak;
        private volatile bool _aborted;
        private DateTime _finalTime;
        private TimeSpan _remainingTime;
        /// <summary>
        /// Starts false, so the first voltage imposed is MinimumVoltage.
        /// </summary>
        private bool _toggleImposedValue;
        private readonly ISmartProbe _ptptProbe;
        private const int MaximumVoltage = 450;
        private const int MinimumVoltage = -450;
        /// <summary>
        /// Read once from settings here and written back in TerminatePresentation, so speed changes
        /// made with the stirring buttons reach the stirrer but not the saved setting.
        /// </summary>
        private readonly int _stirrerSpeed;
        private readonly string _className;
        private readonly IStirrer _stirrer;
        /// <summary>
        /// Compared with the Seconds component (0–59), not with total seconds, so the display is
        /// only refreshed when the seconds value changes.
        /// </summary>
        private int _lastSeconds;

        public CleanElectrodeInAcidPresenter(ICleanElectrodeView view, CleaningElectrodeData cleaningElectrodeArguments,
                                             ISystemSettingsProvider settingsProvider,
                                             ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _className = GetType().Name;
            // The 'as' cast turns any probe that is not an ISmartProbe into null, which is then
            // thrown on.
            _ptptProbe = cleaningElectrodeArguments.SelectedSmartProbe as ISmartProbe;
            if (_ptptProbe == null)
                throw new NullReferenceException("ptptProbe is a null reference.");

            if (settingsProvider == null)
            {
                throw new ArgumentNullException("settingsProvider");
            }
            _settingsProvider = settingsProvider;
            _stirrerSpeed = _settingsProvider.CurrentSettings.CurrentStirring;
            _stirrer = instrument.Stirrer;
            _lastSeconds = 0;
        }

        protected virtual void DisplayAdditionalInformation()
        {
            View.AdditionalInformationLine = Resources.CleanPtPtInDilute;
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Debug, string.Format(CultureInfo.InvariantCulture, "{0}.InitializePresentation", _className), "NAV");
            HomeButtonState = false;
            View.Text = Resources.CleanPtPtElectrode;
            View.SetTitleIcon(TitleIcon.Acid);
            View.CreateRemainingTime(Resources.CleanPtPtRemainingTime);

            View.StirringSpeedPercent = _stirrerSpeed;

            DisplayAdditionalInformation();
            // A background thread does not keep the process alive, and below-normal priority keeps
            // the polling loop behind UI work.
            var thread = new Thread(ActionToDo) { Name = "Probe Clean Action", IsBackground = true, Priority = ThreadPriority.BelowNormal };
            thread.Start();
        }

        protected override void TerminatePresentation()
        {
            _settingsProvider.CurrentSettings.CurrentStirring = _stirrerSpeed;
            _settingsProvider.Save();
            _ptptProbe.SetPtPtWorkingMode(PtPtWorkingMode.NoImposedSignal);
            StopStirring();
            View.Terminate();
        }

        protected void StartStirring()
        {
            _stirrer.StartStirring(_stirrerSpeed);
        }

        protected void StopStirring()
        {
            _stirrer.StopStirring();
        }

        /// <summary>
        /// ActionToDo reads this right after InitialAction, so an override of InitialAction must
        /// set it or the countdown length is zero.
        /// </summary>
        protected int DurationStep { private get; set; }

        protected virtual void InitialAction()
        {
            StartStirring();
            _ptptProbe.SetPtPtWorkingMode(PtPtWorkingMode.ContinuousImposedVoltage);
            SetImposedVoltage();
            DurationStep = StepTime;
        }

        private void SetImposedVoltage()
        {
            _ptptProbe.SetPtPtImposedVoltageValue(_toggleImposedValue ? MaximumVoltage : MinimumVoltage);
        }

        protected virtual void RepetitiveAction()
        {
            // With Period 6, calls one to five only count; the sixth resets the counter, flips the
            // sign and sends the new voltage.
            if (++_period == Period)
            {
                _period = 0;
                _toggleImposedValue = !_toggleImposedValue;
                SetImposedVoltage();
            }
        }

        protected virtual void FinalAction()
        {
            // Send blocks the worker until the UI thread has run the navigation.
            View.SynchronizationContext.Send(() => OnNavigationRequested(NavigationMode.Continue, NavigationProfile.CleanPtPtStep4));
        }

        private void ActionToDo()
        {
            InitialAction();
            // For DurationStep 300 this adds TimeSpan(0, 5, 0) to the current time.
            _finalTime = DateTime.Now + new TimeSpan(0, DurationStep / 60, DurationStep % 60);
            _remainingTime = new TimeSpan();
            _userBreak = false;
            while (true)
            {
                if (!_userBreak)
                {
                    _remainingTime = _finalTime - DateTime.Now;
                    // For example, with 4:59.8 remaining, Seconds is 59; the view is refreshed
                    // only when this differs from the last value shown.
                    if (_lastSeconds != _remainingTime.Seconds)
                    {
                        View.SynchronizationContext.Send(() => View.UpdateRemainingTime(_remainingTime));
                        _lastSeconds = _remainingTime.Seconds;
                    }
                    // The loop exits only after the remaining time goes negative, which leads to
                    // FinalAction.
                    if (_remainingTime.TotalSeconds < 0)
                        break;

                    Thread.Sleep(100);
                    RepetitiveAction();
                }
                else
                {
                    // While paused, the loop just sleeps; once the user confirms the cancel, it
                    // returns without reaching FinalAction.
                    if (_aborted)
                        return;
                    Thread.Sleep(100);
                }
            }
            FinalAction();
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Cancel, ButtonState.Stirring, ButtonState.Invalid);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.StirringIncrease:
                case ButtonState.StirringDecrease:
                    // AdjustStirrerSpeed returns the resulting speed percent, which is shown
                    // directly.
                    View.StirringSpeedPercent = _stirrer.AdjustStirrerSpeed(buttonState == ButtonState.StirringIncrease ? 1 : -1);
                    break;
                case ButtonState.Cancel:
                    _userBreak = true;
                    // The signal is removed at once, before the user answers; the worker stops
                    // counting because _userBreak is already set.
                    _ptptProbe.SetPtPtWorkingMode(PtPtWorkingMode.NoImposedSignal);
                    View.ShowUserMessageBox(Resources.CleanPtPtCancel, UserMessageBoxType.Question, state =>
                    {
                        if (state == ButtonState.Yes)
                        {
                            // Set before navigating so the paused worker thread returns on its
                            // next pass.
                            _aborted = true;
                            OnNavigationRequested(NavigationMode.Previous);
                        }
                        else
                        {
                            // Rebasing the end time on the remaining time frozen at the pause
                            // keeps the pause out of the countdown. InitialAction then restarts
                            // stirring and re-imposes the voltage.
                            _finalTime = DateTime.Now + _remainingTime;
                            _userBreak = false;
                            InitialAction();
                        }
                    });
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
