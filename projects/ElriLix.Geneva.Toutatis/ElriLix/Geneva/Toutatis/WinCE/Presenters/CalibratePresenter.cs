/*
 * Offers the calibration choices electrode, titrant and volume, adding volume only when at least
 * one loaded application qualifies for volume calibration. InitializePresentation records the
 * positions of the qualifying applications within the loaded applications. On Select, the Volume
 * choice uses those positions: with more than one match it opens a picker screen. With a single
 * match it makes that application the context application and routes by its volume calibration
 * solution type. External commands set a choice and then reuse the same Select path.
 */
using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class CalibratePresenter : Presenter<IListBoxSelectionView>
    {
        /// <summary>
        /// The enum values double as the choice ids given to the view, so View.ChoiceSelected is
        /// compared against them.
        /// </summary>
        enum Selection
        {
            Electrode,
            Titrant,
            Volume
        }

        /// <summary>
        /// Positions within the array built from ApplicationsLoaded.AllItems in enumeration order.
        /// Select rebuilds that array and relies on it having the same order.
        /// </summary>
        private List<int> _matchIndex;

        private readonly RunContext _context;

        private IApplicationsRepository _applicationsRepository;

        public CalibratePresenter(IListBoxSelectionView view, RunContext context, IApplicationsRepository applicationsRepository, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _context = context;
            _applicationsRepository = applicationsRepository;
            _matchIndex = new List<int>();
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);

            HomeButtonState = true;
            View.Text = Resources.Calibrate;
            View.SetTitleIcon(TitleIcon.CalibrateElectrode);

            View.WarningMessage = string.Empty;
            View.SelectionMessage = string.Empty;

            View.AddChoice((int)Selection.Electrode, Resources.CalibrateElectrode, ChoiceAppearence.Normal);
            View.AddChoice((int)Selection.Titrant, Resources.CalibrateTitrant, ChoiceAppearence.Normal);
            var applications = _context.ApplicationsLoaded.AllItems;
            // Uses the sequence directly when it already is an array, otherwise copies it to one
            // so it can be indexed.
            var applicationsArray = applications as ToutatisApplication[] ?? applications.ToArray();
            var index = 0;
            var volumeCalibPossible = false;
            // For example, with loaded applications [A, B, C] where only B qualifies, _matchIndex
            // becomes [1] and the Volume choice is added.
            foreach (var thisApp in applicationsArray)
            {
                if (VolumeCalibrationPossible(thisApp))
                {
                    volumeCalibPossible = true;
                    _matchIndex.Add(index);
                }
                index++;
            }
            if (volumeCalibPossible)
            {
                View.AddChoice((int)Selection.Volume, Resources.CalibrateVolume, ChoiceAppearence.Normal);
            }
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Continue, ButtonState.Home, ButtonState.Select);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Select:
                    switch (View.ChoiceSelected)
                    {
                        case (int)Selection.Electrode:
                            // Electrode and titrant calibration reset the volume calibration type
                            // so that later screens do not run in volume mode.
                            _context.VolumeCalibrationType = VolumeCalibrationType.None;
                            OnNavigationRequested(NavigationMode.Continue, NavigationProfile.CalibrateElectrode);
                            break;
                        case (int)Selection.Titrant:
                            _context.VolumeCalibrationType = VolumeCalibrationType.None;
                            OnNavigationRequested(NavigationMode.Continue, NavigationProfile.CalibrateTitrant);
                            break;
                        case (int)Selection.Volume:
                            var applications = _context.ApplicationsLoaded.AllItems;
                            var applicationsArray = applications as ToutatisApplication[] ?? applications.ToArray();
                            // More than one qualifying application sends the user to a screen that
                            // chooses among them.
                            if (_matchIndex.Count() > 1)
                            {
                                OnNavigationRequested(NavigationMode.Continue, NavigationProfile.CalibrateVp);
                            }
                            else
                            {
                                // With a single match, that application becomes the context
                                // application before its solution type is inspected.
                                _context.Application = applicationsArray[_matchIndex[0]];
                                if (applicationsArray[_matchIndex[0]].VolumeCalibration != null)
                                {
                                    // Sample goes to the sample batch launch. Standard1 and
                                    // Standard2 go to volume calibration as Titrant1 and Titrant2.
                                    // Each case returns so that the fallback Back navigation below
                                    // is skipped.
                                    switch (applicationsArray[_matchIndex[0]].VolumeCalibration.SolutionType)
                                    {
                                        case SolutionType.Sample:
                                            _context.VolumeCalibrationType =
                                                VolumeCalibrationType.Sample;
                                            OnNavigationRequested(NavigationMode.Continue,
                                                NavigationProfile.SampleBatchLaunch);
                                            return;
                                        case SolutionType.Standard1:
                                            _context.VolumeCalibrationType =
                                                VolumeCalibrationType.Titrant1;
                                            OnNavigationRequested(NavigationMode.Continue,
                                                NavigationProfile.CalibrateVolume);
                                            return;
                                        case SolutionType.Standard2:
                                            _context.VolumeCalibrationType =
                                                VolumeCalibrationType.Titrant2;
                                            OnNavigationRequested(NavigationMode.Continue,
                                                NavigationProfile.CalibrateVolume);
                                            return;
                                    }
                                }
                                // Reached when the application has no volume calibration or
                                // another solution type, and it simply navigates back.
                                OnNavigationRequested(NavigationMode.Back, NavigationProfile.None);
                            }
                            break;
                    }
                    break;
                case ButtonState.Continue:
                case ButtonState.Cancel:
                case ButtonState.Back:
                    // Continue, Cancel and Back all leave the screen the same way.
                    OnNavigationRequested(NavigationMode.Back, NavigationProfile.None);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        /// <summary>
        /// True when the application has at least one LevelingMethod active on sample analysis and
        /// a VolumeCalibration with a SolutionConcentration. The calibration test does not depend
        /// on the method, so the first such method decides the result.
        /// </summary>
        private static bool VolumeCalibrationPossible(ToutatisApplication application)
        {
            foreach (var method in application.Methods)
            {
                if (!(method is LevelingMethod) || !method.ActiveOnSampleAnalysis)
                {
                    continue;
                }
                if (application.VolumeCalibration != null && application.VolumeCalibration.SolutionConcentration != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Maps remote commands onto the same button handling as the keys and returns true for
        /// every command handled here. Other commands go to the base class.
        /// </summary>
        protected override bool ProcessExternalCommand(ExternalCommand command)
        {
            switch (command.Type)
            {
                case ExternalCommandType.MenuSecondButton:
                    View.ChoiceSelected = (int)Selection.Titrant;
                    ProcessButtonSelected(ButtonState.Select);
                    return true;
                case ExternalCommandType.Calibrate:
                    View.ChoiceSelected = (int)Selection.Volume;
                    ProcessButtonSelected(ButtonState.Select);
                    return true;
                case ExternalCommandType.ApplicationId:
                    // ApplicationId selects electrode calibration after loading the context
                    // application by the name passed as the command parameter, which is cast to
                    // string.
                    View.ChoiceSelected = (int) Selection.Electrode;
                    _context.Application = _applicationsRepository.GetApplicationByName((string)command.Parameter);
                    ProcessButtonSelected(ButtonState.Select);
                    return true;
                case ExternalCommandType.Cancel:
                    ProcessButtonSelected(ButtonState.Cancel);
                    return true;
                case ExternalCommandType.Continue:
                    ProcessButtonSelected(ButtonState.Continue);
                    return true;
                default:
                    return base.ProcessExternalCommand(command);
            }
        }
    }
}
