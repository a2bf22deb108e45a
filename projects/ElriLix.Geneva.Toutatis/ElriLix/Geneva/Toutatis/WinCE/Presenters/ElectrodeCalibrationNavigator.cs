/*
 * Drives screen navigation during an electrode calibration by mapping analysis states to
 * navigation profiles and profiles to presenters taken from the context's factory.
 * GetInitialPresenter opens the launch screen, behind the system password checker when electrode
 * calibration security is on and the instrument is not locked. GetAnalysisNavigationProfile turns
 * the sequencer's state into a profile. GetNavigationTarget turns a navigation request, made of a
 * mode and a profile, into the next presenter. When the calibration is left, it instead hands
 * control to a new HomeNavigator through the changeNavigator callback and returns null.
 */
using System;
using System.Diagnostics;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    internal class ElectrodeCalibrationNavigator : Navigator
    {
        private const string ClassName = "ElecCalNavigator";

        public ElectrodeCalibrationNavigator(NavigatorContext context)
            : base(context)
        {
        }

        public override IPresentable GetInitialPresenter()
        {
            // The lock state is only read when the current presenter is a CalibratePresenter. From
            // any other screen, the instrument counts as unlocked here.
            bool isLocked = false;
            CalibratePresenter calibratePresenter = Context.CurrentPresenter as CalibratePresenter;
            if (calibratePresenter != null)
            {
                isLocked = calibratePresenter.Instrument.IsLocked;
            }
            // A locked instrument skips the password check even when security is enabled.
            if (!Context.SystemSettingsProvider.CurrentSettings.SecurityElectrodeCalibration || isLocked)
                // no password protection
            {
                return Context.Factory.GetPresenter(PresentableId.ElectrodeCalibrationLaunch);
            }
            // The profile tells the password checker where to go after a correct password, here
            // the same launch screen the unprotected path opens.
            var passwordChecker = (SystemSecurityPasswordCheckerPresenter)Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker);
            passwordChecker.Profile = NavigationProfile.ElectrodeCalibrationLaunch;
            return passwordChecker;
        }

        internal override NavigationProfile GetAnalysisNavigationProfile(AnalysisState analysisState)
        {
            switch(analysisState)
            {
                case AnalysisState.ShowError:
                    return NavigationProfile.Error;
                case AnalysisState.Stirring:
                    return NavigationProfile.ElectrodeCalibrationStirringDelay;
                case AnalysisState.Measurement:
                    return NavigationProfile.ElectrodeCalibrationMeasurement;
                case AnalysisState.ElectrodeSelection:
                    return NavigationProfile.ElectrodeSelection;
                case AnalysisState.ElectrodeCalibrationApplicationSelection:
                    return NavigationProfile.ElectrodeCalibrationApplicationSelection;
                case AnalysisState.ElectrodeCalibrationStart:
                    return NavigationProfile.ElectrodeCalibrationStart;
                case AnalysisState.ElectrodeCalibrationSolutionResult:
                    return NavigationProfile.ElectrodeCalibrationSolutionResult;
                case AnalysisState.ElectrodeCalibrationResult:
                    return NavigationProfile.ElectrodeCalibrationResult;
                case AnalysisState.ElectrodeCalibrationTerminate:
                    return NavigationProfile.Home;
                case AnalysisState.ElectrodeCalibrationReject:
                    return NavigationProfile.CalibrationWarning;
                // The pH and conductivity entering states lead to different profiles.
                // GetNavigationTarget then sends both profiles to the same SolutionEntering
                // presenter.
                case AnalysisState.ElectrodeCalibrationpHEntering:
                    return NavigationProfile.ElectrodeCalibrationSolutionEntering;
                case AnalysisState.ElectrodeCalibrationConductivityEntering:
                    return NavigationProfile.ElectrodeCalibrationCreateNewReplicate;
                // States not listed here give None, which GetNavigationTarget treats like
                // ElectrodeCalibrationStart.
                default:
                    // let's put a breakpoint here if we hit this!
                    Debugger.Break();
                    return NavigationProfile.None;
            }
        }

        public override IPresentable GetNavigationTarget(NavigationEventArgs args, Action<Navigator> changeNavigator)
        {
            // Each branch either returns a presenter, or switches navigator and returns null so
            // the caller keeps to the new navigator's target.
            switch (args.Mode)
            {
                case NavigationMode.Cancel:
                case NavigationMode.Back:
                    // Backing out of the password check, the launch screen or the start screen
                    // leaves the calibration for home. From any deeper screen, Back and Cancel
                    // return to the start screen.
                    switch (Context.CurrentPresenter.Id)
                    {
                        case PresentableId.SystemSettings_Security_PasswordChecker:
                        case PresentableId.ElectrodeCalibrationLaunch:
                        case PresentableId.ElectrodeCalibrationStart:
                            changeNavigator(new HomeNavigator(Context));
                            return null;
                        default:
                            return Context.Factory.GetPresenter(PresentableId.ElectrodeCalibrationStart);
                    }

                // Abort and Home always leave the calibration, with no confirmation step in this
                // navigator.
                case NavigationMode.Abort:
                case NavigationMode.Home:
                    changeNavigator(new HomeNavigator(Context));
                    break;

                case NavigationMode.Normal:
                case NavigationMode.Forward:
                case NavigationMode.Automatic:
                    switch(args.Profile)
                    {
                        case NavigationProfile.Error:
                            return Context.Factory.GetPresenter(PresentableId.Error);
                        case NavigationProfile.ElectrodeSelection:
                            return Context.Factory.GetPresenter(PresentableId.ElectrodeSelection);
                        case NavigationProfile.ElectrodeCalibrationApplicationSelection:
                            return Context.Factory.GetPresenter(PresentableId.ElectrodeCalibrationApplicationSelection);
                        // None shares the start screen, so an unmapped analysis state lands back
                        // at the start of the calibration.
                        case NavigationProfile.None:
                        case NavigationProfile.ElectrodeCalibrationStart:
                            return Context.Factory.GetPresenter(PresentableId.ElectrodeCalibrationStart);
                        case NavigationProfile.ElectrodeCalibrationSolutionResult:
                            return Context.Factory.GetPresenter(PresentableId.ElectrodeCalibrationSolutionResult);
                        case NavigationProfile.ElectrodeCalibrationResult:
                            return Context.Factory.GetPresenter(PresentableId.ElectrodeCalibrationResult);
                        case NavigationProfile.ElectrodeCalibrationInfo:
                            return Context.Factory.GetPresenter(PresentableId.CalibrationProbeInformation);
                        case NavigationProfile.ElectrodeCalibrationOperatorId:
                            return Context.Factory.GetPresenter(PresentableId.Run_OperatorId);
                        case NavigationProfile.ElectrodeCalibrationSolutionInformation:
                            return Context.Factory.GetPresenter(PresentableId.ElectrodeCalibrationSolutionInformation);
                        case NavigationProfile.ElectrodeCalibrationMeasurement:
                            return Context.Factory.GetPresenter(PresentableId.ElectrodeCalibrationMeasurement);
                        case NavigationProfile.ElectrodeCalibrationStirringDelay:
                            return Context.Factory.GetPresenter(PresentableId.ElectrodeCalibrationStirringDelay);
                        case NavigationProfile.ElectrodeCalibrationSolutionEntering:
                            return Context.Factory.GetPresenter(PresentableId.ElectrodeCalibrationSolutionEntering);
                        // Creating a new replicate reuses the solution entering screen, and the
                        // profile is the only difference.
                        case NavigationProfile.ElectrodeCalibrationCreateNewReplicate:
                            return Context.Factory.GetPresenter(PresentableId.ElectrodeCalibrationSolutionEntering);
                        // The Terminate state maps to this profile, so a finished calibration
                        // returns home through this branch.
                        case NavigationProfile.Home:
                            changeNavigator(new HomeNavigator(Context));
                            break;
                        case NavigationProfile.CalibrationWarning:
                            return Context.Factory.GetPresenter(PresentableId.CalibrationWarning);
                        case NavigationProfile.ElectrodeCalibrationLaunch:
                            return Context.Factory.GetPresenter(PresentableId.ElectrodeCalibrationLaunch);
                    }
                    // Profiles not handled above, such as ElectrodeCalibrationInfo's siblings from
                    // other workflows, return null without changing navigator.
                    break;
            }

            return null;
        }

        public override string  ToString()
        {
            return ClassName;
        }
    }
}
