/*
 * Drives the screens of a sample batch or calibration run. It picks the first screen, maps
 * navigation profiles to run presenters, and turns analysis states into profiles.
 * GetInitialPresenter decides whether the password checker must come before the launch screen.
 * GetNavigationTarget first handles exits to the home navigator and the back shortcut, then
 * matches the profile. GetAnalysisNavigationProfile produces the profiles that GetNavigationTarget
 * resolves; for example ShowError becomes FatalError, which opens the Error presenter. Terminate
 * becomes RunBegin, which GetNavigationTarget treats as leaving for the home navigator.
 */
using System;
using AnalysisState = ElriLix.Geneva.Toutatis.WinCE.Business.Processes.AnalysisState;
using VolumeCalibrationType = ElriLix.Geneva.Toutatis.WinCE.Business.Processes.VolumeCalibrationType;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using Properties = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    internal class RunNavigator : Navigator
    {
        #region Members

        private const string ClassName = "RunNavigator";

        #endregion

        #region Ctor
        public RunNavigator(NavigatorContext context)
            : base(context)
        {
            // Nothing to do 
        }

        #endregion

        #region Public Methods


        /// <summary>
        /// Gets the initial presenter.
        /// </summary>
        /// <returns></returns>
        public override IPresentable GetInitialPresenter()
        {
            // Treated as unlocked unless the screen that switched to this navigator is a
            // CalibratePresenter.
            bool isInstrumentLocked = false;

            // The as cast gives null for any other kind of current presenter, so the instrument is
            // only read from a CalibratePresenter.
            var calibratePresenter = Context.CurrentPresenter as CalibratePresenter;

            if (calibratePresenter != null)
            {
                //this data is required for updating the button state there and dont have a DataContext properly set.
                isInstrumentLocked = calibratePresenter.Instrument.IsLocked;
            }

            // A password is needed only when all three conditions hold. The action must be the
            // sampling-batch one, which HomeNavigator sets when a batch is launched from the
            // Calibration screen. SecuritySampleVolumeCalibration must be on. The current screen
            // must not be the volume application selection.
            bool isSecurityCheckNecessary = (Context.PasswordVerificationAction == PasswordVerificationAction.PasswordVerificationNeededForSamplingBatch)
                && Context.SystemSettingsProvider.CurrentSettings.SecuritySampleVolumeCalibration && !(Context.CurrentPresenter.Id == PresentableId.CalibrationVolumeApplicationSelection);
            // A locked instrument goes straight to the launch screen, even when the password check
            // would otherwise be needed.
            if (!isSecurityCheckNecessary || isInstrumentLocked)
            {
                return Context.Factory.GetPresenter(PresentableId.Run_Launch);
            }
            else
            {
                // The checker is given SampleBatchLaunch. When it hands that profile back,
                // GetNavigationTarget maps it to Run_Launch.
                var systemSecurityPasswordCheckerPresenter = Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker);
                ((SystemSecurityPasswordCheckerPresenter)systemSecurityPasswordCheckerPresenter).Profile = NavigationProfile.SampleBatchLaunch;
                return systemSecurityPasswordCheckerPresenter;
            }
        }

        /// <summary>
        /// Gets the navigation target.
        /// </summary>
        /// <param name="args">Navigation arguments</param>
        /// <param name="changeNavigator">if set to <c>true</c> [change navigator].</param>
        /// <returns></returns>
        public override IPresentable GetNavigationTarget(NavigationEventArgs args, Action<Navigator> changeNavigator)
        {
            // Shortcut to run (from online mode in preparation), and the Home key
            if (args.Profile == NavigationProfile.RunBegin || args.Mode == NavigationMode.Home)
            {
                // RunBegin, which is the profile for AnalysisState.Terminate, and the Home mode
                // both end run navigation. The home navigator takes over and nothing is returned.
                changeNavigator(new HomeNavigator(Context));
                return null;
            }

            // Shortcut to home (from alarms during calibration)
            if (args.Profile == NavigationProfile.None && (args.Mode == NavigationMode.Forward || args.Mode == NavigationMode.Back))
            {
                // From the first run screens (launch or password checker), Back or Forward with no
                // profile leaves for the home navigator. From any later screen, the previous
                // presenter is requested again by its id.
                if (Context.CurrentPresenter.Id == PresentableId.Run_Launch || Context.CurrentPresenter.Id == PresentableId.SystemSettings_Security_PasswordChecker)
                {
                    changeNavigator(new HomeNavigator(Context));
                    return null;
                }
                return Context.Factory.GetPresenter(Context.PreviousPresenter.Id);
            }

            // Switch to error mode
            if (args.Profile == NavigationProfile.FatalError)
            {
                // FatalError, which comes from AnalysisState.ShowError, opens the error screen
                // before any other profile is considered.
                return Context.Factory.GetPresenter(PresentableId.Error);
            }

            // Navigate through run related presenters
            if (args.Profile == NavigationProfile.CalibrateElectrode)
            {
                // The remaining profiles each map to one presenter and are tested in order. A None
                // profile outside Forward and Back matches nothing here and ends with null.
                return Context.Factory.GetPresenter(PresentableId.ElectrodeCalibrationLaunch);
            }
            else if (args.Profile == NavigationProfile.CalibrateTitrant)
            {
                return Context.Factory.GetPresenter(PresentableId.CalibrationTitrantLaunch);
            }
            else if (args.Profile == NavigationProfile.CalibrateVp)
            {
                return Context.Factory.GetPresenter(PresentableId.CalibrationVolumeApplicationSelection);
            }
            else if (args.Profile == NavigationProfile.GoToSameView)
            {
                return Context.Factory.GetPresenter(PresentableId.Run_SampleName);
            }
            else if (args.Profile == NavigationProfile.GoToOperatorChoiceListViewOnSort)
            {
                return Context.Factory.GetPresenter(PresentableId.Run_OperatorId);
            }
            else if (args.Profile == NavigationProfile.GoToMachineInformationViewOnSort)
            {
                return Context.Factory.GetPresenter(PresentableId.Run_Information);
            }
            else if (args.Profile == NavigationProfile.ElectrodeSelection)
            {
                return Context.Factory.GetPresenter(PresentableId.ElectrodeSelection);
            }
            else if (args.Profile == NavigationProfile.RunStart)
            {
                return Context.Factory.GetPresenter(PresentableId.Run_Start);
            }
            else if (args.Profile == NavigationProfile.RunCalibrationStart)
            {
                return Context.Factory.GetPresenter(PresentableId.TitrantCalibrationStart);
            }
            else if (args.Profile == NavigationProfile.RunSampleWeightInput)
            {
                return Context.Factory.GetPresenter(PresentableId.Run_SampleWeightInput);
            }
            else if (args.Profile == NavigationProfile.RunSampleInjection)
            {
                return Context.Factory.GetPresenter(PresentableId.Run_SampleInjection);
            }
            else if (args.Profile == NavigationProfile.RunMeasurement)
            {
                return Context.Factory.GetPresenter(PresentableId.Run_Measurement);
            }
            else if (args.Profile == NavigationProfile.RunTitration)
            {
                // Titration, auxiliary addition, excess titrant, leveling and stirring each have
                // their own presenter, chosen by the profile GetAnalysisNavigationProfile gives
                // for the matching state.
                return Context.Factory.GetPresenter(PresentableId.RunTitration);
            }
            else if (args.Profile == NavigationProfile.RunSolutionAddition)
            {
                return Context.Factory.GetPresenter(PresentableId.RunAuxiliaryAddition);
            }
            else if (args.Profile == NavigationProfile.RunExcessTitrantAddition)
            {
                return Context.Factory.GetPresenter(PresentableId.RunExcessTitrantAddition);
            }
            else if (args.Profile == NavigationProfile.RunLeveling)
            {
                return Context.Factory.GetPresenter(PresentableId.RunLeveling);
            }
            else if (args.Profile == NavigationProfile.RunStirring)
            {
                return Context.Factory.GetPresenter(PresentableId.RunStirring);
            }
            else if (args.Profile == NavigationProfile.RunApplicationResult)
            {
                return Context.Factory.GetPresenter(PresentableId.RunApplicationResult);
            }
            else if (args.Profile == NavigationProfile.RunContinue)
            {
                return Context.Factory.GetPresenter(PresentableId.RunContinue);
            }
            else if (args.Profile == NavigationProfile.RunMessage)
            {
                return Context.Factory.GetPresenter(PresentableId.RunMessage);
            }
            else if (args.Profile == NavigationProfile.RunInputValue)
            {
                return Context.Factory.GetPresenter(PresentableId.RunInputValue);
            }
            else if (args.Profile == NavigationProfile.KfCellManagement)
            {
                return Context.Factory.GetPresenter(PresentableId.KfCellManagement);
            }
            else if (args.Profile == NavigationProfile.KfCellConditioning)
            {
                return Context.Factory.GetPresenter(PresentableId.KfCellConditioning);
            }
            else if (args.Profile == NavigationProfile.CalibrationWarning)
            {
                // CalibrationWarning is the profile for a rejected titrant calibration, so that
                // state opens the warning screen.
                return Context.Factory.GetPresenter(PresentableId.CalibrationWarning);
            }
            else if (args.Profile == NavigationProfile.CalibrationTitrantContinue)
            {
                return Context.Factory.GetPresenter(PresentableId.TitrantCalibrationContinue);
            }
            else if (args.Profile == NavigationProfile.CalibrationTitrantSaveOrRejectExit)
            {
                return Context.Factory.GetPresenter(PresentableId.TitrantCalibrationExitSaveOrRejectExit);
            }
            else if (args.Profile == NavigationProfile.SampleBatchLaunch)
            {
                // SampleBatchLaunch arrives from the password checker after a correct password and
                // opens the launch screen.
                return Context.Factory.GetPresenter(PresentableId.Run_Launch);
            }
            // An unmatched profile returns null and leaves the navigator unchanged.
            return null;
        }
        /// <summary>
        /// Used to Display the current menu state to user. For example in Log View
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return ClassName;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Turns each analysis state into the profile that GetNavigationTarget resolves.
        /// SampleAnalysisResult and TitrantCalibrationResult both give RunApplicationResult, so the
        /// two result kinds share one screen. Any state without a branch gives None.
        /// </summary>
        internal override NavigationProfile GetAnalysisNavigationProfile(AnalysisState analysisState)
        {
            if (analysisState == AnalysisState.ShowError)
            {
                return NavigationProfile.FatalError;
            }
            else if (analysisState == AnalysisState.Start)
            {
                return NavigationProfile.RunStart;
            }
            else if (analysisState == AnalysisState.TitrantCalibrationStart)
            {
                return NavigationProfile.RunCalibrationStart;
            }
            else if (analysisState == AnalysisState.ElectrodeSelection)
            {
                return NavigationProfile.ElectrodeSelection;
            }
            else if (analysisState == AnalysisState.Measurement)
            {
                return NavigationProfile.RunMeasurement;
            }
            else if (analysisState == AnalysisState.TitrationPending)
            {
                return NavigationProfile.RunTitration;
            }
            else if (analysisState == AnalysisState.SampleFilling)
            {
                return NavigationProfile.RunSampleWeightInput;
            }
            else if (analysisState == AnalysisState.SampleInjection)
            {
                return NavigationProfile.RunSampleInjection;
            }
            else if (analysisState == AnalysisState.SampleAnalysisResult)
            {
                return NavigationProfile.RunApplicationResult;
            }
            else if (analysisState == AnalysisState.Continue)
            {
                return NavigationProfile.RunContinue;
            }
            else if (analysisState == AnalysisState.Stirring)
            {
                return NavigationProfile.RunStirring;
            }
            else if (analysisState == AnalysisState.Leveling)
            {
                return NavigationProfile.RunLeveling;
            }
            else if (analysisState == AnalysisState.AuxiliaryAddition)
            {
                return NavigationProfile.RunSolutionAddition;
            }
            else if (analysisState == AnalysisState.AddExcessTitrant)
            {
                return NavigationProfile.RunExcessTitrantAddition;
            }
            else if (analysisState == AnalysisState.Terminate)
            {
                // Terminate yields RunBegin, so the end of a run leaves for the home navigator
                // instead of opening a run screen.
                return NavigationProfile.RunBegin;
            }
            else if (analysisState == AnalysisState.Message)
            {
                return NavigationProfile.RunMessage;
            }
            else if (analysisState == AnalysisState.InputValue)
            {
                return NavigationProfile.RunInputValue;
            }
            else if (analysisState == AnalysisState.CellManagement)
            {
                return NavigationProfile.KfCellManagement;
            }
            else if (analysisState == AnalysisState.CellConditioning)
            {
                return NavigationProfile.KfCellConditioning;
            }
            else if (analysisState == AnalysisState.TitrantCalibrationResult)
            {
                return NavigationProfile.RunApplicationResult;
            }
            else if (analysisState == AnalysisState.TitrantCalibrationReplicate)
            {
                return NavigationProfile.CalibrationTitrantContinue;
            }
            else if (analysisState == AnalysisState.TitrantCalibrationSaveExitOrRejectExit)
            {
               return NavigationProfile.CalibrationTitrantSaveOrRejectExit;
            }
            else if (analysisState == AnalysisState.TitrantCalibrationReject)
            {
                return NavigationProfile.CalibrationWarning;
            }
            else
            {
                // With None and a mode other than Forward or Back, GetNavigationTarget returns
                // null. With Forward or Back, None triggers the back shortcut.
                return NavigationProfile.None;
            }
        }
        #endregion
    }
}
