/*
 * Maps navigation requests inside the data-log area to the next presenter, or hands control to
 * HomeNavigator. Forward requests are decided by profile and Back requests by the presenter
 * currently shown, so Back walks a fixed chain such as detail, results view, view filter, data
 * log, then home. Exporting or deleting the data log passes through a password check when the
 * matching security flag in the current system settings is set. The same profile then leads either
 * to the password checker or to the filter page, depending on which presenter is current. A null
 * return means no presenter change, including after a navigator switch.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    internal class DataLogNavigator : Navigator
    {
        #region Constants

        /// <summary>
        /// Fixed text that ToString returns for this navigator.
        /// </summary>
        private const string ClassName = "DatalogNavigator";

        #endregion

        public DataLogNavigator(NavigatorContext context)
            : base(context)
        {
        }

        /// <summary>
        /// The entry page of this area is the data-log presenter. Back from the filter pages and
        /// from the password checker also returns to it.
        /// </summary>
        public override IPresentable GetInitialPresenter()
        {
            return Context.Factory.GetPresenter(PresentableId.DataLog);
        }

        /// <summary>
        /// Gets the target presenter for the navigation event.
        /// </summary>
        /// <param name="args">The NavigationEventArgs.</param>
        /// <param name="changeNavigator">The function to call when we change navigator</param>
        /// <returns>The target presenter. Null if no action should be done.</returns>
        public override IPresentable GetNavigationTarget(NavigationEventArgs args, Action<Navigator> changeNavigator)
        {
            // Stays null whenever changeNavigator is called or when the mode, profile or current
            // presenter is not listed below.
            IPresentable target = null;
            switch (args.Mode)
            {
                case NavigationMode.Home:
                    changeNavigator(new HomeNavigator(Context));
                    break;
                case NavigationMode.Forward:
                    switch (args.Profile)
                    {
                        // ActionSelection leads nowhere from this navigator and returns null.
                        case NavigationProfile.ActionSelection:
                            break;
                        case NavigationProfile.Home:
                            // In Forward mode the Home profile acts like Home mode: control moves
                            // to a new HomeNavigator on the same Context.
                            HomeNavigator navigator = new HomeNavigator(Context);
                            changeNavigator(navigator);
                            break;
                        case NavigationProfile.DataLog:
                            target = Context.Factory.GetPresenter(PresentableId.DataLog);
                            break;
                        case NavigationProfile.DataLogExport:
                            // With export protection on, a request made from the data-log page
                            // goes first to the password checker, while a request with this
                            // profile from any other presenter goes straight to the export filter.
                            // With protection off, the export filter is always the target.
                            if (Context.SystemSettingsProvider.CurrentSettings.SecurityExportDataLog)
                            {
                                if (Context.CurrentPresenter.Id == PresentableId.DataLog)
                                {
                                    // The factory's result is cast to
                                    // SystemSecurityPasswordCheckerPresenter, so any other type
                                    // throws InvalidCastException. The requested profile is stored
                                    // on it, recording which operation, export or delete, led to
                                    // the check.
                                    target =
                                        Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker);
                                    ((SystemSecurityPasswordCheckerPresenter)target).Profile = args.Profile;
                                }
                                else
                                {
                                    target = Context.Factory.GetPresenter(PresentableId.DataLogFilterExport);
                                }
                            }
                            else
                            {
                                target = Context.Factory.GetPresenter(PresentableId.DataLogFilterExport);
                            }
                            break;
                        case NavigationProfile.DataLogDelete:
                            // Delete uses the same guard as export, driven by the
                            // SecurityDeleteDataLog flag and leading to the delete filter.
                            if (Context.SystemSettingsProvider.CurrentSettings.SecurityDeleteDataLog)
                            {
                                if (Context.CurrentPresenter.Id == PresentableId.DataLog)
                                {
                                    target =
                                        Context.Factory.GetPresenter(PresentableId.SystemSettings_Security_PasswordChecker);
                                    ((SystemSecurityPasswordCheckerPresenter)target).Profile = args.Profile;
                                }
                                else
                                {
                                    target = Context.Factory.GetPresenter(PresentableId.DataLogFilterDelete);
                                }
                            }
                            else
                            {
                                target = Context.Factory.GetPresenter(PresentableId.DataLogFilterDelete);
                            }
                            break;
                        // The view, results and detail profiles map one to one to presenters, with
                        // no security check.
                        case NavigationProfile.DataLogView:
                            target = Context.Factory.GetPresenter(PresentableId.DataLogFilterView);
                            break;
                        case NavigationProfile.DataLogResultsView:
                            target = Context.Factory.GetPresenter(PresentableId.DataLogResultsView);
                            break;
                        case NavigationProfile.DataLogResultsDelete:
                            target = Context.Factory.GetPresenter(PresentableId.DataLogResultsDelete);
                            break;
                        case NavigationProfile.DataLogResultsExport:
                            target = Context.Factory.GetPresenter(PresentableId.DataLogResultsExport);
                            break;
                        case NavigationProfile.DataLogElectrodeCalibrationResultsExport:
                            target = Context.Factory.GetPresenter(PresentableId.DataLogElectrodeCalibrationResultsExport);
                            break;
                        case NavigationProfile.DataLogResultsDetail:
                            target = Context.Factory.GetPresenter(PresentableId.DataLogDetail);
                            break;
                        case NavigationProfile.DataLogElectrodeCalibrationView:
                            target = Context.Factory.GetPresenter(PresentableId.DataLogElectrodeCalibrationsView);
                            break;
                    }
                    break;
                case NavigationMode.Back:
                    {
                        // Back is decided by the presenter currently shown, not by args.Profile.
                        switch (Context.CurrentPresenter.Id)
                        {
                            case PresentableId.DataLog:
                                // Back from the data-log page leaves the area for HomeNavigator.
                                HomeNavigator navigator = new HomeNavigator(Context);
                                changeNavigator(navigator);
                                break;
                            
                            case PresentableId.DataLogFilterView:
                            case PresentableId.DataLogFilterDelete:
                            case PresentableId.DataLogFilterExport:
                            // The password checker is handled here as well, so Back from it
                            // returns to the data-log page whether it was opened for export or for
                            // delete.
                            case PresentableId.SystemSettings_Security_PasswordChecker:
                                target = Context.Factory.GetPresenter(PresentableId.DataLog);
                                break;
                            
                            // Results pages step back to the filter that led to them. For example,
                            // Back from detail gives results view, Back again gives the view
                            // filter, then the data-log page.
                            case PresentableId.DataLogResultsView:
                            case PresentableId.DataLogElectrodeCalibrationsView:
                                target = Context.Factory.GetPresenter(
                                    PresentableId.DataLogFilterView);
                                break;

                            case PresentableId.DataLogResultsDelete:
                                target = Context.Factory.GetPresenter(
                                    PresentableId.DataLogFilterDelete);
                                break;

                            // Both export results pages, ordinary and electrode calibration,
                            // return to the export filter.
                            case PresentableId.DataLogResultsExport:
                            case PresentableId.DataLogElectrodeCalibrationResultsExport:
                                target = Context.Factory.GetPresenter(
                                    PresentableId.DataLogFilterExport);
                                break;

                            case PresentableId.DataLogDetail:
                                target = Context.Factory.GetPresenter(
                                    PresentableId.DataLogResultsView);
                                break;
                        }
                    }
                    break;
            }
            return target;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return ClassName;
        }
    }
}
