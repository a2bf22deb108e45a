/*
 * Offers the choices that follow a titrant or volume calibration result: run another replicate,
 * save and exit, or reject the whole calibration. InitializePresentation adds the save choice only
 * when a final analysis result exists and is not rejected. The Ok handler turns the selected id
 * into a sequencer user choice. External calibrate commands select an id and then replay Ok.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using Properties;
    using Business.Processes;
    using Data.PCCommunication;
    using Views;

    /// <summary>
    /// Decision whether to add another replicate calibration result or save for this standard, and also whether to abort the session (reject).
    /// </summary>
    public class TitrantCalibrationContinuePresenter : SequencablePresenter<IListBoxSelectionView>
    {
        /// <summary>
        /// These values double as list choice ids 0, 1 and 2, so SaveAndExit keeps id 1 even when
        /// it is not added.
        /// </summary>
        private enum Selection
        {
            Replicate,
            SaveAndExit,
            Exit
        }


        private readonly RunContext _context;


        public TitrantCalibrationContinuePresenter( IListBoxSelectionView view, RunContext context, ToutatisInstrument instrument )
            : base( view, context.AnalysisSequencer, instrument )
        {
            _context = context;
        }


        #region Presenter implementation

        protected override void InitializePresentation()
        {
            Logger.Log(Geneva.WinCE.Tools.LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);

            this.View.WarningMessage = string.Empty;
            this.View.SelectionMessage = string.Empty;
            // The title depends only on VolumeCalibrationType: None gives the titrant calibration
            // text, and any other type gives the volume calibration text.
            this.View.Text = _context.VolumeCalibrationType == Business.Processes.VolumeCalibrationType.None ? Resources.TitrantCalibration : Resources.VolumeCalibration;

            // Saving requires a final result that is not rejected. When there is no final result,
            // the save choice is left out.
            bool canSave = false;
            if (_context.AnalysisSequencer.Result.AnalysisResults.Final != null)
            {
                canSave = !_context.AnalysisSequencer.Result.AnalysisResults.Final.Rejected;
            }

            this.View.SetTitleIcon( TitleIcon.ElectrodeCalibration );
            this.View.AddChoice( (int)Selection.Replicate, Resources.ReplicateStandard );

            if (canSave)
            {
                this.View.AddChoice( (int)Selection.SaveAndExit, Resources.SaveAndExit );
            }

            this.View.AddChoice( (int)Selection.Exit, Resources.RejectAndExit );
        }

        protected override void UpdateButtonsState()
        {
            this.View.SetButtonsState(
                ButtonState.Undefined,
                ButtonState.CenterImage,
                ButtonState.Ok );
        }

        protected override void ProcessButtonSelected( ButtonState buttonState )
        {
            switch (buttonState)
            {
                case ButtonState.Ok:
                    {
                        switch (this.View.ChoiceSelected)
                        {
                            case (int)Selection.Replicate:
                                this.SetUserChoice( UserChoice.Replicate );
                                break;

                            case (int)Selection.SaveAndExit:
                                // The saving message is chosen by the sequencer's runtime type, so
                                // any sequencer that is not a TitrantCalibrationSequencer gets the
                                // volume calibration text. The message box is shown before the
                                // Exit choice is set.
                                if (this._context.AnalysisSequencer is TitrantCalibrationSequencer)
                                {
                                    View.ShowUserMessageBox( Resources.SavingTitrantCalibration, UserMessageBoxType.Information , null);
                                }
                                else
                                {
                                    View.ShowUserMessageBox( Resources.SavingVolumeCalibration, UserMessageBoxType.Information , null);
                                }
                                this.SetUserChoice( UserChoice.Exit );
                                break;

                            case (int)Selection.Exit:
                                // The Exit entry is labelled reject and exit, and it maps to
                                // RejectFullCalibration rather than to a plain Exit.
                                this.SetUserChoice( UserChoice.RejectFullCalibration );
                                break;
                        }

                        break;
                    }

                // Stop ends with a plain Exit. Buttons other than Ok and Stop are ignored and
                // never reach the base class.
                case ButtonState.Stop:
                    {
                        this.SetUserChoice( UserChoice.Exit );
                        break;
                    }
            }
        }

        protected override bool ProcessExternalCommand( ExternalCommand command )
        {
            // Each calibrate command selects its entry and replays Ok, so it also changes the
            // view's ChoiceSelected. CalibrateReplicate breaks to the final return true,
            // CalibrateSave returns true and CalibrateExit returns false. All other commands go to
            // the base class.
            switch (command.Type)
            {
                // replicate
                case ExternalCommandType.CalibrateReplicate:
                    {
                        this.View.ChoiceSelected = (int)Selection.Replicate;
                        this.ProcessButtonSelected( ButtonState.Ok );
                        break;
                    }

                // exit
                case ExternalCommandType.CalibrateExit:
                    {
                        this.View.ChoiceSelected = (int)Selection.Exit;
                        this.ProcessButtonSelected( ButtonState.Ok );
                        return false;
                    }

                // save and exit
                case ExternalCommandType.CalibrateSave:
                    {
                        this.View.ChoiceSelected = (int)Selection.SaveAndExit;
                        this.ProcessButtonSelected( ButtonState.Ok );
                        return true;
                    }

                default:
                    return base.ProcessExternalCommand( command );
            }

            return true;
        }

        #endregion
    }
}
