/*
 * Shows the stirring delay phase of an electrode calibration: a countdown of the remaining delay,
 * the live reading, the temperature, the alarm text and the stirrer speed, which the Up and Down
 * buttons change. The constructor subscribes to MeasureReceived on the sequencer's current
 * operation worker when that worker is an IMeasurementWorker, and TerminatePresentation removes
 * the subscription, so the two work as a pair. Each measurement event is marshalled onto the
 * view's synchronization context before any view property is set. The stirrer speed is kept in the
 * sequencer's calibration data as well as shown on the view.
 */
using System;
using System.Globalization;
using System.Text;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class CalibrationStirringDelayPresenter
        : SequencablePresenter<ICalibrationMeasurementView>
    {
        private readonly RunContext _runContext;
        private readonly ElectrodeCalibrationSequencer _sequencer;
        private readonly IMeasurementWorker _measWorker;
        private readonly SystemSettings _settings;

        public CalibrationStirringDelayPresenter(
            ICalibrationMeasurementView view,
            RunContext context, 
            SystemSettings settings,
            ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            if (context == null) { throw new ArgumentNullException("context"); }

            if (context.AnalysisSequencer == null)
            {
                throw new InvalidOperationException(
                    "Electrode calibration sequencer is null!");
            }

            _runContext = context;
            _sequencer = _runContext.AnalysisSequencer
                as ElectrodeCalibrationSequencer;

            // The worker is required only when the sequencer has the calibration type; otherwise
            // the worker lookup, the subscription and the initial speed display are all skipped.
            if (_sequencer != null && _sequencer.CurrentOperationWorker == null)
            {
                throw new InvalidOperationException(
                    "Current operation sequencer is null!");
            }

            if (_sequencer != null)
            {
                _measWorker = _sequencer.CurrentOperationWorker
                    as IMeasurementWorker;

                if (_measWorker != null)
                {
                    _measWorker.MeasureReceived
                        += new EventHandler<MeasurementEventArgs>(
                        MeasureReceivedHandler);
                }

                // The starting speed comes from the calibration data, which is the same field that
                // the Up and Down buttons write to.
                View.StirringSpeedPercent = _sequencer.CalibrationData.StirrerSpeed;
            }

            _settings = settings;
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);

            HomeButtonState = false;
            View.StirrerVisible = true;
            View.StabilityVisible = false;
            // StirringDelay is multiplied by 1000 to build a millisecond TimeSpan, so a delay of
            // 2.5 gives 2500 ms; the int cast drops any fraction of a millisecond.
            View.DelayedTime = new TimeSpan(0, 0, 0, 0,
                (int)(_measWorker.StirringDelay * 1000));

            View.Text = Resources.ElectrodeCalibration;
            View.SetTitleIcon(TitleIcon.Calibrate);
            View.ProbeIdentification = string.Format(CultureInfo.CurrentCulture,
                Resources.ElectrodeTitle) + " " + _runContext.MeasureProvider.Name;
            View.BuffersType = _sequencer.CalibrationData.BuffersType;
            // BufferOrStandardInProgress is used as the format string, and the current solution
            // name fills its placeholder.
            View.StatusText = string.Format(CultureInfo.CurrentCulture,
                _sequencer.CalibrationData.BufferOrStandardInProgress,
                _sequencer.CalibrationData.CalibrationSolutionName);
            View.StatusIndicator = StatusIndicator.Neutral;
            View.MeasuredValue = string.Empty;
            View.TemperatureValue = string.Empty;
            View.MeasurementAlarms = string.Empty;
        }
        
        protected override void TerminatePresentation()
        {
            // After this unsubscription, later measurements no longer reach this presenter or its
            // terminated view.
            _measWorker.MeasureReceived -= MeasureReceivedHandler;
            View.Terminate();
            
            base.TerminatePresentation();
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(
                ButtonState.Stop,
                ButtonState.UpDown,
                ButtonState.None);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Stop:
                    _sequencer.StopCurrentOperation();
                    break;

                case ButtonState.Up:
                case ButtonState.Down:
                    // AdjustStirrerSpeed gets +1 for Up and -1 for Down and returns the resulting
                    // speed. That speed is stored in the calibration data first, and the view is
                    // then refreshed from it.
                    _sequencer.CalibrationData.StirrerSpeed = 
                        _measWorker.AdjustStirrerSpeed(
                        buttonState == ButtonState.Up ? 1 : -1);

                    View.StirringSpeedPercent = _sequencer.CalibrationData.StirrerSpeed;
                    break;

                case ButtonState.Cancel:
                    // Not used anymore
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        private void MeasureReceivedHandler(object sender, 
            MeasurementEventArgs args)
        {
            MeasurementSet measure = args.Measurement;
            View.SynchronizationContext.Send(new Action(delegate
            {
                // This is an exact type check. A Conductivity main magnitude is shown directly;
                // for any other main magnitude the secondary one is shown if present, and
                // otherwise the field is blanked.
                if (measure.MainMagnitude.GetType() == typeof(Common.Data.Conductivity)) 
                {
                    View.MeasuredValue = measure.MainMagnitude.ToString();   
                }
                else if(measure.SecondaryMagnitude != null)
                {
                    View.MeasuredValue = measure.SecondaryMagnitude.ToString();   
                }
                else
                {
                    View.MeasuredValue = string.Empty;   
                }

                View.TemperatureValue = measure.Temperature.ToString(_settings.TemperatureUnit);
                // The remaining delay is the delay in milliseconds minus the elapsed time from
                // Toms(), clamped at zero. With a delay of 10 and 3500 ms elapsed, the view shows
                // 6.5 s; with 12000 ms elapsed, it shows 0 instead of a negative span.
                View.DelayedTime = new TimeSpan(0, 0, 0, 0,
                (int) (((_measWorker.StirringDelay * 1000.0) - measure.ElapsedTime.Toms()) < 0 ? 0 : (_measWorker.StirringDelay * 1000.0) - measure.ElapsedTime.Toms())); 
                
                string alarms = GetWarningMessage(measure);
                View.MeasurementAlarms = alarms;
            }));
        }

        private string GetWarningMessage(MeasurementSet measurement)
        {
            // Builds a comma-separated list of the two possible range alarms. When neither alarm
            // is set the result is empty, which clears the alarm text on the view.
            StringBuilder warningMessage = new StringBuilder();

            if (measurement.MeasureOutOfRange)
            {
                warningMessage.Append(Resources.MeasureOutOfRange);
            }

            if (measurement.TemperatureOutOfRange)
            {
                if (warningMessage.Length > 0)
                {
                    warningMessage.Append(", ");
                }

                warningMessage.Append(Resources.TemperatureOutOfRange);
            }

            return warningMessage.ToString();
        }


    }
}
