/*
 * Drives the screen shown while a stirring operation of an analysis sequence runs. The constructor
 * takes the sequencer's current operation worker from the run context and requires it to be an
 * IStirringWorker. Initialization fills the view with the worker's message, duration and stirrer
 * speed, then subscribes to the worker's MeasureReceived event, and each measurement refreshes the
 * remaining-time box and three information lines through the view's synchronization context.
 * Termination unsubscribes before the boxes are deleted. Stop and Skip go to the sequencer, the
 * stirring buttons step the stirrer speed, and other buttons fall through to the base presenter.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using System.Linq;
    using Business.Processes;
    using Data;
    using Views;
    using Common.Data;
    using WinCE;
    using ElriLix.Geneva.WinCE.Tools;
    using Presenters.Properties;

    /// <summary>
    /// RunStirringPresenter class
    /// </summary>
    public class RunStirringPresenter : SequencablePresenter<IRunActionView>
    {
        /// <summary>
        /// Identifiers of the boxes of the run action view.
        /// </summary>
        private enum RunStandardMethodBox
        {
            /// <summary>
            /// The integer values, 0 and 1, are the box identifiers passed to CreateBoxItem and
            /// UpdateBoxItem, so reordering the members changes which box each call targets.
            /// </summary>
            MethodName,
            ElapsedTime
        }

        #region Fields
        private readonly RunContext _context;
        private readonly IStirringWorker _methodWorker;
        private readonly SystemSettings _settings;
        #endregion Fields

        #region Constructors
        /// <summary>
        ///  Initializes a new instance of the <see cref="RunStirringPresenter"/> class.
        /// </summary>
        /// <param name="view">The view</param>
        /// <param name="context">The run context</param>
        /// <param name="settings">The system settings</param>
        /// <param name="instrument">The instrument</param>
        /// <exception cref="System.ArgumentNullException">Thrown if context or settings are null</exception>
        /// <exception cref="System.ArgumentException">Thrown if the sequencer.CurrentOperationWorker is not an 'IStirringWorker'</exception>
        public RunStirringPresenter(IRunActionView view, RunContext context, SystemSettings settings, ToutatisInstrument instrument) : base(view, context.AnalysisSequencer, instrument)
        {
            // context check
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            _context = context;

            // settings check
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            _settings = settings;

            // method worker set up and check
            if (context.AnalysisSequencer.CurrentOperationWorker == null)
            {
                // Checked separately from the type test below so that a missing worker and a
                // worker of the wrong type give different errors.
                throw new InvalidOperationException("Current Operation Worker is a null reference");
            }

            // The as cast yields null when the worker is not an IStirringWorker, which the next
            // check turns into an exception.
            _methodWorker = context.AnalysisSequencer.CurrentOperationWorker as IStirringWorker;

            if (_methodWorker == null)
            {
                 throw new ArgumentException(string.Format(
                                                     "The method worker is not of expected 'IStirringWorker' type."));
            }
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Presenter entry point for initialization
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);

            HomeButtonState = false;
            View.ProgressMessage = Resources.ApplicationAnalysisInProgress;
            SetRunformations(_context);

            // The replicate number is only set when a final result exists; otherwise the view
            // keeps its current value.
            if (_context.AnalysisSequencer.Result.AnalysisResults.Final != null)
            {
                int replicateCount = _context.AnalysisSequencer.Result.AnalysisResults.Replicates.Count();
                // Zero replicates is counted as one, so 0 replicates shows 2, 1 replicate also
                // shows 2, and 3 replicates shows 4.
                if (replicateCount == 0)
                {
                    replicateCount = 1;
                }

                View.ReplicateNumber = replicateCount + 1;
            }

            View.CreateBoxItem((int)RunStandardMethodBox.MethodName, _methodWorker.Message, string.Empty);
            // Time is cast to int and used as whole seconds, so a fractional part is dropped: 45.8
            // shows 45 seconds.
            View.CreateBoxItem((int)RunStandardMethodBox.ElapsedTime, new TimeSpan(0, 0, (int)_methodWorker.Time));
            View.AdditionalInformationLine1 = string.Empty;
            View.AdditionalInformationLine2 = string.Empty;
            View.AdditionalInformationLine3 = string.Empty;
            View.StirringSpeedPercent = _methodWorker.StirrerSpeed;
            View.StirringVisible = true;

            // Must be undone in TerminatePresentation, otherwise the worker keeps calling this
            // presenter after it leaves the screen.
            _methodWorker.MeasureReceived += MeasureReceivedHandler;
        }

        /// <summary>
        /// Termination of the run stirring presenter
        /// </summary>
        protected override void TerminatePresentation()
        {
            // Unsubscribing first means no measurement handler runs while the base termination and
            // the box deletion take place.
            _methodWorker.MeasureReceived -= MeasureReceivedHandler;
            base.TerminatePresentation();
            View.DeleteBoxItems();
        }

        /// <summary>
        /// Updates the passive measurements (in black)
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="measurementEventArgs">The event arguments</param>
        private void MeasureReceivedHandler(object sender, MeasurementEventArgs measurementEventArgs)
        {
            MeasurementSet measure = measurementEventArgs.Measurement;

            View.SynchronizationContext.Send(() =>
            {
                // Remaining time is the worker duration scaled by 1000 minus the measurement's
                // elapsed value; with Time 30 and an elapsed value of 12500 this gives 17500,
                // shown as 17.5 seconds.
                int time = (int)((_methodWorker.Time * 1000) - measure.ElapsedTime.Toms());
                // Once the elapsed value passes the duration, the difference is negative and is
                // shown as zero instead.
                View.UpdateBoxItem((int)RunStandardMethodBox.ElapsedTime, TimeSpan.FromMilliseconds(time < 0 ? 0 : time));

                if (measure.MainMagnitude != null)
                {
                    View.AdditionalInformationLine1 = measure.MainMagnitude.ToString();
                }

                // Each line is only rewritten when its value is present, so a missing magnitude or
                // temperature leaves the previous text in place.
                if (measure.SecondaryMagnitude != null)
                {
                    // For a conductivity main magnitude the secondary line is blanked rather than
                    // filled from GetSecondaryMeasure.
                    if (measure.MainMagnitude is Conductivity)
                    {
                        View.AdditionalInformationLine2 = string.Empty;
                    }
                    else
                    {
                        View.AdditionalInformationLine2 = measure.GetSecondaryMeasure();
                    }
                }

                if (measure.Temperature != null)
                {
                    View.AdditionalInformationLine3 = measure.Temperature.ToString(_settings.TemperatureUnit);
                }
            });
        }

        /// <summary>
        /// Presenter method for updating button state
        /// </summary>
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Stop, ButtonState.MinMax, ButtonState.Skip);
        }

        /// <summary>
        /// Presenter method for processing button state
        /// </summary>
        /// <param name="buttonState">The selected Button</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Stop:
                   _context.AnalysisSequencer.StopCurrentOperation();
                    break;
                // Cancel is caught here on purpose so it does nothing and never reaches the base
                // handling.
                case ButtonState.Cancel:
                    break;
                case ButtonState.Skip:
                    _context.AnalysisSequencer.SkipCurrentOperation();
                    break;
                case ButtonState.StirringUp:
                case ButtonState.StirringDown:
                    // Up steps by +1 and down by -1, and the view shows the speed the worker
                    // returns rather than a locally computed one.
                    View.StirringSpeedPercent = _methodWorker.AdjustStirrerSpeed(buttonState == ButtonState.StirringUp ? 1 : -1);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
        #endregion Methods
    }
}
