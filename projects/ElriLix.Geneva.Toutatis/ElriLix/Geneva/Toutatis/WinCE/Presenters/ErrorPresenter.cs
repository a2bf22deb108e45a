/*
 * Shows the run's error or warning text in a message box, and on close records Exit as the user's
 * choice. The screen title and icon depend on the kind of sequence that failed. Everything is read
 * from the RunContext given at construction. The volume calibration type and the concrete
 * sequencer type pick the title and icon. ErrorMessage and IsWarningMessage fill the box. All
 * three navigation buttons are turned off. The message box callback is therefore the path that
 * sets the user choice, and an external PC command can also hide the box.
 */
using System;
using AnalysisState = ElriLix.Geneva.Toutatis.WinCE.Business.Processes.AnalysisState;
using RunContext = ElriLix.Geneva.Toutatis.WinCE.Business.Processes.RunContext;
using LoggerSeverity = ElriLix.Geneva.WinCE.Tools.LoggerSeverity;
using VolumeCalibrationType = ElriLix.Geneva.Toutatis.WinCE.Business.Processes.VolumeCalibrationType;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Displays and handle the error to the user.
    /// </summary>
    public class ErrorPresenter : SequencablePresenter<Views.IErrorView>
    {
        #region Members

        /// <summary>
        /// Kept because InitializePresentation reads the error text, the warning flag and the
        /// sequence kind from it. The base class only receives the sequencer.
        /// </summary>
        private readonly RunContext _runContext;

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorPresenter"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="runContext">The run context.</param>
        /// <param name="instrument">The instrument.</param>
        public ErrorPresenter(Views.IErrorView view, RunContext runContext, Business.Processes.ToutatisInstrument instrument)
            : base(view, runContext.AnalysisSequencer, instrument)
        {
            _runContext = runContext;
        }

        #endregion

        #region Protected Methods

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);

            HomeButtonState = true;

            // Volume calibration is tested before the sequencer type, so it takes precedence. A
            // volume calibration on a SampleAnalysisSequencer still gets the volume calibration
            // title. When no branch matches, the view keeps whatever text and icon it already had.
            if (_runContext.VolumeCalibrationType != VolumeCalibrationType.None)
            {
                View.Text = Properties.Resources.VolumeCalibration;
                View.SetTitleIcon(Views.TitleIcon.Calibration);
            }
            else if (_runContext.AnalysisSequencer is Business.Processes.SampleAnalysisSequencer)
            {
                View.Text = Properties.Resources.SampleAnalysis;
                View.SetTitleIcon(Views.TitleIcon.SampleAnalysis);
            }
            else if (_runContext.AnalysisSequencer is Business.Processes.ElectrodeCalibrationSequencer)
            {
                View.Text = Properties.Resources.ElectrodeCalibration;
                View.SetTitleIcon(Views.TitleIcon.Calibration);
            }
            else if (_runContext.AnalysisSequencer is Business.Processes.TitrantCalibrationSequencer)
            {
                View.Text = Properties.Resources.TitrantCalibration;
                View.SetTitleIcon(Views.TitleIcon.Calibration);
            }
            // Closes any waiting box first, so the error box is not stacked on top of it.
            View.HideWaitingMessageBox();
            // IsWarningMessage only chooses the box style. The callback ignores the state it is
            // given and always sets Exit, whatever the user pressed.
            View.ShowUserMessageBox(_runContext.ErrorMessage, _runContext.IsWarningMessage ? Views.UserMessageBoxType.Warning : Views.UserMessageBoxType.Alarm, state =>
                                                                                   SetUserChoice(Business.Processes.UserChoice.Exit));
        }

        #endregion

        #region Override Methods

        protected override void UpdateButtonsState()
        {
            // All three button positions are set to None, so only the message box offers a way
            // out.
            View.SetButtonsState(ButtonState.None, ButtonState.None, ButtonState.None);
        }

        protected override bool ProcessExternalCommand(Data.PCCommunication.ExternalCommand command)
        {
            var extCmd = command.Type;
            // Only HideUserMessageBoxPresenter is handled here and reported as consumed. Every
            // other command type is passed to the base class.
            if (extCmd == Data.PCCommunication.ExternalCommandType.HideUserMessageBoxPresenter)
            {
                View.HideUserMessageBox();
                return true;
            }
            return base.ProcessExternalCommand(command);
        }
        #endregion
    }
}
