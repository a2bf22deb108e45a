using System;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.WinCE.Tools;
using Properties = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Toutatis intruments uses a menu based navigation schema. To choose a menu, the navigator switches between different valid menues. Each menu is a left menu and a right menu.
    /// The HomeNavigator handles switch between the main menu, the data log menu, system menu and maintenance menu. When the user choose one of the main menu, it switch to the corresponding navigator (RunNavigtor for example
    /// Before using the profile of the mode and the current presenter (in the home menus), we needed to use the presenter type to go to the next step (switch to the next navigator or to the next presenter).
    /// We changed the contraint and use the profile and the mode to go to the next step. But we need to check all the context to know if the logical is still working. (Example of error that we found : the selection of the different
    /// modes in the main menu were still working to go to different non sequential presenter but all the Cancel button (aka the pressing left button) were not working. Because the cancel button decrement the step but there is no presenter 
    /// at the current step -1 for the selection of the Maintenance mode (cf GetNextPresenter in NavigationService).
    /// </summary>
    internal class HomeNavigator : Navigator
    {
        #region Members

        private const string ClassName = "HomeNavigator";

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="HomeNavigator"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public HomeNavigator(NavigatorContext context)
            : base(context)
        {
            // Nothing to do 
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the initial presenter.
        /// </summary>
        /// <returns></returns>
        public override IPresentable GetInitialPresenter()
        {
            return Context.Factory.GetPresenter(PresentableId.Main);
        }

        /// <summary>
        /// Gets the navigation target.
        /// </summary>
        /// <param name="args">Navigation arguments</param>
        /// <param name="changeNavigator">if set to <c>true</c> [change navigator].</param>
        /// <returns></returns>
        public override IPresentable GetNavigationTarget(NavigationEventArgs args, Action<Navigator> changeNavigator)
        {
            IPresentable presenter = null;
            //If the module is online or in Preparation Mode
            if (args.Mode == NavigationMode.Refresh)
            {
                presenter = Context.Factory.GetPresenter(PresentableId.Main);
            }
            else if (args.Mode == NavigationMode.Forward || args.Mode == NavigationMode.Back || args.Mode == NavigationMode.Home)
            {
                presenter = Context.Factory.GetPresenter(PresentableId.Main);
            }
            else
            {
                if (Context.CurrentPresenter.Id == PresentableId.Main 
                    || Context.CurrentPresenter.Id == PresentableId.LegacyParameterSelection 
                    || Context.CurrentPresenter.Id == PresentableId.LegacyNameId 
                    || Context.CurrentPresenter.Id == PresentableId.LegacyTemperatureManual 
                    || Context.CurrentPresenter.Id == PresentableId.LegacyPhIso
                    || Context.CurrentPresenter.Id == PresentableId.MaintenancePurgeSelection
                    || Context.CurrentPresenter.Id == PresentableId.MaintenancePurge
                    || Context.CurrentPresenter.Id == PresentableId.Calibration
                    || Context.CurrentPresenter.Id == PresentableId.KfCellManagement)
                {
                    presenter = GetTargetFromMainPresenter(args, changeNavigator);
                }
            }
            return presenter;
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

        private IPresentable GetTargetFromMainPresenter(NavigationEventArgs args, Action<Navigator> changeNavigator)
        {
            if (args.Mode != NavigationMode.Continue)
            {
                return null;
            }
            var profile = args.Profile;
            switch (profile)
            {
                case NavigationProfile.SampleBatchLaunch:
                    {
                        Context.PasswordVerificationAction = Context.CurrentPresenter.Id == PresentableId.Calibration ? PasswordVerificationAction.PasswordVerificationNeededForSamplingBatch : PasswordVerificationAction.PasswordVerificationNeededForAlreadyCalibratedPm;
                        changeNavigator(new RunNavigator(Context));
                        return null;
                    }
                    
                case NavigationProfile.DataLog:
                    {
                        changeNavigator(new DataLogNavigator(Context));
                        return null;
                    }
                    
                case NavigationProfile.Maintenance:
                    {
                            changeNavigator(new MaintenanceNavigator(Context));
                        return null;
                    }
                case NavigationProfile.ParameterMode:
                    {
                        return Context.Factory.GetPresenter(PresentableId.ApplicationLoadSelection);
                    }
                case NavigationProfile.Settings:
                    {
                        changeNavigator(new SystemNavigator(Context));
                        return null;
                    }
                case NavigationProfile.Calibration:
                case NavigationProfile.KfCalibration:
                    {
                        return Context.Factory.GetPresenter(PresentableId.Calibration);
                    }
                case NavigationProfile.CalibrateElectrode:
                    {
                        changeNavigator(new ElectrodeCalibrationNavigator(Context));
                        return null;
                    }
                case NavigationProfile.CalibrateTitrant:
                    {
                        Context.PasswordVerificationAction = PasswordVerificationAction.PasswordVerificationNeededForTitrantCalibration;
                        changeNavigator(new TitrantCalibrationNavigator(Context));
                        return null;
                    }
                case NavigationProfile.CalibratePm:
                case NavigationProfile.CalibrateVolume:
                    {
                        Context.PasswordVerificationAction = PasswordVerificationAction.PasswordVerificationNeededForVolumeCalibration;
                        changeNavigator(new TitrantCalibrationNavigator(Context));
                        return null;
                    }
                case NavigationProfile.CalibrateVp:
                    {
                        changeNavigator(new VolumeCalibrationNavigator(Context));
                        return null;
                    }
                case NavigationProfile.RunSampleBatchPreparation:
                    {
                        return Context.Factory.GetPresenter(PresentableId.Run_SampleBatchPreparation);
                    }
                case NavigationProfile.Purge:
                    {
                        return Context.Factory.GetPresenter(PresentableId.MaintenancePurgeSelection);
                    }
                case NavigationProfile.SyringeActivation:
                    {
                        return Context.Factory.GetPresenter(PresentableId.MaintenanceSyringeManualActivation);
                    }
                case NavigationProfile.PurgeModeInBatch:
                    {
                        return Context.Factory.GetPresenter(PresentableId.MaintenancePurge);
                    }
                case NavigationProfile.CellManagement:
                    {
                        return Context.Factory.GetPresenter(PresentableId.KfCellManagement);
                    }
                case NavigationProfile.KfCellConditioning:
                    {
                        return Context.Factory.GetPresenter(PresentableId.KfCellConditioning);
                    }
                case NavigationProfile.LegacyMeasurementModeInPh:
                    {
                        return Context.Factory.GetPresenter(PresentableId.LegacyParameterSelection);
                    }
                case NavigationProfile.LegacyNameId:
                    {
                        return Context.Factory.GetPresenter(PresentableId.LegacyNameId);
                    }
                case NavigationProfile.LegacyManualTemperatureId:
                    {
                        return Context.Factory.GetPresenter(PresentableId.LegacyTemperatureManual);
                    }
                case NavigationProfile.LegacyIsoAddition:
                    {
                        return Context.Factory.GetPresenter(PresentableId.LegacyPhIso);
                    }
                case NavigationProfile.LegacyManualTitrationSet:
                    {
                        return Context.Factory.GetPresenter(PresentableId.LegacySet);
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        #endregion
    }
}
