/*
 * Lists the loaded applications that can be used for a volume calibration and starts the
 * calibration flow for the one the operator or the connected PC picks. At initialization each
 * eligible application is added to the view and to the PC choice list, and its position in the
 * full application array is recorded. On Next, the selected entry is mapped back through that
 * record to set the context's application and calibration type, and the flow moves to the matching
 * next view. A remote SelectedChoice command selects an entry by index and runs the same Next
 * path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class VolumeCalibrationApplicationSelectionPresenter : Presenter<IListBoxSelectionView>
    {
        /// <summary>
        /// Filled at initialization and indexed through _matchIndex; it is used only after
        /// InitializePresentation has run.
        /// </summary>
        private ToutatisApplication[] _applicationsAsArray;
        private readonly RunContext _context;
        /// <summary>
        /// Maps each view choice index to the application's position in _applicationsAsArray. For
        /// example, if only applications 1 and 3 qualify, this holds [1, 3], so choice 1 selects
        /// application 3.
        /// </summary>
        private readonly List<int> _matchIndex;

        public VolumeCalibrationApplicationSelectionPresenter(IListBoxSelectionView view, RunContext context, ToutatisInstrument instrument) : base(view, instrument)
        {
            _context = context;
            _matchIndex = new List<int>();
        }

        #region "Overridden Methods"

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Debug, "NAV", "{0}.InitializePresentation", this);

            HomeButtonState = true;
            View.Text = Resources.VolumeCalibration;
            View.SetTitleIcon(TitleIcon.Blank);
            View.WarningMessage = Resources.SeveralApplicationsContainCalibrationParameters;
            string message = Resources.SelectApplicationToUse;
            View.SelectionMessage = message;

            var applications = _context.ApplicationsLoaded.AllItems;
            // The loaded items are materialized once so the indexes recorded now still point to
            // the same applications when Next is pressed.
            _applicationsAsArray = applications as ToutatisApplication[] ?? applications.ToArray();
            int index = 0;
            int i = 0;
            var applicationNames = new List<string>();
            foreach (var application in _applicationsAsArray)
            {
                if (VolumeCalibrationPossible(application))
                {
                    // Choice indexes run from 0 to one less than the number of eligible
                    // applications, in the same order as applicationNames, so the view and the PC
                    // list agree.
                    View.AddChoice(index, application.Name, ChoiceAppearence.Normal);
                    _matchIndex.Add(i);
                    ++index;
                    applicationNames.Add(application.Name);
                }
                ++i;
            }
            Instrument.CommunicationManager.SendChoice(message, applicationNames.ToArray());
        }

        /// <summary>
        /// An application qualifies when at least one of its methods is a leveling method active on
        /// sample analysis and its volume calibration defines a solution concentration.
        /// </summary>
        private static bool VolumeCalibrationPossible(ToutatisApplication application)
        {
            foreach (Method method in application.Methods)
            {
                var leveledMethod = method as LevelingMethod;
                if (leveledMethod != null && leveledMethod.ActiveOnSampleAnalysis && application.VolumeCalibration.SolutionConcentration != null)
                    return true;
            }
            return false;
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Previous, ButtonState.None, ButtonState.Next);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Next:
                    // Standard solutions go to syringe calibration behind a password check, as
                    // titrant 1 or titrant 2; a sample solution goes to the closed-system test.
                    // Any other solution type leaves the context and the view unchanged.
                    switch (_applicationsAsArray[_matchIndex[View.ChoiceSelected]].VolumeCalibration.SolutionType)
                    {
                        case SolutionType.Standard1:
                            _context.Application = _applicationsAsArray[_matchIndex[View.ChoiceSelected]];
                            _context.VolumeCalibrationType = VolumeCalibrationType.Titrant1;
                            OnNavigationRequested(NavigationMode.Go, NavigationProfile.VerifyPasswordAndCalibrateSyringe);
                            break;
                        case SolutionType.Standard2:
                            _context.Application = _applicationsAsArray[_matchIndex[View.ChoiceSelected]];
                            _context.VolumeCalibrationType = VolumeCalibrationType.Titrant2;
                            OnNavigationRequested(NavigationMode.Go, NavigationProfile.VerifyPasswordAndCalibrateSyringe);
                            break;
                        case SolutionType.Sample:
                            _context.Application = _applicationsAsArray[_matchIndex[View.ChoiceSelected]];
                            _context.VolumeCalibrationType = VolumeCalibrationType.Sample;
                            OnNavigationRequested(NavigationMode.Go, NavigationProfile.PerformTestOfClosedSystem);
                            break;
                    }
                    break;
                case ButtonState.Previous:
                case ButtonState.BackHome:
                case ButtonState.Left:
                    // Going back always returns to the main home page, not to the previous view.
                    OnNavigationRequested(NavigationMode.HomeProfile, NavigationProfile.HomePageMain);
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
                case ExternalCommandType.SelectedChoice:
                    var index = (int)command.Parameter;
                    // An out-of-range index from the PC surfaces here as an exception from the
                    // view or from the _matchIndex lookup, and it is reported to the PC as a
                    // failed command.
                    try
                    {
                        View.ChoiceSelected = index;
                        ProcessButtonSelected(ButtonState.Next);
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        Instrument.CommunicationManager.SendCommandExecutionSuccess(false);
                    }
                    // The command is reported as handled even when it failed, because the failure
                    // has already been sent to the PC.
                    return true;
                default:
                    return base.ProcessExternalCommand(command);
            }
        }
        #endregion
    }
}
