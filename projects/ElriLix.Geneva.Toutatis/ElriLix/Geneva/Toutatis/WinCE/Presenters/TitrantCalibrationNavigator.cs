/*
 * Drives the titrant calibration screens by deciding which presenter comes next and when control
 * moves to the home navigator. GetInitialPresenter chooses between the calibration launch screen
 * and a password checker, based on the context's verification action, the security settings and
 * whether the instrument is locked. Navigation works as a two-step chain.
 * GetAnalysisNavigationProfile turns an analysis state into a NavigationProfile, and
 * GetNavigationTarget turns that profile into a presenter taken from Context.Factory. When
 * calibration should end, GetNavigationTarget passes a new HomeNavigator built on the same Context
 * to the changeNavigator callback and returns null. The password checker is tagged with a profile
 * that GetNavigationTarget later maps back to the launch screen.
 */
using System;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Navigator implementation for titrant calibration
    /// </summary>
    internal class TitrantCalibrationNavigator : Navigator
    {
        /// <summary>
        /// This short name is what ToString returns.
        /// </summary>
        private const string ClassName = "TitrantCalNavigator";

        /// <summary>
        /// Constructor, see Navigator base class
        /// </summary>
        /// <param name="context">NavigatorContext</param>
        public TitrantCalibrationNavigator(NavigatorContext context) 
            : base(context) { }

        /// <summary>
        /// The initial presenter
        /// </summary>
        /// <returns>The initial presenter</returns>
        public override IPresentable GetInitialPresenter()
        {
            // A password is never required when the action is NoPasswordVerificationNeeded. For
            // SampleCalibration it follows the SecuritySampleVolumeCalibration setting. For any
            // other action it follows SecurityTitrantCalibration; for example, action
            // TitrantCalibration with that setting false gives false.
            bool passwordRequired = (Context.PasswordVerificationAction != PasswordVerificationAction.NoPasswordVerificationNeeded) &&
                                    ((Context.PasswordVerificationAction == PasswordVerificationAction.SampleCalibration) 
                                    ? Context.SystemSettingsProvider.CurrentSettings.SecuritySampleVolumeCalibration 
                                    : Context.SystemSettingsProvider.CurrentSettings.SecurityTitrantCalibration);

            var instrumentLocked = false;
            // Lock state is only read when the current presenter is a CalibratePresenter. With any
            // other presenter, instrumentLocked stays false and only passwordRequired decides.
            var calibratePresenter = Context.CurrentPresenter as CalibratePresenter;
            if (calibratePresenter != null)
            {
                instrumentLocked = calibratePresenter.Instrument.IsLocked;
            }

            // A locked instrument skips the password check even when the settings ask for one, so
            // both conditions lead straight to the launch screen.
            if (!passwordRequired || instrumentLocked)
            {
                return Context.Factory.GetPresenter(PresentableId.CalibrationTitrantLaunch);
            }

            // The cast assumes the factory returns a SystemSecurityPasswordCheckerPresenter for
            // this id. The Profile is set so that the checker's result comes back as
            // PasswordCheckerCallerTitrantCal, which GetNavigationTarget maps to the calibration
            // launch screen.
            var returnPresenter = Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker);
            ((SystemSecurityPasswordCheckerPresenter)returnPresenter).Profile = NavigationProfile.PasswordCheckerCallerTitrantCal;
            return returnPresenter;
        }

        /// <summary>
        /// Returns the initial NavigationProfile for a given analysis state
        /// </summary>
        /// <param name="analysisState">The AnalysisState</param>
        /// <returns>The NavigationProfile</returns>
        internal override NavigationProfile GetAnalysisNavigationProfile(AnalysisState analysisState)
        {
            // Several states map to differently named profiles: CalibrationFilling gives
            // CalibrationWeight, TitrantCalibrationReject gives CalibrationWarning, and
            // TitrantCalibrationReplicate gives TitrantCalibrationContinue. Each returned profile
            // other than Home has a matching case in GetNavigationTarget.
            switch (analysisState)
            {
                case AnalysisState.TitrantCalibrationMethodSelection:
                    return NavigationProfile.SelectCalibrationMethodQuestion;

                case AnalysisState.TitrantCalibrationTitrantSelection:
                    return NavigationProfile.SelectCalibrationTitrantQuestion;

                case AnalysisState.TitrantCalibrationElectrodeSelection:
                    return NavigationProfile.SelectCalibrationElectrode;

                case AnalysisState.TitrantCalibrationStart:
                    return NavigationProfile.TitrantCalibrationStart;

                case AnalysisState.CalibrationFilling:
                    return NavigationProfile.CalibrationWeight;

                case AnalysisState.TitrantCalibrationReject:
                    return NavigationProfile.CalibrationWarning;

                case AnalysisState.TitrantCalibrationReplicate:
                    return NavigationProfile.TitrantCalibrationContinue;

                case AnalysisState.TitrantCalibrationSaveExitOrRejectExit:
                    return NavigationProfile.TitrantCalibrationExitSaveOrRejectExit;

                case AnalysisState.CellConditioning:
                    return NavigationProfile.KfCellConditioning;

                case AnalysisState.ShowError:
                    return NavigationProfile.Error;

                // Home is caught at the top of GetNavigationTarget, so terminating calibration
                // leads to the home navigator rather than to a presenter.
                case AnalysisState.TitrantCalibrationTerminate:
                    return NavigationProfile.Home;

                case AnalysisState.Message:
                    return NavigationProfile.RunMessage;

                case AnalysisState.InputValue:
                    return NavigationProfile.RunInputValue;

                case AnalysisState.SampleInjection:
                    return NavigationProfile.RunSampleInjection;

                case AnalysisState.AuxiliaryAddition:
                    return NavigationProfile.RunAuxiliary;

                case AnalysisState.Leveling:
                    return NavigationProfile.RunLeveling;

                case AnalysisState.Stirring:
                    return NavigationProfile.RunStirring;

                case AnalysisState.TitrationStandardPending:
                    return NavigationProfile.RunTitration;

                case AnalysisState.TitrantCalibrationResult:
                    return NavigationProfile.RunApplicationResult;

                // Any state not listed gives None, which GetNavigationTarget treats as a plain
                // Back/Forward/PopProfile request when it arrives with one of those modes.
                default:
                    return NavigationProfile.None;
            }
        }

        /// <summary>
        /// The Next presenter
        /// </summary>
        /// <param name="args">The next navigation event</param>
        /// <param name="changeNavigator">Change Navigator delegate</param>
        /// <returns>The Next presenter</returns>
        public override IPresentable GetNavigationTarget(NavigationEventArgs args, Action<Navigator> changeNavigator)
        {
            // Either a Home profile or a Home mode is enough. The new HomeNavigator shares this
            // Context, and the null return means this navigator supplies no presenter.
            if (args.Profile == NavigationProfile.Home || args.Mode == NavigationMode.Home)
            {
                changeNavigator(new HomeNavigator(Context));
                return null;
            }

            // This branch handles profile None arriving with PopProfile, Back or Forward. From the
            // launch screen or the password checker it leaves calibration for home. From any other
            // screen it returns to the calibration start screen; for example, Back from the weight
            // input shows TitrantCalibrationStart.
            if (args.Profile == NavigationProfile.None && (args.Mode == NavigationMode.PopProfile || args.Mode == NavigationMode.Back || args.Mode == NavigationMode.Forward))
            {
                if (Context.CurrentPresenter.Id == PresentableId.CalibrationTitrantLaunch ||
                    Context.CurrentPresenter.Id == PresentableId.SystemSettings_Security_PasswordChecker)
                {
                    changeNavigator(new HomeNavigator(Context));
                    return null;
                }
               
                return Context.Factory.GetPresenter(PresentableId.TitrantCalibrationStart);
            }

            // Some pairs of profiles share a presenter: RunInformation and
            // GoToMachineInformationViewOnSort open the same screen, as do OperatorId and
            // GoToOperatorChoiceListViewOnSort.
            switch (args.Profile)
            {
                case NavigationProfile.RunInformation:
                case NavigationProfile.GoToMachineInformationViewOnSort:
                    return Context.Factory.GetPresenter(PresentableId.Run_Information);
                case NavigationProfile.OperatorId:
                case NavigationProfile.GoToOperatorChoiceListViewOnSort:
                    return Context.Factory.GetPresenter(PresentableId.Run_OperatorId);
                case NavigationProfile.TitrantCalibrationStart:
                    return Context.Factory.GetPresenter(PresentableId.TitrantCalibrationStart);
                case NavigationProfile.SelectCalibrationElectrode:
                    return Context.Factory.GetPresenter(PresentableId.ElectrodeSelection);
                case NavigationProfile.SelectCalibrationTitrantQuestion:
                    return Context.Factory.GetPresenter(PresentableId.TitrantSelection);
                case NavigationProfile.SelectCalibrationMethodQuestion:
                    return Context.Factory.GetPresenter(PresentableId.TitrantApplicationSelection);
                case NavigationProfile.CalibrationWeight:
                    return Context.Factory.GetPresenter(PresentableId.TitrantCalibrationWeightInput);
                case NavigationProfile.RunSampleInjection:
                    return Context.Factory.GetPresenter(PresentableId.Run_SampleInjection);
                case NavigationProfile.RunTitration:
                    return Context.Factory.GetPresenter(PresentableId.RunTitration);
                case NavigationProfile.RunApplicationResult:
                    return Context.Factory.GetPresenter(PresentableId.RunApplicationResult);
                case NavigationProfile.TitrantCalibrationContinue:
                    return Context.Factory.GetPresenter(PresentableId.TitrantCalibrationContinue);
                case NavigationProfile.TitrantCalibrationExitSaveOrRejectExit:
                    return Context.Factory.GetPresenter(PresentableId.TitrantCalibrationExitSaveOrRejectExit);
                case NavigationProfile.Error:
                    return Context.Factory.GetPresenter(PresentableId.Error);
                case NavigationProfile.CalibrationWarning:
                    return Context.Factory.GetPresenter(PresentableId.CalibrationWarning);
                case NavigationProfile.KfCellConditioning:
                    return Context.Factory.GetPresenter(PresentableId.KfCellConditioning);
                case NavigationProfile.RunAuxiliary:
                    return Context.Factory.GetPresenter(PresentableId.RunAuxiliaryAddition);
                case NavigationProfile.RunLeveling:
                    return Context.Factory.GetPresenter(PresentableId.RunLeveling);
                case NavigationProfile.RunStirring:
                    return Context.Factory.GetPresenter(PresentableId.RunStirring);
                case NavigationProfile.RunMessage:
                    return Context.Factory.GetPresenter(PresentableId.RunMessage);
                case NavigationProfile.RunInputValue:
                    return Context.Factory.GetPresenter(PresentableId.RunInputValue);
                // The password checker reports back with this profile, and GetNavigationTarget
                // treats it as the go-ahead for the launch screen.
                case NavigationProfile.PasswordCheckerCallerTitrantCal:
                    return Context.Factory.GetPresenter(PresentableId.CalibrationTitrantLaunch);
                // An unknown profile returns null without calling changeNavigator, so the current
                // navigator stays in place.
                default:
                    return null;
            }
        }

        /// <summary>
        /// ToString() returns a string representation of this object
        /// </summary>
        /// <returns>string representation of this object - for debug and traceability.</returns>
        public override string ToString()
        {
            return ClassName;
        }

    }
}
