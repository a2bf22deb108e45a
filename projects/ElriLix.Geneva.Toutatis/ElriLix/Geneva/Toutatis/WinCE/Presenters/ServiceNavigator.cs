/*
 * Chooses the screen that follows on the service menu: it starts at the service main screen, opens
 * the trace level or clear counter screen on a push with the matching profile, and returns from
 * either of them to the main screen. Home replaces the navigator with a fresh one. Every other
 * request returns null.
 */
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    internal class ServiceNavigator : Navigator
    {
        private const string ClassName = "ServiceNavigator";

        public ServiceNavigator(NavigatorContext context)
            : base(context)
        {
        }

        public override IPresentable GetInitialPresenter()
        {
            return Context.Factory.GetPresenter(PresentableId.ServiceMain);
        }

        public override IPresentable GetNavigationTarget(NavigationEventArgs args, System.Action<Navigator> changeNavigator)
        {
            switch (args.Mode)
            {
                case NavigationMode.GoHome:

                    // The new navigator is handed back through the callback, and this method then
                    // returns null rather than a presenter.
                    changeNavigator(new ServiceNavigator(Context));
                    break;

                case NavigationMode.Return:
                    // Return leads back to the main screen only from the two sub screens; from
                    // anywhere else it yields null.
                    switch (Context.CurrentPresenter.Id)
                    {
                        case PresentableId.ServiceTraceLevel:
                        case PresentableId.ServiceClearCounter:
                            return Context.Factory.GetPresenter(PresentableId.ServiceMain);
                    }
                    break;

                case NavigationMode.Push:
                    // Pushes with any other profile yield null.
                    switch (args.Profile)
                    {
                        case NavigationProfile.ServiceTraceLevel:
                            return Context.Factory.GetPresenter(PresentableId.ServiceTraceLevel);

                        case NavigationProfile.ServiceClearCounter:
                            return Context.Factory.GetPresenter(PresentableId.ServiceClearCounter);
                    }
                    break;
            }

            return null;
        }

        public override string ToString()
        {
            return ClassName;
        }
    }
}
