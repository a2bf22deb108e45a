/*
 * Routes navigation among the legacy probe settings screens, starting at probe selection.
 * GetNavigationTarget looks at the current presenter's id together with the request mode and
 * profile. It either returns the next presenter or hands control to another navigator through
 * changeNavigator, returning null in that case. Backward from probe selection, the set screen or
 * the settings menu switches to the system navigator. Home from the set screen, the settings menu
 * or its sub screens switches to the home navigator. The settings menu opens one of five screens
 * chosen by profile, and the four editor sub screens return to it.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;

    internal class LegacySettingsNavigator : Navigator
    {
        /// <summary>
        /// Differs from the class name; ToString returns it.
        /// </summary>
        private const string ClassName = "LegacyNavigator";

        public LegacySettingsNavigator(NavigatorContext context)
            : base(context)
        {
        }

        public override IPresentable GetInitialPresenter()
        {
            return this.Context.Factory.GetPresenter(PresentableId.LegacyProbeSelection);
        }

        public override IPresentable GetNavigationTarget(NavigationEventArgs args, Action<Navigator> changeNavigator)
        {
            // Stays null when control passes to another navigator or no rule matches, e.g. Forward
            // on the set screen.
            IPresentable presenter = null;

            // Management of ProbeSelection return
            if (this.Context.CurrentPresenter.Id == PresentableId.LegacyProbeSelection)
            {
                if (args.Mode == NavigationMode.Backward)
                {
                    // The new navigator receives the same context.
                    var newNavigator = new SystemNavigator(this.Context);
                    changeNavigator(newNavigator);
                }
                else
                {
                    // Any mode other than Backward, Home included, opens the settings menu.
                    presenter = this.Context.Factory.GetPresenter(PresentableId.LegacySettings);
                }
            }

            // Management of SetSelection return
            if (this.Context.CurrentPresenter.Id == PresentableId.LegacySet)
            {
                if (args.Mode == NavigationMode.Backward)
                {
                    var newNavigator = new SystemNavigator(this.Context);
                    changeNavigator(newNavigator);
                }
                else if (args.Mode == NavigationMode.Home)
                {
                    changeNavigator(new HomeNavigator(this.Context));
                }
            }

            // Management of LegacySettings return
            if (this.Context.CurrentPresenter.Id == PresentableId.LegacySettings)
            {
                // if the user clicked forward
                if (args.Mode == NavigationMode.Forward)
                {
                    // Forward with any profile not listed here returns null.
                    if (args.Profile == NavigationProfile.SettingsFromLegacyParameter)
                    {
                        presenter = this.Context.Factory.GetPresenter(PresentableId.LegacyParameterSelection);
                    }
                    else if (args.Profile == NavigationProfile.SettingsFromLegacyProbename)
                    {
                        presenter = this.Context.Factory.GetPresenter(PresentableId.LegacyNameId);
                    }
                    else if (args.Profile == NavigationProfile.SettingsFromLegacyTemperature)
                    {
                        presenter = this.Context.Factory.GetPresenter(PresentableId.LegacyTemperatureManual);
                    }
                    else if (args.Profile == NavigationProfile.SettingsFromLegacyPhType)
                    {
                        presenter = this.Context.Factory.GetPresenter(PresentableId.LegacyPhIso);
                    }
                    else if (args.Profile == NavigationProfile.SettingsFromLegacySettings)
                    {
                        presenter = this.Context.Factory.GetPresenter(PresentableId.LegacySet);
                    }
                }
                else if (args.Mode == NavigationMode.Home)
                {
                    changeNavigator(new HomeNavigator(this.Context));
                }
                else if (args.Mode == NavigationMode.Backward)
                {
                    changeNavigator(new SystemNavigator(this.Context));
                }
            }

            // Management of SettingsLegacy submenus return
            else if ((this.Context.CurrentPresenter.Id == PresentableId.LegacyParameterSelection) ||
                     (this.Context.CurrentPresenter.Id == PresentableId.LegacyNameId) ||
                     (this.Context.CurrentPresenter.Id == PresentableId.LegacyTemperatureManual) ||
                     (this.Context.CurrentPresenter.Id == PresentableId.LegacyPhIso))
            {
                // Both Forward and Backward lead back to the settings menu. Modes other than these
                // and Home return null.
                if (args.Mode == NavigationMode.Backward || args.Mode == NavigationMode.Forward)
                {
                    presenter = this.Context.Factory.GetPresenter(PresentableId.LegacySettings);
                }
                else if (args.Mode == NavigationMode.Home)
                {
                    var newNavigator = new HomeNavigator(this.Context);
                    changeNavigator(newNavigator);
                }
            }

            return presenter;
        }

        public override string ToString()
        {
            return ClassName;
        }
    }
}
