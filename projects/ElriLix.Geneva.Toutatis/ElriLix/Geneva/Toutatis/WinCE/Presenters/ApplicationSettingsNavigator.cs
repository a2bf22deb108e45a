/*
 * Maps navigation requests inside the application-settings area to the next presenter to show, or
 * hands control to another navigator. GetNavigationTarget first branches on the request mode.
 * Forward picks a presenter from the requested profile, Back picks one from the presenter
 * currently shown, and Home switches to HomeNavigator. When it switches navigator through the
 * changeNavigator callback, it leaves the returned target null, so the caller gets null both when
 * nothing should happen and when the navigator has changed. All presenters come from
 * Context.Factory, looked up by PresentableId.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    internal class ApplicationSettingsNavigator : Navigator
    {
        #region Constants

        /// <summary>
        /// Fixed text that ToString returns for this navigator.
        /// </summary>
        private const string ClassName = "SettingsNavigator";

        #endregion

        public ApplicationSettingsNavigator(NavigatorContext context)
            : base(context)
        {
        }

        /// <summary>
        /// The entry page of this area is the action-selection presenter. Forward with the Settings
        /// profile and Back from the list and editor pages also lead to it.
        /// </summary>
        public override IPresentable GetInitialPresenter()
        {
            return Context.Factory.GetPresenter(PresentableId.ApplicationSettingsActionSelection);
        }

        /// <summary>
        /// Gets the target presenter for the navigation event.
        /// </summary>
        /// <param name="args">The NavigationEventArgs.</param>
        /// <param name="changeNavigator">The function to call when we change navigator</param>
        /// <returns>The target presenter. Null if no action should be done.</returns>
        public override IPresentable GetNavigationTarget(NavigationEventArgs args, Action<Navigator> changeNavigator)
        {
            // Stays null on every branch that calls changeNavigator and for any mode or profile
            // not listed below, which the caller reads as nothing to do.
            IPresentable target = null;
            switch (args.Mode)
            {
                case NavigationMode.Home:
                    // Home ignores both the profile and the current presenter and passes control
                    // to a new HomeNavigator built on the same Context.
                    changeNavigator(new HomeNavigator(Context));
                    break;
                case NavigationMode.Forward:
                    switch (args.Profile)
                    {
                        // At this profile the method returns null, so no presenter change happens,
                        // whereas the Settings profile below returns the action-selection
                        // presenter.
                        case NavigationProfile.SettingsActionSelection:
                            break;
                        case NavigationProfile.Settings:
                            target = Context.Factory.GetPresenter(PresentableId.ApplicationSettingsActionSelection);
                            break;
                        case NavigationProfile.ApplicationSettingsExport:
                            target = Context.Factory.GetPresenter(PresentableId.ApplicationSettingsExportApplications);
                            break;
                        case NavigationProfile.ApplicationSettingsEdit:
                            target = Context.Factory.GetPresenter(PresentableId.ApplicationSettingsEditApplications);
                            break;
                        // The four property editors differ only by the value type they edit. None
                        // of them is listed in the Back switch below, so Back from an editor
                        // returns null from this navigator.
                        case NavigationProfile.ApplicationSettingsPropertyStringEditor:
                            target = Context.Factory.GetPresenter(PresentableId.ApplicationSettingEditorPropertyString);
                            break;
                        case NavigationProfile.ApplicationSettingsPropertyNumericEditor:
                            target = Context.Factory.GetPresenter(PresentableId.ApplicationSettingEditorPropertyNumeric);
                            break;
                        case NavigationProfile.ApplicationSettingsPropertyEnumEditor:
                            target = Context.Factory.GetPresenter(PresentableId.ApplicationSettingEditorPropertyEnum);
                            break;
                        case NavigationProfile.ApplicationSettingsPropertyBooleanEditor:
                            target = Context.Factory.GetPresenter(PresentableId.ApplicationSettingEditorPropertyBoolean);
                            break;
                        case NavigationProfile.ApplicationSettingsDelete:
                            target = Context.Factory.GetPresenter(PresentableId.ApplicationSettingsDeleteApplications);
                            break;
                        case NavigationProfile.ApplicationSettingsDuplicate:
                            target = Context.Factory.GetPresenter(PresentableId.ApplicationSettingsDuplicateApplications);
                            break;
                        case NavigationProfile.ApplicationEditor:
                            target = Context.Factory.GetPresenter(PresentableId.ApplicationEditor);
                            break;
                        case NavigationProfile.System:
                            // Going forward to System leaves this area by handing control to
                            // SystemNavigator instead of returning a presenter.
                            changeNavigator(new SystemNavigator(Context));
                            break;
                    }
                    break;
                case NavigationMode.Back:
                    {
                        // Back is decided by the presenter currently shown, not by args.Profile.
                        switch (Context.CurrentPresenter.Id)
                        {
                            case PresentableId.ApplicationSettingsActionSelection:
                                // Back from the top page leaves the area. For example, Back from
                                // the Edit list gives action selection, and Back again switches to
                                // SystemNavigator.
                                changeNavigator(new SystemNavigator(Context));
                                break;

                            case PresentableId.ApplicationSettingsExportApplications:
                            case PresentableId.ApplicationSettingsEditApplications:
                            case PresentableId.ApplicationSettingsDeleteApplications:
                            case PresentableId.ApplicationSettingsDuplicateApplications:
                            case PresentableId.ApplicationEditor:
                                // Each list page and the application editor step back one level to
                                // action selection.
                                target = Context.Factory.GetPresenter(PresentableId.ApplicationSettingsActionSelection);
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
