/*
 * Shows a running measurement step of an analysis: it subscribes to the sequencer's current
 * measurement worker and turns each measurement set into displayed values, stability, status and
 * warnings. The constructor hooks MeasureReceived and computes the replicate number and the
 * maximum duration; TerminatePresentation unhooks it, so the two must stay paired. Measurement
 * events are marshalled onto the view's synchronization context before the view is touched, and a
 * sound is played once a measure reports Stable. The buttons stop, skip or adjust stirring through
 * the sequencer and worker.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using System.Linq;
    using System.Text;
    using Business.Processes;
    using Common.Data;
    using Common.Services;
    using Data;
    using Views;
    using Properties;
    using Geneva.WinCE.Tools;

    /// <summary>
    /// The RunMeasurementPresenter class represents the presenter of a measurement
    /// It may be used to manage a measurement operation.
    /// </summary>
    public class RunMeasurementPresenter : SequencablePresenter<IRunMeasurementView>
    {
        /// <summary>
        /// Used for the sequencer (stop, skip, results) and for the run information shown at start.
        /// </summary>
        private readonly RunContext _context;
        /// <summary>
        /// Null when the current operation worker does not implement IMeasurementWorker.
        /// </summary>
        private readonly IMeasurementWorker _methodWorker;
        private readonly SystemSettings _settings;
        private readonly string _warningTemperatureMessage;
        private readonly string _warningMeasureMessage;
        /// <summary>
        /// Shown next to the elapsed time as the upper bound of the measurement.
        /// </summary>
        private readonly TimeSpan _maximumDuration;

        /// <summary>
        /// Initializes a new instance of the RunMeasurementPresenter class.
        /// </summary>
        /// <param name="view">A reference to the RunMeasurementPresenter view</param>
        /// <param name="context">The current RunContext</param>
        /// <param name="settings">The system settings</param>
        /// <param name="instrument">A reference to the instrument</param>
        public RunMeasurementPresenter(
            IRunMeasurementView view,
            RunContext context,
            SystemSettings settings,
            ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            // A measurement screen cannot work without an operation in progress, so construction
            // fails early.
            if (context.AnalysisSequencer.CurrentOperationWorker == null)
            {
                throw new InvalidOperationException("Context's Current Operation Worker is a null reference");
            }

            this._context = context;
            int maximumTimeStabilityCriteria = 0;
            // The 'as' cast leaves _methodWorker null for other worker types, in which case
            // stirring, the measure subscription and the maximum time are all skipped and the
            // maximum duration stays zero.
            this._methodWorker = this._context.AnalysisSequencer.CurrentOperationWorker as IMeasurementWorker;
            if (this._methodWorker != null)
            {
                this.View.StirringSpeedPercent = this._methodWorker.StirrerSpeed;
                this._methodWorker.MeasureReceived += this.MeasureReceivedHandler;

                // Get the maximum time
                maximumTimeStabilityCriteria = this._methodWorker.MaximumTimeStabilityCriteria;
            }

            // The displayed number is the next replicate: with a final result and 0 replicates, 0
            // is raised to 1 and the view shows 2; with 3 replicates it shows 4. Without a final
            // result the view keeps its own default.
            if (this._context.AnalysisSequencer.Result.AnalysisResults.Final != null)
            {
                int replicateNumber = this._context.AnalysisSequencer.Result.AnalysisResults.Replicates.Count();
                if (replicateNumber == 0)
                {
                    replicateNumber = 1;
                }

                this.View.ReplicateNumber = replicateNumber + 1;
            }

            this._settings = settings;
            this._warningMeasureMessage = Properties.Resources.MeasureOutOfRange;
            this._warningTemperatureMessage = Properties.Resources.TemperatureOutOfRange;
            // The stability criterion is taken as seconds, for example 120 gives a two-minute
            // maximum.
            this._maximumDuration = new TimeSpan(0, 0, maximumTimeStabilityCriteria);
        }

        /// <summary>
        /// Initializes/Setups the presenter
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);

            // Home is disabled while measuring; a Home press is also ignored in
            // ProcessButtonSelected.
            this.HomeButtonState = false;

            this.SetRunformations(this._context);

            this.View.Status = Resources.MeasurementInProgress;
            // Placeholder values are shown until the first measurement set arrives.
            this.View.CreateResult("---", null, "---", default(TimeSpan), default(TimeSpan), StatusIndicator.Clear);
        }

        /// <summary>
        /// Terminates/End the presenter
        /// </summary>
        protected override void TerminatePresentation()
        {
            // Removes the handler added in the constructor so a finished screen no longer receives
            // updates from the worker.
            this._methodWorker.MeasureReceived -= this.MeasureReceivedHandler;
            this.View.DeleteResult();

            base.TerminatePresentation();
        }

        /// <summary>
        /// Update the current buttons state of the view
        /// </summary>
        protected override void UpdateButtonsState()
        {
            this.View.SetButtonsState(ButtonState.Stop, ButtonState.Adjust, ButtonState.Skip);
        }

        /// <summary>
        /// Process a ToutatisView clicked button
        /// </summary>
        /// <param name="buttonState">The clicked button</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Stop:
                    this._context.AnalysisSequencer.StopCurrentOperation();
                    break;
                // Home is swallowed here rather than passed to the base presenter, so it cannot
                // leave a running measurement.
                case ButtonState.Home:
                    break;
                case ButtonState.Skip:
                    this._context.AnalysisSequencer.SkipCurrentOperation();
                    break;
                case ButtonState.StirringUp:
                case ButtonState.StirringDown:
                    // The worker adjusts its speed by one step up or down and the view shows the
                    // speed it returns.
                    this.View.StirringSpeedPercent = this._methodWorker.AdjustStirrerSpeed(buttonState == ButtonState.StirringUp ? 1 : -1);
                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        /// <summary>
        /// Event statsrt handler when a measure set is received from the sequencer
        /// </summary>
        /// <param name="sender">The sequencer</param>
        /// <param name="args">The measurement set received</param>
        private void MeasureReceivedHandler(object sender, MeasurementEventArgs args)
        {
            // A measurement has been made : Update view
            MeasurementSet measure = args.Measurement;
            // Send runs the update synchronously on the view's thread, because the event comes
            // from the worker's context.
            this.View.SynchronizationContext.Send(
                o =>
                    {
                        string mainMagnitude = measure.MainMagnitude.ToString();
                        // For a conductivity main value no secondary measure is shown.
                        string secondaryMeasure = measure.MainMagnitude is Conductivity
                            ? string.Empty
                            : measure.GetSecondaryMeasure();

                        // Update stability
                        this.View.StabilityPercent = measure.StabilityPercent;

                        // Warning
                        string warning = this.GetWarningMessage(args);
                        this.View.Warning = warning;

                        // Status
                        StatusIndicator indicator;
                        string statusMessage;
                        // Measuring and Stable show Clear unless a warning text exists, then
                        // Warning; any other status shows Max with the unstable message, whatever
                        // the warnings.
                        switch (measure.StabilityStatus)
                        {
                            case MeasureStatus.Measuring:
                                indicator = warning == string.Empty ? StatusIndicator.Clear : StatusIndicator.Warning;
                                statusMessage = Resources.MeasurementInProgress;
                                break;
                            case MeasureStatus.Stable:
                                indicator = warning == string.Empty ? StatusIndicator.Clear : StatusIndicator.Warning;
                                statusMessage = Resources.MeasurementStable;
                                break;
                            default:
                                indicator = StatusIndicator.Max;
                                statusMessage = Resources.MeasurementUnstable;
                                break;
                        }

                        this.View.Status = statusMessage;

                        string temperature = measure.Temperature.ToString(this._settings.TemperatureUnit);
                        // The elapsed time is converted to milliseconds to build the TimeSpan
                        // compared against the maximum duration.
                        TimeSpan currentDuration = new TimeSpan(0, 0, 0, 0, measure.ElapsedTime.Toms());

                        this.View.UpdateResult(mainMagnitude, secondaryMeasure, temperature, currentDuration, this._maximumDuration, indicator);
                    }, null);

            // Played after the view update has completed, outside the synchronization call.
            if (measure.StabilityStatus == MeasureStatus.Stable)
            {
                // Beep only once during the measure
                this.Player.PlaySound(SoundId.Information);
            }
        }

        /// <summary>
        /// Get the warning message associated to a given measure
        /// </summary>
        /// <param name="args">The args of the received measure</param>
        /// <returns>The warning message; empty if no warning</returns>
        private string GetWarningMessage(MeasurementEventArgs args)
        {
            // Joins the two warnings with ", " when both apply, for example the measure text then
            // the temperature text; an empty result means no warning and keeps the indicator
            // Clear.
            StringBuilder builder = new StringBuilder();
            MeasurementSet measure = args.Measurement;
            if (measure.MeasureOutOfRange)
            {
                builder.Append(this._warningMeasureMessage);
            }

            if (measure.TemperatureOutOfRange)
            {
                if (builder.Length > 0)
                {
                    builder.Append(", ");
                }

                builder.Append(this._warningTemperatureMessage);
            }

            return builder.ToString();
        }
    }
}
