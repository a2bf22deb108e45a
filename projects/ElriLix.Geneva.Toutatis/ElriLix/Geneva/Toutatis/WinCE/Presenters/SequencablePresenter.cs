/*
 * Base class for presenters that run inside an analysis process: they hand the user's answers back
 * to the analysis sequencer and fill the run header (title, icon, solution, titrant, operator)
 * from a RunContext. Subclasses call SetUserChoice from their button handling. External commands
 * from the PC link go through ProcessExternalCommand, which turns them into the same ButtonState
 * values a local key press gives, so subclasses handle both in one place. SetRunformations picks
 * one of three layouts: volume calibration, sample analysis or titrant calibration.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Defines the user responses for user input steps.
    /// </summary>
    /// <typeparam name="TView">Defines the type of of view controlled by the class.</typeparam>
    public abstract class SequencablePresenter<TView>
        : Presenter<TView>
        where TView : class, IView
    {
        /// <summary>
        /// Analysis sequencer.
        /// </summary>
        private readonly AnalysisSequencer _sequencer;

        /// <summary>
        /// Initializes a new instance of the SequencablePresenter class.
        /// </summary>
        /// <param name="view">Presenter's view.</param>
        /// <param name="sequencer">Analysis process.</param>
        /// <param name="instrument">Instrument.</param>
        protected SequencablePresenter(TView view, AnalysisSequencer sequencer, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            // A null sequencer is accepted only when the instrument has no current process.
            // SetUserChoice and the sample-analysis branch of SetRunformations read _sequencer, so
            // they need one to have been given.
            if ((instrument.CurrentProcess != ToutatisProcess.None) && (sequencer == null))
            {
                throw new ArgumentNullException(nameof(sequencer));
            }

            _sequencer = sequencer;
        }

        /// <summary>
        /// Sets the user response and return to the analysis state machine.
        /// </summary>
        /// <param name="choice">User response.</param>
        protected void SetUserChoice(UserChoice choice)
        {
            // The stop permission is cleared before the sequencer gets the choice, so the flag is
            // already off for whatever the sequencer does next in response.
            ProcessStopCommandAllowed = false;
            _sequencer.SetUserChoice(choice);
        }

        /// <summary>
        /// Updates buttons states and display message box if needed when a command related to the state inputs is received
        /// during an analysis process.
        /// </summary>
        /// <param name="command">Command received.</param>
        /// <returns>true if the command was implemented, else false.</returns>
        protected override bool ProcessExternalCommand(ExternalCommand command)
        {
            // Each handled command becomes a button press: Rinse becomes Process,
            // UserBlockValidate becomes Validate, Abort becomes AbortConfirmation and ProcessStop
            // becomes ExitRun. A subclass's ProcessButtonSelected then decides what the press
            // means.
            switch (command.Type)
            {
                case ExternalCommandType.Rinse:
                    ProcessButtonSelected(ButtonState.Process);
                    break;
                case ExternalCommandType.UserBlockValidate:
                    ProcessButtonSelected(ButtonState.Validate);
                    break;
                case ExternalCommandType.Abort:
                    ProcessButtonSelected(ButtonState.AbortConfirmation);
                    break;
                case ExternalCommandType.ProcessStop:
                    ProcessButtonSelected(ButtonState.ExitRun);
                    break;
                default:
                    // Any other command type goes to the base presenter, and its result
                    // (implemented or not) is returned as is.
                    return base.ProcessExternalCommand(command);
            }

            return true;
        }

        /// <summary>
        /// Sets the IRun Information (Title, SampleAnalysisType,...).
        /// </summary>
        /// <param name="context">Context.</param>
        protected void SetRunformations(RunContext context)
        {
            // Same as the mass overload with mass false, so a weighed solution shows only its
            // name.
            SetRunformations(context, false);
        }

        /// <summary>
        /// Sets the IRun Information (Title, SampleAnalysisType,...).
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="mass">If it is a mass analysis, true, else false.</param>
        protected void SetRunformations(RunContext context, bool mass)
        {
            // ***************
            // Volume or Titrant Calibration
            // ***************
            var runView = View as IRunMethodBaseView;
            // Volume calibration is checked first, whatever type the sequencer is, so a volume
            // calibration run with a TitrantCalibrationSequencer still gets the volume layout.
            if (context.VolumeCalibrationType != VolumeCalibrationType.None)
            {
                // Title text and icon are set before the run-view check, so a view that is not an
                // IRunMethodBaseView still gets them.
                View.SetTitleIcon(TitleIcon.Home);
                View.Text = Resources.VolumeCalibration;
                if (runView == null)
                {
                    return;
                }
                runView.AnalysisType = AnalysisType.Volume;
                runView.Solution = context.Solution == null ? string.Empty : context.Solution.ToString();
                // Titrant1 and Sample both use the application's first titrant (index 0), and
                // Titrant2 uses the second (index 1). Any other value leaves runView.Titrant
                // unchanged.
                switch (context.VolumeCalibrationType)
                {
                    case VolumeCalibrationType.Titrant1:
                    case VolumeCalibrationType.Sample:
                        runView.Titrant = context.Application.Titrants[0]
                            .GetTitrantShortInformation();
                        break;
                    case VolumeCalibrationType.Titrant2:
                        runView.Titrant = context.Application.Titrants[1]
                            .GetTitrantShortInformation();
                        break;
                }
                return;
            }

            // *****************
            // Sample Analysis
            // *****************
            if (context.AnalysisSequencer is SampleAnalysisSequencer)
            {
                View.Text = context.Application.Name;
                View.SetTitleIcon(TitleIcon.SampleAnalysis);
                if (runView == null)
                {
                    return;
                }

                // The operator is read from this presenter's own sequencer, not from
                // context.AnalysisSequencer.
                runView.Operator = _sequencer.SelectedUser.ToString();
                runView.SampleAnalysisType = context.SampleAnalysisType;

                // Solution text by case: with mass true, or with an amount that is not a weight,
                // the full ToString is shown. With mass false and a weighed amount, only Name is
                // shown. For example, a weighed sample with mass false shows just its name. In
                // both the mass and the non-weight cases, a DefineBlank run casts Solution to
                // Sample and shows its blank form. A null solution gives an empty string.
                if (mass)
                {
                    runView.Solution = context.Solution == null
                        ? string.Empty
                        : (context.SampleAnalysisType == SampleAnalysisType.DefineBlank)
                            ? ((Sample)context.Solution).ToStringAsBlank()
                            : context.Solution.ToString();
                }
                else if (context.Solution != null && context.Solution.Amount.IsWeight)
                {
                    // In the weighed case, DefineBlank still casts Solution to Sample. Solution
                    // must not be null here, which the test above ensures.
                    runView.Solution = (context.SampleAnalysisType == SampleAnalysisType.DefineBlank)
                        ? ((Sample)context.Solution).ToStringAsBlank()
                        : context.Solution.Name;
                }
                else
                {
                    runView.Solution = context.Solution == null
                        ? string.Empty
                        : (context.SampleAnalysisType == SampleAnalysisType.DefineBlank)
                            ? ((Sample)context.Solution).ToStringAsBlank()
                            : context.Solution.ToString();
                }

                return;
            }

            // ***********************
            // Titrant Calibration
            // ***********************
            if (context.AnalysisSequencer is TitrantCalibrationSequencer)
            {
                View.SetTitleIcon(TitleIcon.Home);
                View.Text = Resources.TitrantCalibration;
                if (runView == null)
                {
                    return;
                }

                // The solution rules are the same as in the sample branch, except that no blank
                // form is used here.
                runView.AnalysisType = AnalysisType.Calibration;
                if (mass)
                {
                    runView.Solution = context.Solution == null ? string.Empty : context.Solution.ToString();
                }
                else if (context.Solution != null && context.Solution.Amount.IsWeight)
                {
                    runView.Solution = context.Solution.Name;
                }
                else
                {
                    runView.Solution = context.Solution == null ? string.Empty : context.Solution.ToString();
                }
                var calibrationSequencer = context.AnalysisSequencer as TitrantCalibrationSequencer;
                // The titrant shown is the Key of the sequencer's user-selected calibrable titrant
                // pair.
                var titrant = calibrationSequencer.UserSelectedCalibrableTitrant.Key;
                runView.Titrant = titrant.GetTitrantShortInformation();
            }
        }
    }
}
