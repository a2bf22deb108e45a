/*
 * Chooses the next settings page each time navigation is requested, from the navigation mode, the
 * requested profile and the id of the current presenter. Pages come from the context's presenter
 * factory. To hand control to another navigator (Home, application settings or legacy settings),
 * it calls changeNavigator and returns null. A Forward from any page except the password checker
 * goes through GetTargetFromSystemPresenter. When the security setting is on, that method places
 * the password checker first and stores the requested profile on it. A Forward from the checker
 * maps that profile straight to its page, and Back maps each page to its parent menu.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Class that represents the navigator for all the pages in the <see cref="NavigationProfile.Settings"/> profile
    /// </summary>
    internal class SystemNavigator : Navigator
    {
        #region constants
        /// <summary>
        /// Name of the class, useful for logging.
        /// </summary>
        private const string ClassName = "SystemNavigator";
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor with navigator context
        /// </summary>
        /// <param name="context">context used by the navigator to create pages</param>
        public SystemNavigator(NavigatorContext context)
            : base(context)
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets the initial presenter of this navigator.
        /// </summary>
        /// <returns>initial presenter</returns>
        public override IPresentable GetInitialPresenter()
        {
            // The system settings menu is the first page whenever this navigator becomes active.
            return (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings);
        }

        /// <summary>
        /// Returns a page depending on input data and the associated logic to navigate in settings profile.
        /// </summary>
        /// <param name="args">navigation event arguments</param>
        /// <param name="changeNavigator">action to change the navigator in the page manager</param>
        /// <returns>the next page to navigate to in the <see cref="NavigationProfile.Settings"/> profile</returns>
        public override IPresentable GetNavigationTarget(NavigationEventArgs args, Action<Navigator> changeNavigator)
        {
            // Stays null when the navigator is handed over or when no case matches the mode,
            // profile or current page.
            IPresentable returnTarget = null;

            // Modes other than Home, Forward and Back match no case and return null.
            switch (args.Mode)
            {
                case NavigationMode.Home:
                    // Home hands control to a new HomeNavigator and returns no page from this
                    // navigator.
                    changeNavigator((Navigator)new HomeNavigator(this.Context));
                    break;

                case NavigationMode.Forward:
                    // A Forward from the password checker maps the profile directly to its page,
                    // so it does not pass through the security check again. Profiles not listed
                    // fall back to the general mapping.
                    if (this.Context.CurrentPresenter.Id == PresentableId.SystemSettings_Security_PasswordChecker)
                    {
                        switch (args.Profile)
                        {
                            case NavigationProfile.SystemSecurity:
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Security);
                                break;
                            case NavigationProfile.SystemOperator:
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Operators);
                                break;
                            case NavigationProfile.Applications:
                                // Applications and LegacySettings are handled by their own
                                // navigators, so this navigator is replaced and null is returned.
                                changeNavigator((Navigator)new ApplicationSettingsNavigator(this.Context));
                                break;
                            case NavigationProfile.LegacySettings:
                                changeNavigator((Navigator)new LegacySettingsNavigator(this.Context));
                                break;
                            case NavigationProfile.SystemDateTime:
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_DateTime);
                                break;
                            case NavigationProfile.SystemAutoShutoff:
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_AutoShutOff);
                                break;
                            case NavigationProfile.SystemBrightness:
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Brightness);
                                break;
                            case NavigationProfile.SystemDataIo:
                                // The SystemDataIo profile opens the DeviceName page.
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_DeviceName);
                                break;
                            case NavigationProfile.SystemLanguage:
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Language);
                                break;
                            case NavigationProfile.SystemSounds:
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Sounds);
                                break;
                            case NavigationProfile.SystemRestoreDefaults:
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_RestoreDefaults);
                                break;
                            case NavigationProfile.SystemOptions:
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Options);
                                break;
                            case NavigationProfile.ConfigurationSettings:
                                // ConfigurationSettings opens the same Options page as
                                // SystemOptions.
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Options);
                                break;
                            default:
                                // For example, InformationSettings or Info coming from the checker
                                // use the general mapping below.
                                returnTarget = this.GetTargetFromSystemPresenter(args, changeNavigator);
                                break;
                        }
                    }
                    else
                    {
                        // From any other page, the general mapping decides whether the password
                        // checker must come first.
                        returnTarget = this.GetTargetFromSystemPresenter(args, changeNavigator);
                    }
                    break;

                case NavigationMode.Back:
                    // Back goes to each page's parent. For example, Operator_Edit returns to
                    // Operators, Security_Password returns to Security, and a top-level settings
                    // page returns to the settings menu. Ids not listed return null.
                    switch (this.Context.CurrentPresenter.Id)
                    {
                        case PresentableId.SystemInformation:
                        case PresentableId.SystemSettings_DateTime:
                        case PresentableId.SystemSettings_Language:
                        case PresentableId.SystemSettings_Sounds:
                        case PresentableId.SystemSettings_AutoShutOff:
                        case PresentableId.SystemSettings_Brightness:
                        case PresentableId.SystemSettings_DeviceName:
                        case PresentableId.SystemSettings_Operators:
                        case PresentableId.SystemSettings_Security:
                        // Back from the checker returns to the settings menu, not to the page that
                        // requested the check.
                        case PresentableId.SystemSettings_Security_PasswordChecker:
                        case PresentableId.SystemSettings_RestoreDefaults:
                        case PresentableId.SystemSettings_Options:
                            returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings);
                            break;
                        case PresentableId.SystemSettings:
                            // Back from the settings menu leaves this navigator for the home
                            // navigator.
                            changeNavigator((Navigator)new HomeNavigator(this.Context));
                            break;
                        case PresentableId.SystemSettings_Security_Password:
                        case PresentableId.SystemSettings_Security_Items:
                            returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Security);
                            break;
                        case PresentableId.SystemSettings_Operator_New:
                        case PresentableId.SystemSettings_Operator_Select:
                        case PresentableId.SystemSettings_Operator_Edit:
                        case PresentableId.SystemSettings_Operator_Delete:
                            returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Operators);
                            break;
                        // The legacy settings page also returns to the system settings menu.
                        case PresentableId.LegacySettings:
                            returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings);
                            break;
                    }
                    break;
            }
            return returnTarget;
        }

        /// <summary>
        /// Get the next target to navigate to in the context of 'Settings' profile 
        /// </summary>
        /// <param name="args">arguments of the navigation</param>
        /// <param name="changeNavigator">action to be called to change the navigator</param>
        /// <returns>the next target to navigate to in the context of 'Settings' profile </returns>
        private IPresentable GetTargetFromSystemPresenter(NavigationEventArgs args, Action<Navigator> changeNavigator)
        {
            // Null when the profile matches no branch, or when the navigator is handed over and no
            // page is returned.
            IPresentable returnTarget = null;
            // InformationSettings reopens the settings menu, and Info opens the system information
            // page; neither is guarded by a password.
            if (args.Profile == NavigationProfile.InformationSettings)
            {
                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings);
            }
            else if (args.Profile == NavigationProfile.Info)
            {
                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemInformation);
            }
            else if (args.Profile == NavigationProfile.Applications)
            {
                // When the SecuritySettings flag is on, the password checker is shown first; when
                // it is off, the navigator for the profile is used directly. Most top-level
                // profiles below follow the same pattern.
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    // The factory must return a SystemSecurityPasswordCheckerPresenter for this
                    // id. With the as cast, any other type gives null, and the next line throws
                    // NullReferenceException.
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    // The requested profile is stored on the checker; the Forward branch above
                    // maps that profile to its page when the current presenter is the checker.
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    // With security off, application settings take over as the navigator and no
                    // page is returned here.
                    changeNavigator(new ApplicationSettingsNavigator(this.Context));
                    returnTarget = null;
                }
            }
            else if (args.Profile == NavigationProfile.LegacySettings)
            {
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    // Same handover as applications, to the legacy settings navigator.
                    changeNavigator(new LegacySettingsNavigator(this.Context));
                    returnTarget = null;
                }
            }
            else if (args.Profile == NavigationProfile.SystemDateTime)
            {
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    // With security off, the date and time page opens directly.
                    returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_DateTime);
                }
            }
            else if (args.Profile == NavigationProfile.SystemAutoShutoff)
            {
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_AutoShutOff);
                }
            }
            else if (args.Profile == NavigationProfile.SystemBrightness)
            {
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Brightness);
                }
            }
            else if (args.Profile == NavigationProfile.SystemDataIo)
            {
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    // As in the Forward switch, SystemDataIo leads to the DeviceName page.
                    returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_DeviceName);
                }
            }
            else if (args.Profile == NavigationProfile.SystemLanguage)
            {
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Language);
                }
            }
            else if (args.Profile == NavigationProfile.SystemSounds)
            {
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Sounds);
                }
            }
            else if (args.Profile == NavigationProfile.SystemOperator)
            {
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Operators);
                }
            }
            else if (args.Profile == NavigationProfile.SystemSecurity)
            {
                // The security page always goes through the password checker, whatever the
                // SecuritySettings flag says.
                SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                passwordCheckerPresenter.Profile = args.Profile;
                returnTarget = passwordCheckerPresenter;
            }
            else if (args.Profile == NavigationProfile.SystemOperatorNew)
            {
                // The operator and security subpages are reached from pages already behind the
                // check, so no password is asked here.
                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Operator_New);
            }
            else if (args.Profile == NavigationProfile.SystemOperatorList)
            {
                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Operator_Select);
            }
            else if (args.Profile == NavigationProfile.SystemOperatorEdit)
            {
                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Operator_Edit);
            }
            else if (args.Profile == NavigationProfile.SystemOperatorDelete)
            {
                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Operator_Delete);
            }
            else if (args.Profile == NavigationProfile.SystemSecurityPassword)
            {
                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_Password);
            }
            else if (args.Profile == NavigationProfile.SystemSecurityItemsList)
            {
                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_Items);
            }
            else if (args.Profile == NavigationProfile.SystemRestoreDefaults)
            {
                // Restore defaults follows the same guard: the checker when security is on, the
                // page when it is off.
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_RestoreDefaults);
                }
            }
            else if (args.Profile == NavigationProfile.SystemOptions)
            {
                // Options follows the same guard; ConfigurationSettings has no branch here and
                // returns null unless it comes from the checker.
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings_Options);
                }
            }
            // For example, with security off, SystemSounds gives the Sounds page; with security
            // on, it gives the checker with Profile set to SystemSounds.
            return returnTarget;
        }

        /// <summary>
        /// Converts this instance to string.
        /// </summary>
        /// <returns>return the name of the class</returns>
        public override string ToString()
        {
            // Returns the constant name, so logging that formats this navigator shows
            // "SystemNavigator".
            return ClassName;
        }
        #endregion
    }
}
