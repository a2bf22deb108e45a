/*
 * Shows the outcome of an electrode calibration and lets the user or the PC accept or reject it.
 * The screen shows the probe name, buffer type, alarms, result magnitudes, one row per measured
 * calibration solution, and the calibration curve when one exists. All result data comes from the
 * CalibrationData of the context's analysis sequencer, which is used as an
 * ElectrodeCalibrationSequencer. InitializePresentation fills the view and decides whether the
 * results count as OK. UpdateButtonsState later plays the matching sound from that decision.
 * Continue and the PC Accept command lead to ValidateCalibration; Back and the PC Reject command
 * lead to RejectCalibration.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Presenter Class for the calibration result UI. The used view is an UIViewCalibrationResult.
    /// </summary>
    public class CalibrationResultPresenter : SequencablePresenter<ICalibrationResultView>
    {
        /// <summary>
        /// Supplies the measure provider, whose name identifies the probe, and the analysis
        /// sequencer.
        /// </summary>
        private readonly RunContext _context;
        
        private readonly ElectrodeCalibrationSequencer _sequencer;
        
        /// <summary>
        /// True means the results are OK, it allows to play the good sound after the calibration. 
        /// </summary>
        private bool _playResultsOkSound;

        /// <summary>
        /// Only used for the temperature unit of each buffer row.
        /// </summary>
        private readonly SystemSettings _settings;

        public CalibrationResultPresenter(ICalibrationResultView view, RunContext context, SystemSettings settings, ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            _context = context;
            // The "as" cast gives null when the analysis sequencer is not an
            // ElectrodeCalibrationSequencer. InitializePresentation dereferences _sequencer
            // without a check, so the context must hold one.
            _sequencer = context.AnalysisSequencer as ElectrodeCalibrationSequencer;
            _settings = settings;
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, LoggerCategory.Navigator, "{0}.InitializePresentation", this);
            HomeButtonState = false;
            View.Text = Resources.ElectrodeCalibration;
            View.SetTitleIcon(TitleIcon.ElectrodeAnalysis);

            // Format with no arguments only passes the resource string through. The probe name is
            // then appended after a single space.
            View.ProbeIdentification = string.Format(CultureInfo.CurrentCulture, Resources.ElectrodeTitle) + " " + _context.MeasureProvider.Name;

            View.BuffersType = _sequencer.CalibrationData.BuffersType;

            // CheckMark is the default. Any alarm other than None switches the indicator to
            // Information, shows the localized alarm texts, and selects the "not OK" sound.
            var statusIndicator = StatusIndicator.CheckMark;
            if (_sequencer.CalibrationData.CalibrationResult.Alarms != ResultAlarms.None)
            {
                statusIndicator = StatusIndicator.Information;
                View.Alarm = _sequencer.CalibrationData.CalibrationResult.Alarms.GetLocalizedValues();
                _playResultsOkSound = false;
            }
            else
            {
                // The flag must be set here because UpdateButtonsState reads it to choose the
                // sound.
                _playResultsOkSound = true;
            }

            var magnitudes = new List<string>(_sequencer.CalibrationData.CalibrationResult.MagnitudesRepresentation);
            View.DisplayResults(magnitudes, statusIndicator);

            // Display results about buffers
            View.NumberOfBuffers = string.Format(CultureInfo.CurrentCulture, "{0}", _sequencer.CalibrationData.NumberOfCalibrationSolutionsRecognized);
            View.ConfigureColumnTitles(_sequencer.CalibrationData.BufferTypeOrStandardTypeHeader, _sequencer.CalibrationData.BufferValueOrStandardValueHeader);
            var bufferList = new List<string>();
            // Pre-incremented when used, so the rows are numbered from 1.
            var counter = 0;
            foreach (var result in _sequencer.CalibrationData.CalibrationResult.OperationResults)
            {
                // One list is reused for every row. The view has to take its values during
                // AddBufferRow, because the list is cleared for the next row.
                bufferList.Clear();
                bufferList.Add(string.Format(CultureInfo.CurrentCulture, "{0}", ++counter));
                bufferList.Add(result.SolutionName);
                bufferList.Add(result.MeasurementResult.SecondaryResult.ToString());
                bufferList.Add(result.SolutionValue.ToString());
                bufferList.Add(result.MeasurementResult.Temperature.ToString(_settings.TemperatureUnit));
                bufferList.Add(result.MeasurementResult.Duration.ToHourMinSecond());
                View.AddBufferRow(bufferList);
            }

            // Display calibration curve if any
            if (_sequencer.CalibrationData.CalibrationResult.CalibrationCurve != null)
            {
                // The coefficient of determination and the graph are both skipped when there is no
                // curve.
                View.LinearRegressionCoefficient = _sequencer.CalibrationData.CalibrationResult.CalibrationCurve.CoefficientOfDetermination;
                View.GraphCalibrationCurve(_sequencer.CalibrationData.CalibrationResult.CalibrationCurve);
            }
        }

        /// <summary>
        /// Terminates the presentation, then the view.
        /// </summary>
        protected override void TerminatePresentation()
        {
            // The base presentation is terminated before the view is terminated.
            base.TerminatePresentation();
            View.Terminate();
        }

        protected override void UpdateButtonsState()
        {
            // OkSave has no case in ProcessButtonSelected and goes to the base handler.
            View.SetButtonsState(ButtonState.Back, ButtonState.OkSave, ButtonState.Continue);

            // Play sound: Results OK or Error according to _playResultsOkSound
            Player.PlaySound(_playResultsOkSound ? SoundId.ResultsOk : SoundId.ResultsNoOk);
        }

        #region ButtonsMethods

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Back:
                    SetUserChoice(UserChoice.RejectCalibration);
                    break;
                case ButtonState.Continue:
                    SetUserChoice(UserChoice.ValidateCalibration);
                    break;
                // Cancel is absorbed here, so it does nothing on this screen and never reaches the
                // base handler.
                case ButtonState.Cancel:
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        #endregion ButtonsMethods

        protected override bool ProcessExternalCommand(ExternalCommand command)
        {
            switch (command.Type)
            {
                // The PC commands reuse the button handling, so both paths set the same user
                // choice.
                case ExternalCommandType.Accept:
                    ProcessButtonSelected(ButtonState.Continue);
                    return true;
                case ExternalCommandType.Reject:
                    ProcessButtonSelected(ButtonState.Back);
                    return true;
                default: // Ignore unexpected external command
                    return base.ProcessExternalCommand(command);
            }
        }
    }
}
