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
            IPresentable returnTarget = null;

            switch (args.Mode)
            {
                case NavigationMode.Home:
                    changeNavigator((Navigator)new HomeNavigator(this.Context));
                    break;

                case NavigationMode.Next:
                    if (this.Context.CurrentPresenter.Id == PresentableId.SystemSecurityPasswordChecker)
                    {
                        switch (args.Profile)
                        {
                            case NavigationProfile.SystemSecurity:
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSecurity);
                                break;
                            case NavigationProfile.SystemOperator:
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemOperator);
                                break;
                            case NavigationProfile.ApplicationSettings:
                                changeNavigator((Navigator)new ApplicationSettingsNavigator(this.Context));
                                break;
                            case NavigationProfile.LegacySettings:
                                changeNavigator((Navigator)new LegacySettingsNavigator(this.Context));
                                break;
                            case NavigationProfile.SystemDateTime:
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemDateTime);
                                break;
                            case NavigationProfile.SystemAutoShutoff:
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemAutoShutoff);
                                break;
                            case NavigationProfile.SystemBrightness:
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemBrightness);
                                break;
                            case NavigationProfile.SystemDataIo:
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemDataIo);
                                break;
                            case NavigationProfile.SystemLanguage:
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemLanguage);
                                break;
                            case NavigationProfile.SystemSounds:
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSounds);
                                break;
                            case NavigationProfile.SystemRestoreDefaults:
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemRestoreDefaults);
                                break;
                            case NavigationProfile.SystemOptions:
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemOptions);
                                break;
                            case NavigationProfile.ConfigurationSettings:
                                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemOptions);
                                break;
                            default:
                                returnTarget = this.GetTargetFromSystemPresenter(args, changeNavigator);
                                break;
                        }
                    }
                    else
                    {
                        returnTarget = this.GetTargetFromSystemPresenter(args, changeNavigator);
                    }
                    break;

                case NavigationMode.Previous:
                    switch (this.Context.CurrentPresenter.Id)
                    {
                        case PresentableId.Information:
                        case PresentableId.SystemDateTime:
                        case PresentableId.SystemLanguage:
                        case PresentableId.SystemSounds:
                        case PresentableId.SystemAutoShutoff:
                        case PresentableId.SystemBrightness:
                        case PresentableId.SystemDataIo:
                        case PresentableId.SystemOperator:
                        case PresentableId.SystemSecurity:
                        case PresentableId.SystemSecurityPasswordChecker:
                        case PresentableId.SystemRestoreDefaults:
                        case PresentableId.SystemOptions:
                            returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings);
                            break;
                        case PresentableId.SystemSettings:
                            changeNavigator((Navigator)new HomeNavigator(this.Context));
                            break;
                        case PresentableId.SystemSecurityPassword:
                        case PresentableId.SystemSecurityItemsList:
                            returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSecurity);
                            break;
                        case PresentableId.SystemOperatorNew:
                        case PresentableId.SystemOperatorList:
                        case PresentableId.SystemOperatorEdit:
                        case PresentableId.SystemOperatorDelete:
                            returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemOperator);
                            break;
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
            IPresentable returnTarget = null;
            if (args.Profile == NavigationProfile.InformationSettings)
            {
                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSettings);
            }
            else if (args.Profile == NavigationProfile.Information)
            {
                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.Information);
            }
            else if (args.Profile == NavigationProfile.ApplicationSettings)
            {
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSecurityPasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    changeNavigator(new ApplicationSettingsNavigator(this.Context));
                    returnTarget = null;
                }
            }
            else if (args.Profile == NavigationProfile.LegacySettings)
            {
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSecurityPasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    changeNavigator(new LegacySettingsNavigator(this.Context));
                    returnTarget = null;
                }
            }
            else if (args.Profile == NavigationProfile.SystemDateTime)
            {
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSecurityPasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemDateTime);
                }
            }
            else if (args.Profile == NavigationProfile.SystemAutoShutoff)
            {
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSecurityPasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemAutoShutoff);
                }
            }
            else if (args.Profile == NavigationProfile.SystemBrightness)
            {
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSecurityPasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemBrightness);
                }
            }
            else if (args.Profile == NavigationProfile.SystemDataIo)
            {
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSecurityPasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemDataIo);
                }
            }
            else if (args.Profile == NavigationProfile.SystemLanguage)
            {
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSecurityPasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemLanguage);
                }
            }
            else if (args.Profile == NavigationProfile.SystemSounds)
            {
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSecurityPasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSounds);
                }
            }
            else if (args.Profile == NavigationProfile.SystemOperator)
            {
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSecurityPasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemOperator);
                }
            }
            else if (args.Profile == NavigationProfile.SystemSecurity)
            {
                SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSecurityPasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                passwordCheckerPresenter.Profile = args.Profile;
                returnTarget = passwordCheckerPresenter;
            }
            else if (args.Profile == NavigationProfile.SystemOperatorNew)
            {
                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemOperatorNew);
            }
            else if (args.Profile == NavigationProfile.SystemOperatorList)
            {
                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemOperatorList);
            }
            else if (args.Profile == NavigationProfile.SystemOperatorEdit)
            {
                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemOperatorEdit);
            }
            else if (args.Profile == NavigationProfile.SystemOperatorDelete)
            {
                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemOperatorDelete);
            }
            else if (args.Profile == NavigationProfile.SystemSecurityPassword)
            {
                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSecurityPassword);
            }
            else if (args.Profile == NavigationProfile.SystemSecurityItemsList)
            {
                returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemSecurityItemsList);
            }
            else if (args.Profile == NavigationProfile.SystemRestoreDefaults)
            {
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSecurityPasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemRestoreDefaults);
                }
            }
            else if (args.Profile == NavigationProfile.SystemOptions)
            {
                if (this.Context.SystemSettingsProvider.CurrentSettings.SecuritySettings)
                {
                    SystemSecurityPasswordCheckerPresenter passwordCheckerPresenter = this.Context.Factory.GetPresenter(PresentableId.SystemSecurityPasswordChecker) as SystemSecurityPasswordCheckerPresenter;
                    passwordCheckerPresenter.Profile = args.Profile;
                    returnTarget = passwordCheckerPresenter;
                }
                else
                {
                    returnTarget = (IPresentable)this.Context.Factory.GetPresenter(PresentableId.SystemOptions);
                }
            }
            return returnTarget;
        }

        /// <summary>
        /// Converts this instance to string.
        /// </summary>
        /// <returns>return the name of the class</returns>
        public override string ToString()
        {
            return ClassName;
        }
        #endregion
    }
}
