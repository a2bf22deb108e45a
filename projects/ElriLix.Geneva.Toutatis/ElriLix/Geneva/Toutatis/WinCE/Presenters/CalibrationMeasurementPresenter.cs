/*
 * Shows live readings while an electrode calibration measurement runs, and lets the user end the
 * measurement or adjust the stirrer. The constructor takes the calibration sequencer and its
 * current measurement worker from the run context and subscribes to the worker's MeasureReceived
 * event. TerminatePresentation removes that subscription. Each received measurement is marshalled
 * onto the view's synchronization context. There it fills the value, temperature, elapsed time and
 * stability fields, and sets a status indicator in which warnings take priority over stability.
 * Stirrer controls appear only when the worker's stirring delay is zero, and speed changes are
 * written back into the sequencer's calibration data.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Text;
    using Geneva.Common;
    using Geneva.Common.Data;
    using Geneva.Common.Services;
    using Geneva.WinCE.Tools;
    using Business.Processes;
    using Data;
    using WinCE;
    using Properties;
    using Views;

    /// <summary>
    /// Presenter for the Calibration measurement view
    /// </summary>
    public class CalibrationMeasurementPresenter : SequencablePresenter<ICalibrationMeasurementView>
    {
        #region Fields

        private readonly bool _withStirring;
        private readonly RunContext _runContext;
        private readonly ElectrodeCalibrationSequencer _sequencer;
        private readonly IMeasurementWorker _measWorker;
        private readonly SystemSettings _settings;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationMeasurementPresenter"/> class.
        /// </summary>
        /// <param name="view">The view attached to this presenter.</param>
        /// <param name="context">The run context holding the electrode calibration sequencer (required).</param>
        /// <param name="settings">The system settings.</param>
        /// <param name="instrument">The owning instrument (required).</param>
        /// <exception cref="ArgumentNullException">
        /// Run context is not defined.
        /// </exception>
        /// <exception cref="InvalidOperationException">Sequencer is not defined.</exception>
        public CalibrationMeasurementPresenter(ICalibrationMeasurementView view, RunContext context, SystemSettings settings, ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            if (context.AnalysisSequencer == null)
            {
                throw new InvalidOperationException("Electrode calibration sequencer is null!");
            }

            _runContext = context;
            // The as cast yields null when the analysis sequencer is another type; then the worker
            // subscription, the stirring flag and the initial stirrer speed below are all skipped.
            _sequencer = _runContext.AnalysisSequencer as ElectrodeCalibrationSequencer;

            if (_sequencer != null)
            {
                if (_sequencer.CurrentOperationWorker == null)
                {
                    throw new InvalidOperationException("Current operation sequencer is null!");
                }

                _measWorker = _sequencer.CurrentOperationWorker as IMeasurementWorker;
                if (_measWorker != null)
                {
                    // This subscription is paired with the removal in TerminatePresentation, which
                    // keeps measurement updates from reaching the view once the presenter ends.
                    _measWorker.MeasureReceived += MeasureReceivedHandler;
                    // Stirring is offered only when the worker has no stirring delay; this flag
                    // controls both the stirrer visibility and whether Up/Down buttons are shown
                    // and honoured.
                    _withStirring = _measWorker.StirringDelay == 0;
                }

                // The view starts from the stirrer speed already stored in the calibration data,
                // so it matches the value later Up/Down presses adjust.
                this.View.StirringSpeedPercent = _sequencer.CalibrationData.StirrerSpeed;
            }

            _settings = settings;
        }

        #endregion

        /// <summary>
        /// Performs initialization and basic customization for the view.
        /// </summary>
        protected override void InitializePresentation()
        {
            this.Logger.Log(LoggerSeverity.Information, LoggerCategory.Navigator, "{0}.InitializePresentation", this);

            // Track state of home button
            this.HomeButtonState = false;

            // Set condition to display stirring speed setting
            this.View.StirrerVisible = _withStirring;

            // Show stability bar
            this.View.StabilityVisible = true;

            // Customize the display
            this.View.Text = Resources.ElectrodeCalibration;
            this.View.SetTitleIcon(TitleIcon.None);

            // Add the probe identification message strip 
            var electrode = (IElectrodeDescription)_runContext.MeasureProvider;
            // The direct cast throws InvalidCastException if the measure provider does not
            // implement IElectrodeDescription; the strip reads as the formatted title resource, a
            // space, then the electrode name.
            this.View.ProbeIdentification = string.Format(CultureInfo.CurrentCulture, Resources.ElectrodeTitle) +
                                        " " +
                                        electrode.Name;

            // Buffers Type
            this.View.BuffersType = _sequencer.CalibrationData.BuffersType;

            // Identification message strip
            this.View.StatusText = string.Format(
                CultureInfo.CurrentCulture,
                _sequencer.CalibrationData.BufferOrStandardInProgress,
                _sequencer.CalibrationData.CalibrationSolutionName);

            this.View.StatusIndicator = StatusIndicator.None;

            // Initialize real time measurement values area
            this.View.MeasuredValue = string.Empty;
            this.View.TemperatureValue = string.Empty;
            this.View.MeasurementAlarms = string.Empty;
            this.View.StabilityPercent = 0;

            // Maximum duration
            this.View.MaximumDuration = new TimeSpan(0, 0, _measWorker.MaximumTimeStabilityCriteria);
        }

        /// <summary>
        /// Performs last methodes before terminating.
        /// </summary>
        protected override void TerminatePresentation()
        {
            // The handler is detached before the view is terminated, so a measurement arriving
            // afterwards is not sent to a terminated view.
            _measWorker.MeasureReceived -= MeasureReceivedHandler;
            this.View.Terminate();
            base.TerminatePresentation();
        }

        /// <summary>
        /// Updates the view buttons state.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            // Start is always available to end the measurement; the Up/Down pair appears only in
            // stirring mode.
            this.View.SetButtonsState(ButtonState.Start, _withStirring ? ButtonState.UpDown : ButtonState.None, ButtonState.None);
        }

        /// <summary>
        /// Processes the user input choice.
        /// </summary>
        /// <param name="buttonState">State of the button.</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Start:
                    // Start ends the running measurement operation on the sequencer rather than
                    // navigating directly.
                    _sequencer.StopCurrentOperation();
                    break;
                case ButtonState.Up:
                case ButtonState.Down:
                    // Up/Down presses are ignored when stirring is not offered, matching the
                    // buttons hidden in UpdateButtonsState.
                    if (!_withStirring)
                    {
                        break;
                    }

                    // Up asks the worker for +1 and Down for -1; the speed the worker returns is
                    // stored back into the calibration data and shown.
                    _sequencer.CalibrationData.StirrerSpeed = _measWorker.AdjustStirrerSpeed(buttonState == ButtonState.Up ? 1 : -1);
                    this.View.StirringSpeedPercent = _sequencer.CalibrationData.StirrerSpeed;
                    break;
                // Cancel is consumed here and not passed to the base handler.
                case ButtonState.Cancel:
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        /// <summary>
        /// Measure received from the analysis sequencer.
        /// </summary>
        /// <param name="sender">Event sender (the analysis sequencer).</param>
        /// <param name="args">Event arguments containing the measurement set.</param>
        private void MeasureReceivedHandler(object sender, MeasurementEventArgs args)
        {
            // Send runs the delegate on the view's synchronization context and waits for it; the
            // measurement set travels as the state argument.
            this.View.SynchronizationContext.Send(
                o =>
                {
                    var measurement = (MeasurementSet)o;

                    // Only an exact Conductivity runtime type shows the main magnitude; otherwise
                    // the secondary magnitude is shown, or an empty string when it is null.
                    this.View.MeasuredValue = measurement.MainMagnitude.GetType() == typeof(Conductivity) ? measurement.MainMagnitude.ToString() :
                                              measurement.SecondaryMagnitude != null ? measurement.SecondaryMagnitude.ToString() : string.Empty;

                    this.View.TemperatureValue = measurement.Temperature.ToString(_settings.TemperatureUnit);
                    // Elapsed time is converted to whole milliseconds, e.g. 90500 ms becomes 1
                    // minute 30.5 seconds.
                    this.View.ElapsedTime = new TimeSpan(0, 0, 0, 0, (int)measurement.ElapsedTime.Toms());
                    this.View.StabilityPercent = measurement.StabilityPercent;
                    MeasureStatus status = measurement.StabilityStatus;

                    string warnings = GetWarningMessage(measurement);
                    this.View.MeasurementAlarms = warnings;

                    StatusIndicator indicator;
                    // Any warning text forces the Warning indicator; without warnings, Stable maps
                    // to Stable, Measuring to None and every other status to Completed.
                    if (string.IsNullOrEmpty(warnings))
                    {
                        switch (status)
                        {
                            case MeasureStatus.Stable:
                                indicator = StatusIndicator.Stable;
                                break;
                            case MeasureStatus.Measuring:
                                indicator = StatusIndicator.None;
                                break;
                            default:
                                indicator = StatusIndicator.Completed;
                                break;
                        }
                    }
                    else
                    {
                        indicator = StatusIndicator.Warning;
                    }

                    this.View.StatusIndicator = indicator;

                    // The information sound plays for each received measurement whose status is
                    // Stable, whether or not warnings were shown.
                    if (measurement.StabilityStatus == MeasureStatus.Stable)
                    {
                        Player.PlaySound(SoundId.Information);
                    }
                },
                args.Measurement);
        }

        /// <summary>
        /// Gets the warning message.
        /// </summary>
        /// <param name="measurement">The measurement to analyze.</param>
        /// <returns>The warning message.</returns>
        private static string GetWarningMessage(MeasurementSet measurement)
        {
            // The messages are joined with ", ", e.g. both flags give the measure text, a comma
            // and space, then the temperature text; neither flag gives an empty string, which the
            // caller treats as no warning.
            var stringBuilder = new StringBuilder();
            if (measurement.MeasureOutOfRange)
            {
                stringBuilder.Append(ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources.MeasureOutOfRange);
            }

            if (measurement.TemperatureOutOfRange)
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(", ");
                }

                stringBuilder.Append(ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources.TemperatureOutOfRange);
            }

            return stringBuilder.ToString();
        }
    }
}
