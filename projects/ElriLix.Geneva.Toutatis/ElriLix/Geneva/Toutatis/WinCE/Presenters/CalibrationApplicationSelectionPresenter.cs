/*
 * Shows the calibration applications that can be used, asks the user (on screen or from the
 * connected PC) to pick one, and stores the pick in the sequencer's calibration data. The
 * constructor copies the usable applications into a private list. InitializePresentation shows up
 * to ten of them in the view, indexed by position, and sends the same names to the PC as a choice.
 * On Ok, the selected view index is used directly as a position in that list. A PC selection
 * command goes through the same Ok path, and an out-of-range index is reported back as a failed
 * command.
 */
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
    /// Presenter Class for the calibration application selection UI. The used view is an IListBoxSelectionView.
    /// </summary>
    public class CalibrationApplicationSelectionPresenter : SequencablePresenter<IListBoxSelectionView>
    {
        private const string ClassName = "CalibrationApplicationSelectionPresenter";
        
        /// <summary>
        /// Kept with its concrete type so that CalibrationData can be read and written here; the
        /// base class receives the same object.
        /// </summary>
        private readonly ElectrodeCalibrationSequencer _sequencer;

        /// <summary>
        /// The list of applications the user put in the view to ask him which one to use
        /// </summary>
        private readonly List<ToutatisApplication> _applications;

        public CalibrationApplicationSelectionPresenter(IListBoxSelectionView view, ElectrodeCalibrationSequencer sequencer, ToutatisInstrument instrument)
            : base(view, sequencer, instrument)
        {
            _sequencer = sequencer;
            // Copied once at construction, so the positions used by the view and by the Ok handler
            // stay fixed for the life of the presenter.
            _applications = new List<ToutatisApplication>(_sequencer.CalibrationData.UsableApplications);
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, LoggerCategory.Navigator, "{0}.InitializePresentation", this);

            HomeButtonState = true;
            View.Text = Resources.ElectrodeCalibration;
            View.SetTitleIcon(TitleIcon.ElectrodeAnalysis);
            View.WarningMessage = Resources.SeveralApplicationsContainCalibrationParameters;
            var selectionMessage = Resources.SelectApplicationToUse;
            View.SelectionMessage = selectionMessage;

            // The index is both the view's choice id and the position in _applications. For
            // example, the third application gets index 2, and ChoiceSelected 2 maps back to
            // _applications[2].
            var index = 0;
            var applicationsToSelect = new List<string>();
            foreach (var app in _applications)
            {
                var applicationName = app.Name;
                View.AddChoice(index, applicationName);
                applicationsToSelect.Add(applicationName);
                index++;

                // At most 10 apps are allowed
                if (index == 10)
                {
                    // Applications after the tenth still stay in _applications but are offered
                    // neither in the view nor to the PC.
                    break;
                }
            }

            // Wait window may be displayed, it shall be hidden
            View.HideWaitingMessageBox();

            // The PC receives the same message and the same names in the same order, so an index
            // it sends back matches the view and list positions.
            Instrument.CommunicationManager.SendChoice(selectionMessage, applicationsToSelect.ToArray());
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Cancel, ButtonState.None, ButtonState.Ok);
        }

        #region ButtonsMethods

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Ok:
                    // An index outside _applications throws ArgumentOutOfRangeException from the
                    // List indexer. On the PC command path that exception is caught by
                    // ProcessExternalCommand.
                    _sequencer.CalibrationData.UserSelectedApplication = _applications[View.ChoiceSelected];
                    SetUserChoice(UserChoice.Next);
                    break;
                case ButtonState.CancelOrBack:
                case ButtonState.Cancel:
                case ButtonState.CancelPressed:
                    // All three cancel variants leave the selection unchanged and exit the
                    // sequence.
                    SetUserChoice(UserChoice.Exit);
                    break;
                default:
                    Logger.Log(LoggerSeverity.Trace, string.Format(CultureInfo.InvariantCulture, "{0}.ProcessButtonSelected - No action", this), LoggerCategory.Key);
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        #endregion

        protected override bool ProcessExternalCommand(ExternalCommand command)
        {
            switch (command.Type)
            {
                case ExternalCommandType.CalibApplicationSelected:
                    int index = (int) command.Parameter;
                    try
                    {
                        // The selection is set on the view first, because the Ok branch reads it
                        // back from View.ChoiceSelected, exactly as after a user tap.
                        View.ChoiceSelected = index;
                        ProcessButtonSelected(ButtonState.Ok);
                    }
                    catch (System.ArgumentOutOfRangeException)
                    {
                        // Only a range error is reported as a failure. In both outcomes the
                        // command is treated as handled and true is returned.
                        Instrument.CommunicationManager.SendCommandExecutionSuccess(false);
                    }
                    return true;
                default:
                    return base.ProcessExternalCommand(command);
            }
        }
    }
}
