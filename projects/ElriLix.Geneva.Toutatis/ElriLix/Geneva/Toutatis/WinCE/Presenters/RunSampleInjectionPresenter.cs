/*
 * Shows live regulation readings while a titration run waits for the sample to be injected, and
 * passes the user's pause or continue choice to the analysis sequencer. The constructor takes the
 * sequencer's current operation worker, which must be an ITitrationWorker. InitializePresentation
 * subscribes to the worker's KFRegulationUpdated event and TerminatePresentation unsubscribes.
 * Each update is posted to the view's synchronization context and written to the drift,
 * temperature and elapsed-time fields, and the _isTerminated flag stops updates once the page is
 * torn down.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

using ElriLix.Geneva.Toutatis.WinCE.Data.Properties;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    ///   RunSampleInjection presenter.
    /// </summary>
    public class RunSampleInjectionPresenter : Presenter<IRunSampleInjectionView>
    {
        #region RunSampleInjectionPresenter Members
        #region Variables

        private readonly RunContext _context;
        private readonly ITitrationWorker _worker;
        private readonly SystemSettings _settings;
        /// <summary>
        /// Reused for every update: each update overwrites its value in seconds and formats it as
        /// hours, minutes and seconds.
        /// </summary>
        private readonly Duration _duration;
        #endregion

        /// <summary>
        /// Set by TerminatePresentation and read by the handler both before and after posting,
        /// because an update can be queued before termination and run after it.
        /// </summary>
        private bool _isTerminated;
        #endregion

        /// <summary>
        /// Initializes a new instance of <see cref="RunSampleInjectionPresenter"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="context">The <see cref="RunContext"/>.</param>
        /// <param name="settings">The system settings.</param>
        /// <param name="instrument">The instrument.</param>
        public RunSampleInjectionPresenter(IRunSampleInjectionView view, RunContext context, SystemSettings settings,
            ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _context = context;
            _settings = settings;
            _duration = new Duration(0, DurationUnit.s);

            // The explicit cast throws InvalidCastException if the worker is of another type. A
            // null worker passes the cast and is rejected by the check below.
            _worker = (ITitrationWorker)context.AnalysisSequencer.CurrentOperationWorker;
            if (_worker == null)
            {
                throw new InvalidOperationException("Context's Current Operation Worker is a null reference");
            }
        }

        /// <summary>
        /// Initializes the presentation.
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);

            // Home is disabled while the page waits for injection.
            HomeButtonState = false;

            if (_context.AnalysisSequencer is SampleAnalysisSequencer)
            {
                View.Text = _context.Application.Name;
                View.SetTitleIcon(TitleIcon.Sample);
            }
            else if (_context.AnalysisSequencer is TitrantCalibrationSequencer)
            {
                View.Text = Properties.Resources.TitrantCalibration;
                View.SetTitleIcon(TitleIcon.VolumetricSyringe);
            }

            // Drift and temperature stay empty until the first regulation update arrives.
            View.CellDrift = string.Empty;
            View.Temperature = string.Empty;
            View.Amount = _context.Solution.Amount.ToString();

            // Subscribed here and removed in TerminatePresentation, so the handler only runs while
            // the page is shown.
            _worker.KFRegulationUpdated += KFRegulationUpdateHandler;

            Instrument.Player.PlaySound(SoundId.Information);
        }

        /// <summary>
        /// Terminates the presentation.
        /// </summary>
        protected override void TerminatePresentation()
        {
            // The flag is set before unsubscribing so that updates already posted but not yet run
            // are dropped.
            _isTerminated = true;
            _worker.KFRegulationUpdated -= KFRegulationUpdateHandler;
            base.TerminatePresentation();
        }

        private void KFRegulationUpdateHandler(object sender, KFRegulationUpdatedEventArgs eventArgs)
        {
            if (_isTerminated)
            {
                return;
            }

            // The event may be raised off the UI thread, so view changes are marshalled through
            // the view's SynchronizationContext, with the regulation information passed as the
            // state object.
            View.SynchronizationContext.Post(o =>
            {
                if (_isTerminated)
                {
                    return;
                }

                var result = (KFRegulationInformation)o;
                try
                {
                    // A NaN drift shows the please-wait text. Otherwise the drift is rounded to a
                    // whole number, so 12.6 becomes "13 µg/min".
                    View.CellDrift = double.IsNaN(result.CellDrift)
                        ? Properties.Resources.PleaseWait
                        : string.Format(CultureInfo.CurrentCulture, "{0:0} {1}", result.CellDrift, "µg/min");

                    // Temperature arrives in Celsius and is converted to the unit set in the
                    // system settings.
                    View.Temperature = new Celsius(result.Temperature).ToString(_settings.TemperatureUnit);

                    _duration.Value = result.Time;
                    View.ElapsedTime = _duration.ToHourMinSecond();
                }
                catch (ObjectDisposedException)
                { /* This can happen when application is thrown away before the event has been raised */}
            }, eventArgs.RegulationInformation);
        }

        /// <summary>
        /// When overridden in a derived class, updates the state buttons.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            // Offers Pause and a combined Right|Ok button, and these exact values are the cases
            // handled below.
            View.SetButtonsState(ButtonState.Pause, 0,
                                      ButtonState.Right | ButtonState.Ok);
        }

        /// <summary>
        /// Acts upon a selected button.
        /// </summary>
        /// <param name="buttonState">State of the button.</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Pause:
                    // Pause stops the sequencer's current operation.
                    _context.AnalysisSequencer.StopCurrentOperation();
                    break;

                // Right|Ok sends UserChoice.Next to the sequencer as a foreground choice. Any
                // button not listed here is ignored rather than passed to a base handler.
                case ButtonState.Right | ButtonState.Ok:
                    _context.AnalysisSequencer.SetForegroundUserChoice(UserChoice.Next);
                    break;
            }
        }
    }
}
