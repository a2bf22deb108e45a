/*
 * Resolves navigation requests made inside the maintenance area into the next presenter, or hands
 * control back to a HomeNavigator. GetNavigationTarget switches on the navigation mode and then on
 * the profile. It returns the presenter to show, or null when it only called changeNavigator or
 * when no case matches. Screens guarded by security settings take two passes. From the Maintenance
 * menu the password checker is returned, holding the requested profile. A later Forward from that
 * checker resolves the same profile again through the Continue branch, now with the checker as
 * current presenter. The syringe test entry also validates a licence file against the board's MAC
 * address.
 */
using System;
using System.IO;
using LicenseManagement = SyringeTestLicenseKeyGenerator;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using Properties = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Check for "HomeNavigator" for a detail explanation of the navigation process
    /// </summary>
    internal class MaintenanceNavigator : Navigator
    {
        #region Members

        /// <summary>
        /// Folder of the licence file that LicenseCheck reads; it goes through
        /// PathHelper.DevicePath before FileName is appended.
        /// </summary>
        private const string FilePath = "\\IFLASH\\Toutatis";
        private const string FileName = "Syringe Test License.txt";
        private const string ClassName = "MaintenanceNavigator";
        /// <summary>
        /// Static and overwritten on each LicenseCheck call. It holds only the last key read from
        /// the file, and _macaddress holds the last hyphen-stripped address.
        /// </summary>
        private static string _license;
        private static string _macaddress;
        /// <summary>
        /// Result of the last licence check. It is set only in the SyringeVerification and
        /// BuretteTest branch and read right after being set.
        /// </summary>
        private bool _validLicense;
        /// <summary>
        /// Static but replaced by every constructor call, so LicenseCheck uses the board
        /// information of the most recently built navigator. LicenseCheck is only called from an
        /// instance method, so a constructor has always run first.
        /// </summary>
        private static IMotherBoardInformation _motherBoardInfo;

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="MaintenanceNavigator"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public MaintenanceNavigator(NavigatorContext context)
            : base(context)
        {
            _motherBoardInfo = new MotherBoardInformation();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the initial presenter
        /// </summary>
        /// <returns></returns>
        public override IPresentable GetInitialPresenter()
        {
            // The Maintenance menu is the first screen once this navigator takes over.
            return Context.Factory.GetPresenter(PresentableId.Maintenance);
        }

        /// <summary>
        /// Gets the navigation target.
        /// </summary>
        /// <param name="args">Navigation arguments</param>
        /// <param name="changeNavigator">if set to <c>true</c> [change navigator].</param>
        /// <returns></returns>
        public override IPresentable GetNavigationTarget(NavigationEventArgs args, Action<Navigator> changeNavigator)
        {
            // Stays null for the cases that only switch navigator and for any profile with no
            // case; null is then the return value.
            IPresentable ret = null;
            switch (args.Mode)
            {
                // Refresh and Home leave the maintenance area. A new HomeNavigator is installed
                // and no presenter is returned.
                case NavigationMode.Refresh:
                case NavigationMode.Home:
                    //If the module is online or in Preparation Mode (specific to the Selection Preparation Mode, and was working before implementing the NavigationService in a static pattern)
                    changeNavigator(new HomeNavigator(Context));
                    break;
                case NavigationMode.Forward:
                case NavigationMode.Back:
                case NavigationMode.Backward:
                case NavigationMode.BackwardToStart:
                case NavigationMode.Exit:
                case NavigationMode.Normal:
                    // The tests run in order and the first match wins. Only the first two look at
                    // the mode. The profile tests after them apply to every mode in this group, so
                    // a Back with profile HomeTestPage also opens the completion screen.
                    if (args.Mode == NavigationMode.Forward && args.Profile == NavigationProfile.Refresh)
                    {
                        // The replacement presenters keep their step in static fields: a new one shows the next step
                        ret = Context.Factory.GetPresenter(Context.CurrentPresenter.Id);
                    }
                    else if (args.Mode == NavigationMode.Forward && Context.CurrentPresenter.Id == PresentableId.SystemSettings_Security_PasswordChecker)
                    {
                        // The right password: the password checker hands on the profile of the screen it guards
                        goto case NavigationMode.Continue;
                    }
                    else if (args.Profile == NavigationProfile.Temperature)
                    {
                        // The syringe test start asks the water temperature
                        ret = Context.Factory.GetPresenter(PresentableId.SyringeTestEditorWaterTemperature);
                    }
                    else if (args.Profile == NavigationProfile.BalanceRequestUser || args.Profile == NavigationProfile.ApplicationPresenters)
                    {
                        // The beaker on the balance: the syringe test configuration; its text and list editors return to it
                        ret = Context.Factory.GetPresenter(PresentableId.MaintenanceBuretteTestConfiguration);
                    }
                    else if (args.Profile == NavigationProfile.HomeTestPage)
                    {
                        // HomeTestPage, TemperatureSelection and CalibrationToVerificationChoice
                        // open the syringe test completion, grid results and detail result
                        // screens, respectively.
                        ret = Context.Factory.GetPresenter(PresentableId.MaintenanceSyringeTestCompletion);
                    }
                    else if (args.Profile == NavigationProfile.TemperatureSelection)
                    {
                        ret = Context.Factory.GetPresenter(PresentableId.MaintenanceSyringeTestGridResults);
                    }
                    else if (args.Profile == NavigationProfile.CalibrationToVerificationChoice)
                    {
                        ret = Context.Factory.GetPresenter(PresentableId.MaintenanceSyringeTestDetailResult);
                    }
                    else if (Context.CurrentPresenter.Id == PresentableId.Maintenance)
                    {
                        // Leaving the Maintenance menu itself, for example a Back with no matching
                        // profile, returns to the home navigator. From any other maintenance
                        // screen, the fallback below goes back to the Maintenance menu.
                        changeNavigator(new HomeNavigator(Context));
                    }
                    else
                    {
                        ret = Context.Factory.GetPresenter(PresentableId.Maintenance);
                    }
                    break;
                // Continue carries a menu choice: the profile alone picks the target, and an
                // unmatched profile leaves ret null. This case is also reached through the goto
                // from the password checker branch. Example: Forward with profile
                // MaintenanceSchedule from the checker lands here and opens the schedule.
                case NavigationMode.Continue:
                    //We use the profile to find the navigation target
                    switch (args.Profile)
                    {
                        // Each activation, live measurement and management profile opens exactly
                        // one presenter, with no security check.
                        case NavigationProfile.BuretteActivationMenu:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.MaintenanceSyringeManualActivation);
                                break;
                            }
                        case NavigationProfile.PumpActivationMenu:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.MaintenancePumpManualActivation);
                                break;
                            }
                        case NavigationProfile.StirringActivationMenu:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.MaintenanceStirringManualActivation);
                                break;
                            }
                        case NavigationProfile.LiveMeasurement:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.MaintenanceLiveMeasure);
                                break;
                            }
                        case NavigationProfile.BuretteManagement:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.MaintenanceSyringeManagement);
                                break;
                            }
                        case NavigationProfile.PumpManagement:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.MaintenancePumpCassetteReplacement);
                                break;
                            }
                        case NavigationProfile.ReagentReplacement:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.MaintenanceReagentReplacement);
                                break;
                            }
                        // The SyringeProperty profiles open the matching configuration editor.
                        // SyringePropertyWaterTemperature opens the same water temperature editor
                        // that the Temperature profile opens in the Forward group.
                        case NavigationProfile.SyringePropertyString:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.SyringeConfigurationEditorPropertyString);
                                break;
                            }
                        case NavigationProfile.SyringePropertyNumeric:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.SyringeConfigurationEditorPropertyNumeric);
                                break;
                            }
                        case NavigationProfile.SyringePropertyWaterTemperature:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.SyringeTestEditorWaterTemperature);
                                break;
                            }
                        case NavigationProfile.SyringePropertyEnum:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.SyringeConfigurationEditorPropertyEnum);
                                break;
                            }
                        case NavigationProfile.SyringePropertyBoolean:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.SyringeConfigurationEditorPropertyBoolean);
                                break;
                            }
                        case NavigationProfile.SyringeVerificationHumidityInput:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.SyringeVerificationHumidityInput);
                                break;
                            }
                        case NavigationProfile.SyringeVerificationPressureInput:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.SyringeVerificationPressureInput);
                                break;
                            }
                        case NavigationProfile.SyringeVerificationTemperatureInput:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.SyringeVerificationTemperatureInput);
                                break;
                            }
                        case NavigationProfile.LegacyOperatorInputMode:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.MaintenanceOperatorId);
                                break;
                            }
                        // With SecurityMaintenanceScheduleAndSummary on, a request from the
                        // Maintenance menu gets the password checker, which is given this profile
                        // to hand back. A request from any other screen, such as the checker after
                        // a correct password, opens the schedule directly. With the setting off,
                        // the schedule opens at once.
                        case NavigationProfile.MaintenanceSchedule:
                            {
                                if (Context.SystemSettingsProvider.CurrentSettings.SecurityMaintenanceScheduleAndSummary)
                                {
                                    if (Context.CurrentPresenter.Id == PresentableId.Maintenance)
                                    {
                                        // The cast assumes the factory returns a
                                        // SystemSecurityPasswordCheckerPresenter for this id. The
                                        // Profile set on it is what the checker later sends back.
                                        ret = Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker);
                                        ((SystemSecurityPasswordCheckerPresenter)ret).Profile = args.Profile;
                                    }
                                    else
                                    {
                                        ret = Context.Factory.GetPresenter(PresentableId.MaintenanceSchedule);
                                    }

                                }
                                else
                                {
                                    ret = Context.Factory.GetPresenter(PresentableId.MaintenanceSchedule);
                                }
                                break;
                            }
                        // Same two-pass password gate as the schedule, keyed on the same setting.
                        case NavigationProfile.MaintenanceSummary:
                            {
                                if (Context.SystemSettingsProvider.CurrentSettings.SecurityMaintenanceScheduleAndSummary)
                                {
                                    if (Context.CurrentPresenter.Id == PresentableId.Maintenance)
                                    {
                                        ret = Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker);
                                        ((SystemSecurityPasswordCheckerPresenter)ret).Profile = args.Profile;
                                    }
                                    else
                                    {
                                        ret = Context.Factory.GetPresenter(PresentableId.MaintenanceSummary);
                                    }
                                }
                                else
                                {
                                    ret = Context.Factory.GetPresenter(PresentableId.MaintenanceSummary);
                                }
                                break;
                            }
                        // The PtPtElectrode profile and CleanPtPtStep2 to CleanPtPtStep5 open the
                        // electrode selection, then the wait-for-acid, in-acid, wait-for-water and
                        // in-water screens.
                        case NavigationProfile.MaintenanceEditorTask:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.TaskEditorNumericInputPresenter);
                                break;
                            }
                        case NavigationProfile.PtPtElectrode:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.CleanElectrodeSelection);
                                break;
                            }
                        case NavigationProfile.CleanPtPtStep2:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.CleanElectrodeWaitAcid);
                                break;
                            }
                        case NavigationProfile.CleanPtPtStep3:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.CleanElectrodeInAcid);
                                break;
                            }
                        case NavigationProfile.CleanPtPtStep4:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.CleanElectrodeWaitWater);
                                break;
                            }
                        case NavigationProfile.CleanPtPtStep5:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.CleanElectrodeInWater);
                                break;
                            }
                         case NavigationProfile.Balance:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.BalanceTesting);
                                break;
                            }
                        // Both profiles share one path. The licence file is read on every entry,
                        // even when only the password checker is returned. A valid key leads to
                        // syringe selection and an invalid or missing one to the licence screen.
                        // SecuritySyringeVerification adds the same password gate as the schedule.
                        case NavigationProfile.SyringeVerification:
                        case NavigationProfile.BuretteTest:
                            {
                                _validLicense = LicenseCheck();
                                if (Context.SystemSettingsProvider.CurrentSettings.SecuritySyringeVerification)
                                {
                                    if (Context.CurrentPresenter.Id == PresentableId.Maintenance)
                                    {
                                        ret = Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker);
                                        ((SystemSecurityPasswordCheckerPresenter)ret).Profile = args.Profile;
                                    }
                                    else
                                    {
                                        // After a correct password the checker is the current
                                        // presenter, so this branch runs and licence validity
                                        // alone decides the screen.
                                        ret = Context.Factory.GetPresenter(_validLicense ? PresentableId.SyringeSelectionForSyringeVerification : PresentableId.MaintenanceSyringeTestLicense);
                                    }
                                }
                                else
                                {
                                    ret = Context.Factory.GetPresenter(_validLicense ? PresentableId.SyringeSelectionForSyringeVerification : PresentableId.MaintenanceSyringeTestLicense);
                                }

                                break;
                            }
                        // These profiles reach the verification selection and licence screens
                        // directly, skipping the licence and password checks done for
                        // SyringeVerification and BuretteTest.
                        case NavigationProfile.SyringeVerificationSelection:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.SyringeSelectionForSyringeVerification);
                                break;
                            }
                        case NavigationProfile.SyringeVerificationLicense:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.MaintenanceSyringeTestLicense);
                                break;
                            }
                        case NavigationProfile.SyringeVerificationConfirmation:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.MaintenanceSyringeTestStart);
                                break;
                            }
                        // Configuration, completion, grid and detail result screens, which the
                        // Forward group also reaches through other profile names.
                        case NavigationProfile.SyringeTestCalibration:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.MaintenanceBuretteTestConfiguration);
                                break;
                            }
                        case NavigationProfile.SyringeTestCalibrationResult:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.MaintenanceSyringeTestCompletion);
                                break;
                            }
                        case NavigationProfile.SyringeTestCalibrationResultGraph:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.MaintenanceSyringeTestGridResults);
                                break;
                            }
                        case NavigationProfile.SyringeTestCalibrationResultDetails:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.MaintenanceSyringeTestDetailResult);
                                break;
                            }
                        case NavigationProfile.SyringeTestRun:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.MaintenanceSyringeTestRun);
                                break;
                            }
                        // Opens the run operator screen while this navigator stays in charge; no
                        // switch to RunNavigator happens.
                        case NavigationProfile.RunOperatorTypeId:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.Run_OperatorId);
                                break;
                            }
                    }
                    break;
                // Five modes share one profile switch. Within this group the mode does not matter,
                // the profile decides, and an unmatched profile returns null.
                case NavigationMode.Profile:
                case NavigationMode.Next:
                case NavigationMode.GoTo:
                case NavigationMode.Replace:
                case NavigationMode.Open:
                    // The syringe test's own steps
                    switch (args.Profile)
                    {
                        // The EditValue profiles open the same syringe configuration editors as
                        // the SyringeProperty profiles in the Continue group.
                        case NavigationProfile.EditValueString:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.SyringeConfigurationEditorPropertyString);
                                break;
                            }
                        case NavigationProfile.EditValueNumeric:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.SyringeConfigurationEditorPropertyNumeric);
                                break;
                            }
                        case NavigationProfile.EditValueEnum:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.SyringeConfigurationEditorPropertyEnum);
                                break;
                            }
                        case NavigationProfile.EditValueBool:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.SyringeConfigurationEditorPropertyBoolean);
                                break;
                            }
                        // Three different profiles all lead back to the syringe test configuration
                        // screen.
                        case NavigationProfile.SyringeCleanStirBar:
                        case NavigationProfile.AppEditApplicationEditing:
                        case NavigationProfile.RefreshPreviousPresenter:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.MaintenanceBuretteTestConfiguration);
                                break;
                            }
                        case NavigationProfile.SyringeWaterTemp:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.MaintenanceSyringeTestStart);
                                break;
                            }
                        case NavigationProfile.SyringeTestLicenseKeyUpdateSuccessful:
                            {
                                // From the configuration the test runs; a valid key saved leads where a valid licence does
                                ret = Context.Factory.GetPresenter(Context.CurrentPresenter.Id == PresentableId.MaintenanceBuretteTestConfiguration ? PresentableId.MaintenanceSyringeTestRun : PresentableId.SyringeSelectionForSyringeVerification);
                                break;
                            }
                        // Opens the grid results, the same screen as
                        // SyringeTestCalibrationResultGraph in the Continue group.
                        case NavigationProfile.MenuSyringeResult:
                            {
                                ret = Context.Factory.GetPresenter(PresentableId.MaintenanceSyringeTestGridResults);
                                break;
                            }
                    }
                    break;
            }
            return ret;
        }
        #endregion

        #region Override object methods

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
        /// Check if the WinCE contains a license file for running the syringe test
        /// </summary>
        /// <returns>True if the logged-in is licensed for syringe test run</returns>
        private static bool LicenseCheck()
        {
            // Starts false, so a missing file gives an unlicensed result without anything being
            // read.
            bool validLicense = false;

            string fullLicensePath = Path.Combine(ElriLix.Geneva.WinCE.Tools.PathHelper.DevicePath(FilePath), FileName);
            if (System.IO.File.Exists(fullLicensePath))
            {
                using (StreamReader reader = new StreamReader(fullLicensePath))
                {
                    // Only the first line is taken as the key. An empty file makes ReadLine return
                    // null.
                    _license = reader.ReadLine();
                }
                // Every occurrence of the Resources.Hyphen string is removed, so the key is
                // checked against the bare address text.
                _macaddress = _motherBoardInfo.MacAddress.Replace(Resources.Hyphen, string.Empty);

                // Validation is left to the key generator library, given the address and the key
                // read from the file. Its boolean answer becomes the method's result.
                bool isLicenseValidated = LicenseManagement.LicenseKeyGenerator.ValidateKey(_macaddress, _license);
                validLicense = isLicenseValidated;
            }
            return validLicense;
        }       
        #endregion

    }
}
