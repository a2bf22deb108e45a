namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using System.Collections.Generic;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
    using ElriLix.Geneva.Toutatis.WinCE.Views;

    /// <summary>
    /// Implements the <see cref="Presenter&lt;T&gt;"/> class for the <see cref="TitrantApplicationSelectionPresenter"/> class
    /// It manages all the interactions of this view.
    /// </summary>
    public class TitrantApplicationSelectionPresenter : SequencablePresenter<IListBoxSelectionView>
    {
        /// <summary>
        /// Name of the class. Useful for the logging.
        /// </summary>
        private const string ClassName = "TitrantApplicationSelectionPresenter";

        #region fields
        /// <summary>
        /// Reference to the <see cref="TitrantCalibrationSequencer"/> to execute.
        /// </summary>
        private readonly TitrantCalibrationSequencer _sequencer;

        /// <summary>
        /// Instance of <see cref="RunContext"/> used in the current calibration.
        /// </summary>
        private readonly RunContext _context;
        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TitrantApplicationSelectionPresenter"/> class.
        /// Constructor defining the view to use.
        /// </summary>
        /// <param name="view">The view to be managed.</param>
        /// <param name="context">Context object used for the analysis sequence.</param>
        /// <param name="instrument">Instrument to link to this presenter.</param>
        public TitrantApplicationSelectionPresenter(IListBoxSelectionView view, RunContext context, ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            if (context == null || context.AnalysisSequencer == null || (context.AnalysisSequencer.GetType() != typeof(TitrantCalibrationSequencer)))
            {
                throw new ArgumentNullException("context", "The given run context is not valid");
            }

            _context = context;
            _sequencer = context.AnalysisSequencer as TitrantCalibrationSequencer;
        }
        #endregion

        #region methods

        #region presentation method

        protected override void InitializePresentation()
        {
            Logger.Log(ElriLix.Geneva.WinCE.Tools.LoggerSeverity.Debug, "NAV", "{0}.InitializePresentation", this);

            View.Text = _context.VolumeCalibrationType == VolumeCalibrationType.None ? Toutatis.WinCE.Presenters.Properties.Resources.TitrantCalibration : Toutatis.WinCE.Presenters.Properties.Resources.VolumeCalibration;
            View.SetTitleIcon(TitleIcon.Calibration);

            // Fill the warning based on the first titrant in the list
            KeyValuePair<Titrant, ToutatisApplication> firstCalibrableTitrant = _sequencer.CalibrableTitrants[0];
            View.WarningMessage = string.Format(Toutatis.WinCE.Presenters.Properties.Resources.SeveralApplicationsContainCalibrationMethod, firstCalibrableTitrant.Key.ToString());

            // Title of the ListSelection.
            string title = Properties.Resources.SelectApplicationToUse;
            View.SelectionMessage = title;

            // Add items
            var choices = new System.Collections.Generic.List<string>();
            var choice = 0;
            foreach (KeyValuePair<Titrant, ToutatisApplication> applicationTitrant in _sequencer.CalibrableTitrants)
            {
                View.AddChoice(choice, applicationTitrant.Value.Name);
                choice++;
                choices.Add(applicationTitrant.Value.Name);
            }

            View.HideWaitingMessageBox();
            Instrument.CommunicationManager.SendChoice(title, choices.ToArray());
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Previous, ButtonState.Abort, ButtonState.Select);
        }

        #endregion

        #region button evaluation and response
        /// <summary>
        /// Processing of button click
        /// </summary>
        /// <param name="buttonState">The selected button</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Select:
                    _sequencer.UserSelectedCalibrableTitrant = _sequencer.CalibrableTitrants[View.ChoiceSelected];

                    this.SetUserChoice(UserChoice.Select);
                    break;

                case ButtonState.Previous:
                case ButtonState.Cancel:
                case ButtonState.Escape:
                    this.SetUserChoice(UserChoice.Exit);
                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        /// <summary>
        /// Process the specific external commands and call the base class for common commands
        /// </summary>
        /// <param name="command">the command to process from the external instrument</param>
        /// <returns><c>True</c> if the command has been processed, <c>False</c> otherwise</returns>
        protected override bool ProcessExternalCommand(ExternalCommand command)
        {
            switch (command.Type)
            {
                case ExternalCommandType.SetChoiceSelected:

                    int selectedChoice = (int)command.Parameter;

                    try
                    {
                        View.ChoiceSelected = selectedChoice;
                        this.ProcessButtonSelected(ButtonState.Select);
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        Instrument.CommunicationManager.SendCommandExecutionSuccess(false);
                    }

                    return true;

                default:
                    return base.ProcessExternalCommand(command);
            }
        }

        #endregion
        #endregion
    }
}
