using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Context shared by all navigators.
    /// </summary>
    internal class NavigatorContext
    {
        public NavigatorContext(IPresenterFactory presenterFactory, ISystemSettingsProvider setingsProvider)
        {
            Factory = presenterFactory;
            Logger = Factory.CreateLogger();
            SystemSettingsProvider = setingsProvider;
        }

        /// <summary>
        /// Reference to the presenter factory.
        /// </summary>
        public readonly IPresenterFactory Factory;

        /// <summary>
        /// Reference to the logger.
        /// </summary>
        public readonly ILogger Logger;

        /// <summary>
        /// Reference to the system settings provider.
        /// </summary>
        public readonly ISystemSettingsProvider SystemSettingsProvider;

        /// <summary>
        /// Indicates why the password dialog is being displayed to the user.
        /// </summary>
        public PasswordVerificationAction PasswordVerificationAction;

        /// <summary>
        /// Current presenter on screen.
        /// </summary>
        public IPresentable CurrentPresenter
        {
            get;
            set;
        }

        /// <summary>
        /// Previous presenter (which issues the command).
        /// </summary>
        public IPresentable PreviousPresenter
        {
            get;
            set;
        }
    }
}
