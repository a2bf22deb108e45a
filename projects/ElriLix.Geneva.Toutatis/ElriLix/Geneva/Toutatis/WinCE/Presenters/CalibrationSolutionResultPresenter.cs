/*
 * Shows the result of measuring one calibration solution during an electrode calibration and turns
 * the user's answer into a sequencer choice. InitializePresentation reads the current solution
 * from the electrode calibration sequencer's data and derives a status and a sound flag from it,
 * then fills the view. UpdateButtonsState picks the buttons according to whether the maximum
 * number of solutions has been reached, and it plays the error sound when the flag is set. Button
 * presses and external running commands both end in SetUserChoice, with either Exit or Next.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using System.Collections.Generic;
    using Data;
    using Data.PCCommunication;
    using Common.Data;
    using Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Views;
    using System.Globalization;

    public class CalibrationSolutionResultPresenter : SequencablePresenter<ICalibrationSolutionResultView>
    {
        private const int ProbeCalibrationMessageMaxDuration     = 3;

        private readonly RunContext                    _context;
        /// <summary>
        /// This field comes from an as-cast, so it is null unless the run's analysis sequencer is
        /// an ElectrodeCalibrationSequencer. InitializePresentation and UpdateButtonsState both
        /// dereference it, so that sequencer type is a precondition.
        /// </summary>
        private readonly ElectrodeCalibrationSequencer _sequencer;
        /// <summary>
        /// InitializePresentation sets this flag at its end when the result is weak, rejected or
        /// carries alarms. UpdateButtonsState reads it to decide whether to play the error sound.
        /// </summary>
        private          bool                          _play;
        private          StatusIndicator               _status;
        private readonly SystemSettings                _settings;

        public CalibrationSolutionResultPresenter(ICalibrationSolutionResultView view, RunContext context, SystemSettings settings, ToutatisInstrument instrument)
            :
            base(view, context.AnalysisSequencer, instrument)
        {
            _context  = context;
            _sequencer = context.AnalysisSequencer as ElectrodeCalibrationSequencer;
            _play      = false;
            _settings  = settings;
        }

        #region Presenter implementation

        protected override void InitializePresentation()
        {
            Logger.Log(Geneva.WinCE.Tools.LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);

            HomeButtonState = false;

            View.Text = Properties.Resources.ElectrodeCalibration;
            View.SetTitleIcon(TitleIcon.ElectrodeCalibration);

            CalibrationSolutionData currentCalibrationSolution = _sequencer.CalibrationData.CurrentCalibrationSolution;
            // The index in the first information line starts from the recognized count and gains
            // one only when the current solution is not acceptable. For example, with 2
            // recognized, a rejected solution is shown as 3 and an acceptable one as 2.
            int numberOfSolutionRecognizedPlusTheCurrentOne = _sequencer.CalibrationData.NumberOfCalibrationSolutionsRecognized;
            if (!currentCalibrationSolution.IsAcceptable)
            {
                numberOfSolutionRecognizedPlusTheCurrentOne++;
            }

            View.ProbeIdentification = string.Format(CultureInfo.CurrentCulture, Properties.Resources.ElectrodeTitle) + " " + _context.MeasureProvider.Name;
            View.BuffersType         = _sequencer.CalibrationData.BuffersType;

            // An unacceptable solution is always Reject. An acceptable one is Good only when
            // measurement quality is Good, and Weak for any other quality.
            if (!currentCalibrationSolution.IsAcceptable)
            {
                _status = StatusIndicator.Reject;
            }
            else
            {
                _status = currentCalibrationSolution.MeasurementQuality == Quality.Good ? StatusIndicator.Good : StatusIndicator.Weak;
            }

            // The first line fills the buffer-or-standard format string with the index. It then
            // shows the solution name, or the not-recognized text when the solution was not
            // recognized.
            var infoLine1 = new List<string>
                {
                    string.Format(CultureInfo.CurrentCulture, _sequencer.CalibrationData.BufferOrStandard, numberOfSolutionRecognizedPlusTheCurrentOne),
                    currentCalibrationSolution.IsRecognized ? currentCalibrationSolution.Name : _sequencer.CalibrationData.BufferOrStandardNotRecognized
                };
            View.MainInformation(infoLine1, _status);
            View.Alarms = currentCalibrationSolution.Alarms == ResultAlarms.None
                               ? string.Empty
                               : currentCalibrationSolution.Alarms.GetLocalizedValues();

            // The same list is cleared and refilled for the additional line. When there is no
            // measurement result, an empty list is passed.
            infoLine1.Clear();
            var calibrationMeasure = currentCalibrationSolution.MeasurementResult;
            if (calibrationMeasure != null)
            {
                // For a pH result, the secondary result is displayed instead of the primary one.
                infoLine1.Add(calibrationMeasure.Result.UnitDescription == Geneva.Common.Data.Properties.CommonDataResources.pH ? calibrationMeasure.SecondaryResult.ToString() : calibrationMeasure.Result.ToString());
                infoLine1.Add(calibrationMeasure.Temperature.ToString(_settings.TemperatureUnit));
                infoLine1.Add(calibrationMeasure.Duration.ToHourMinSecond());
            }

            View.AdditionalInformationLine(infoLine1);

            // No continue question is shown once the maximum number of solutions is reached, which
            // matches the Validate-only button layout.
            View.QuestionText = _sequencer.CalibrationData.IsMaxCalibrationSolutionsReached
                                    ? string.Empty
                                    : _sequencer.CalibrationData.ContinueWithNextBufferOrStandard;

            _play = _status == StatusIndicator.Weak || _status == StatusIndicator.Reject || currentCalibrationSolution.Alarms != ResultAlarms.None;
        }

        protected override void TerminatePresentation()
        {
            base.TerminatePresentation();
            View.Terminate();
        }

        protected override void UpdateButtonsState()
        {
            // At the maximum only Validate is offered. Otherwise Reset is shown on the left and
            // Resume on the right.
            if (_sequencer.CalibrationData.IsMaxCalibrationSolutionsReached)
            {
                View.SetButtonsState(ButtonState.Undefined, ButtonState.Undefined, ButtonState.Validate);
            }
            else
            {
                View.SetButtonsState(ButtonState.Reset, ButtonState.Undefined, ButtonState.Resume);
            }

            if (_play)
            {
                Player.PlaySound( Geneva.Common.Services.SoundId.ErrorAlarm );
            }
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                // Reset and Validate both end with Exit, and Resume ends with Next. Cancel is
                // swallowed, and any other button goes to the base class.
                case ButtonState.Reset:
                    this.SetUserChoice(UserChoice.Exit);
                    break;
                case ButtonState.Resume:
                    this.SetUserChoice(UserChoice.Next);
                    break;
                case ButtonState.Validate:
                    this.SetUserChoice(UserChoice.Exit);
                    break;
                case ButtonState.Cancel:
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        protected override bool ProcessExternalCommand(ExternalCommand command)
        {
            switch (command.Type)
            {
                // The remote commands map crosswise: RunningReset acts as Resume and so yields
                // Next, while RunningCancel acts as Reset and yields Exit. Both report true.
                case ExternalCommandType.RunningReset:
                    this.ProcessButtonSelected(ButtonState.Resume);
                    return true;
                case ExternalCommandType.RunningCancel:
                    this.ProcessButtonSelected(ButtonState.Reset);
                    return true;
                default:
                    return base.ProcessExternalCommand(command);
            }
        }

        #endregion
    }
}
