/*
 * Final step of a titrant or volume calibration run. It shows the first final result and lets the
 * user either save the calibration or reject it, then passes that decision to the analysis
 * sequencer through SetUserChoice. The title follows the volume calibration type held in the
 * RunContext, and the statistics are added only when non-rejected replicates exist.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Defines the available user choices when a method is complete.
    /// </summary>
    public class TitrantCalibrationExitSaveOrExitPresenter
        : SequencablePresenter<IListBoxSelectionView>
    {
        #region Fields

        /// <summary>
        /// Current context.
        /// </summary>
        private readonly RunContext _context;

        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the TitrantCalibrationExitSaveOrExitPresenter class.
        /// </summary>
        /// <param name="view">Presenter's view.</param>
        /// <param name="context">Current context.</param>
        /// <param name="instrument">Instrument.</param>
        public TitrantCalibrationExitSaveOrExitPresenter(IListBoxSelectionView view, RunContext context, ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            // The context is dereferenced in the base call to get its sequencer, so it must not be
            // null.
            _context = context;
        }

        #region Overriden Methods

        /// <inheritdoc />
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Debug, "NAV", "{0}.InitializePresentation", this);
            // Any volume calibration type other than None shows the volume calibration title.
            View.Text = _context.VolumeCalibrationType == VolumeCalibrationType.None
                ? Resources.TitrantCalibration
                : Resources.VolumeCalibration;
            View.SetTitleIcon(TitleIcon.Home);
            View.SelectionMessage = Resources.TitrantCalibrationActionSelectionMessage;

            // Rejected replicates are left out of the count. When none remain, no standard
            // deviation statistics are shown.
            var replicates = _context.AnalysisSequencer.Result.AnalysisResults.Replicates.Where(sar => !sar.Rejected);
            var replicatesCount = replicates.Count();

            // Both loops stop after their first pass, so only the first operation result of the
            // first final result is shown. If Final, or its first result, is empty, WarningMessage
            // is left unchanged. Example with replicates: "Name: result,  statistics", where the
            // statistics string comes from ResolutionHelper.
            foreach (var result in _context.AnalysisSequencer.Result.AnalysisResults.Final)
            {
                foreach (var operationResult in result)
                {
                    if (replicatesCount > 0)
                    {
                        View.WarningMessage = string.Format(CultureInfo.InvariantCulture, "{0}: {1},  {2}",
                            operationResult.Name, operationResult.Result, ResolutionHelper.StatisticToString(
                                operationResult.StandardDeviation,
                                operationResult.RelativeStandardDeviation,
                                operationResult.Result.Resolution,
                                operationResult.Result.UnitDescription));
                    }
                    else
                    {
                        View.WarningMessage = string.Format(CultureInfo.InvariantCulture, "{0}: {1}",
                            operationResult.Name, operationResult.Result);
                    }
                    break;
                }
                break;
            }

            // The Selection values cast to int are the choice ids that the Ok branch compares
            // against.
            View.AddChoice((int)Selection.SaveAndExit, Resources.SaveAndExit);
            View.AddChoice((int)Selection.Exit, Resources.RejectAndExit);
        }

        /// <inheritdoc />
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Abort, ButtonState.None, ButtonState.Ok);
        }

        /// <inheritdoc />
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                // Process and Abort both reject the calibration. This uses RejectCalibration,
                // which differs from the RejectFullCalibration sent by the Exit choice.
                case ButtonState.Process:
                case ButtonState.Abort:
                    SetUserChoice(UserChoice.RejectCalibration);
                    break;
                case ButtonState.Ok:
                    switch (View.ChoiceSelected)
                    {
                        case (int)Selection.SaveAndExit:
                            // The saving message depends on the sequencer type: a
                            // TitrantCalibrationSequencer gets the titrant text, and any other
                            // sequencer gets the volume text. The message box is shown before the
                            // choice is passed to the sequencer.
                            if (_context.AnalysisSequencer is TitrantCalibrationSequencer)
                            {
                                View.ShowUserMessageBox(Resources.SavingTitrantCalibration, UserMessageBoxType.MessageBox, null);
                            }
                            else
                            {
                                View.ShowUserMessageBox(Resources.SavingVolumeCalibration, UserMessageBoxType.MessageBox, null);
                            }
                            SetUserChoice(UserChoice.ValidateCalibration);
                            break;
                        case (int)Selection.Exit:
                            SetUserChoice(UserChoice.RejectFullCalibration);
                            break;
                    }
                    // Any other button state is ignored here and is not passed to the base
                    // presenter.
                    break;
            }
        }

        #endregion Overriden Methods

        #region Inner types

        /// <summary>
        /// Defines the user choices.
        /// </summary>
        private enum Selection
        {
            /// <summary>
            /// Save result (calibration) and exit.
            /// </summary>
            SaveAndExit = 0,

            /// <summary>
            /// No result (no calibration) and exit.
            /// </summary>
            Exit
        }

        #endregion Inner types
    }
}
