/*
 * Offers the next step after a run as a list of choices: replicate the sample, start a new sample,
 * and on KF instruments manage the cell. InitializePresentation sets the title and builds the
 * list. Ok turns the selected choice into a user choice for the sequencer, and remote commands
 * preselect a choice and press Ok the same way.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    #region Using Directives

    using System;
    using System.Linq;
    using Business.Processes;
    using ElriLix.Geneva.WinCE.Tools;
    using Data;
    using Data.PCCommunication;
    using WinCE;
    using Views;

    #endregion

    /// <summary>Run Context Presenter for <see cref="RunContinueView"/> view.</summary>
    public class RunContinuePresenter : SequencablePresenter<IListBoxSelectionView>
    {
        #region Fields

        /// <summary>Run context.</summary>
        private readonly RunContext _context;

        #endregion

        /// <summary>Initializes a new instance of the <see cref="RunContinuePresenter"/>.</summary>
        /// <param name="view">The view constructor.</param>
        /// <param name="context">The current <paramref name="context"/>.</param>
        /// <param name="instrument">The current instrument.</param>
        public RunContinuePresenter(IListBoxSelectionView view, RunContext context, ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            _context = context;
        }

        #region Methods
        /// <summary>Initializes the presentation.</summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Trace, "NAV", "{0}.InitializePresentation", this);

            HomeButtonState = true;

            // Set Titration Title
            if (_context.VolumeCalibrationType != VolumeCalibrationType.None)
            {
                View.Text = Properties.Resources.VolumeCalibration;
                View.SetTitleIcon(TitleIcon.Calibration);
            }
            else
            {
                View.Text = _context.Application.Name;
                View.SetTitleIcon(TitleIcon.Sample);
            }

            View.WarningMessage = string.Empty;
            View.SelectionMessage = string.Empty;

            // Stays 0 when there is no Final result, in which case the replicate choice is
            // offered.
            int replicateNumber = 0;

            if (_context.AnalysisSequencer.Result.AnalysisResults.Final != null)
            {
                replicateNumber = _context.AnalysisSequencer.Result.AnalysisResults.Replicates.Count();
            }

            // Replicate is offered only below 20 replicates; at 20 or more only the new sample
            // choice and, on KF instruments, cell management remain.
            if (replicateNumber < 20)
            {
                View.AddChoice((int)Selection.Replicate, Properties.Resources.ReplicateSample);
            }

            // The Selection values are the item ids, so ChoiceSelected casts straight back to
            // Selection.
            View.AddChoice((int)Selection.NewSample, Properties.Resources.NewSample);

            if (Instrument.ModelParameters.InstrumentType == InstrumentType.KF)
            {
                View.AddChoice((int)Selection.CellManagement, Properties.Resources.CellManagement);
            }
        }

        /// <summary>Updates the buttons state.</summary>
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Home, ButtonState.Down, ButtonState.Ok);
        }

        /// <summary>Processes the button selected.</summary>
        /// <param name="buttonState">State of the button.</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Ok:
                    // A selected id that matches no Selection value leaves the user choice unset.
                    switch ((Selection)View.ChoiceSelected)
                    {
                        case Selection.NewSample:
                            SetUserChoice(UserChoice.NewSample);
                            break;
                        case Selection.Replicate:
                            SetUserChoice(UserChoice.Replicate);
                            break;
                        case Selection.CellManagement:
                            SetUserChoice(UserChoice.CellManagement);
                            break;
                        default:
                            break;
                    }
                    break;
                case ButtonState.Home:
                case ButtonState.HomeAndActionNo:
                case ButtonState.HomeAndActionStop:
                case ButtonState.TitrationProgress:
                    SetUserChoice(UserChoice.Exit);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }


        /// <summary>Processes the external commands.</summary>
        /// <param name="command">The command.</param>
        protected override bool ProcessExternalCommand(ExternalCommand command)
        {
            // Each command mimics picking the matching list entry and pressing Ok, or Home for
            // Back, and reports it as handled; other commands go to the base class.
            switch (command.Type)
            {
                case ExternalCommandType.Replicate:
                    View.ChoiceSelected = (int)Selection.Replicate;
                    ProcessButtonSelected(ButtonState.Ok);
                    return true;
                case ExternalCommandType.NewTest:
                    View.ChoiceSelected = (int)Selection.NewSample;
                    ProcessButtonSelected(ButtonState.Ok);
                    return true;
                case ExternalCommandType.CellManagement:
                    View.ChoiceSelected = (int)Selection.CellManagement;
                    ProcessButtonSelected(ButtonState.Ok);
                    return true;
                case ExternalCommandType.Back:
                    ProcessButtonSelected(ButtonState.Home);
                    return true;
                default:
                    return base.ProcessExternalCommand(command);
            }
        }
        #endregion

        /// <summary>
        /// The values double as the list item ids given to AddChoice and read back from
        /// ChoiceSelected.
        /// </summary>
        private enum Selection
        {
            Replicate = 0,
            NewSample = 1,
            CellManagement = 2
        }

    }
}
