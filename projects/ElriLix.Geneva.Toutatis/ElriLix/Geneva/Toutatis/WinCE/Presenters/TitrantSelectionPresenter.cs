/*
 * Drives the step of a titrant calibration sequence where the user chooses which titrant to
 * calibrate. The constructor accepts only a run context whose analysis sequencer is exactly a
 * TitrantCalibrationSequencer and keeps it cast to that type. On start the calibrable titrants are
 * listed as choices, and the same list is sent to the communication manager. Ready, pressed on the
 * instrument or triggered by an external StartTitrantCalibration command carrying the index,
 * stores the chosen titrant on the sequencer and reports Select. Stop, Back and No report Exit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Titrant selection presenter
    /// </summary>
    /// <seealso cref="ElriLix.Geneva.Toutatis.WinCE.Presenters.Presenter" />
    public class TitrantSelectionPresenter : SequencablePresenter<IListBoxSelectionView>
    {
        #region Constants
        private const string ClassName = "TitrantSelectPresenter";
        #endregion

        #region Private Fields

        private readonly TitrantCalibrationSequencer _sequencer;
        private readonly RunContext _context;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new presenter
        /// </summary>
        /// <param name="view">view</param>
        /// <param name="context">the calibration result provider</param>        
        /// <param name="instrument">instrument</param>
        [SuppressMessage("Microsoft.Reliability", "CA200:AvoidUncalledPrivateCode", Justification = "Used by the IoC")]
        public TitrantSelectionPresenter(IListBoxSelectionView view, RunContext context, ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            // The type check is exact, so a subclass of TitrantCalibrationSequencer is rejected
            // too; every rejected context raises ArgumentNullException.
            if (context == null || context.AnalysisSequencer == null ||
                context.AnalysisSequencer.GetType() != typeof(TitrantCalibrationSequencer))
            {
                throw new ArgumentNullException("context", "The given run context is not valid");
            }
            _sequencer = context.AnalysisSequencer as TitrantCalibrationSequencer;
            _context = context;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Initializes the presentation's setting by setting the views titles, image and the titrants that can be calibrated
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);
            // A context with no volume calibration type gets the titrant calibration title, and
            // any other type gets the volume calibration title.
            View.Text = _context.VolumeCalibrationType == VolumeCalibrationType.None ? Resources.TitrantCalibration : Resources.VolumeCalibration;
            View.SetTitleIcon(TitleIcon.Burette);
            View.WarningMessage = Resources.SeveralTitrantCanBeCalibrated;
            string selectMessage = Resources.SelectTitrantToCalibrate;
            View.SelectionMessage = selectMessage;
            // Choice ids are positions in enumeration order, which the Ready handler uses to index
            // CalibrableTitrants, so both must keep the same order.
            int i = 0;
            List<string> listOfTitrantAvailableToCalibrate = new List<string>();
            foreach (var calibrableTitrant in _sequencer.CalibrableTitrants)
            {
                string titrantDescription = calibrableTitrant.Key.ToString();
                View.AddChoice(i, titrantDescription);
                i++;
                listOfTitrantAvailableToCalibrate.Add(titrantDescription);
            }
            // The waiting box is hidden only once every choice has been added.
            View.HideWaitingMessageBox();
            // Notify the supervisor of the titrants available to calibrate.
            Instrument.CommunicationManager.SendChoice(selectMessage, listOfTitrantAvailableToCalibrate.ToArray());
        }

        /// <summary>
        /// Updates the buttons state. Check button available : stop, ready
        /// </summary>
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Stop, ButtonState.Up | ButtonState.Down, ButtonState.Ready);
        }

        /// <summary>
        /// Processes the selected button
        /// </summary>
        /// <param name="buttonState">selected button</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Ready:
                    {
                        // The selected position indexes the same collection, so choice 1 selects
                        // the second titrant listed.
                        _sequencer.UserSelectedCalibrableTitrant = _sequencer.CalibrableTitrants[View.ChoiceSelected];
                        SetUserChoice(UserChoice.Select);
                        break;
                    }
                case ButtonState.Stop:
                case ButtonState.Back:
                case ButtonState.No:
                    {
                        SetUserChoice(UserChoice.Exit);
                        break;
                    }
                default:
                    {
                        base.ProcessButtonSelected(buttonState);
                        break;
                    }
            }
        }

        /// <summary>
        /// Processes the command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns>true when the command has been handled</returns>
        protected override bool ProcessExternalCommand(ExternalCommand command)
        {
            switch (command.Type)
            {
                case ExternalCommandType.StartTitrantCalibration:
                    {
                        // The parameter must be a boxed int, or this cast throws.
                        int selection = (int)command.Parameter;
                        try
                        {
                            // An out-of-range index, raised here or by the Ready handling, is
                            // answered with a failure report. No success report is sent from this
                            // method.
                            View.ChoiceSelected = selection;
                            ProcessButtonSelected(ButtonState.Ready);
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            Instrument.CommunicationManager.SendCommandExecutionSuccess(false);
                        }
                        // The command has been handled, do not process it in the base class
                        return true;
                    }
                default:
                    {
                        // Other command types are left to the base presenter, and its result is
                        // returned.
                        return base.ProcessExternalCommand(command);
                    }
            }
        }

        #endregion
    }
}
