namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    #region Using Directives

    using System;
    using System.Diagnostics.CodeAnalysis;
    using ElriLix.Geneva.Toutatis.WinCE;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
    using ElriLix.Geneva.Toutatis.WinCE.Views;
    using ElriLix.Geneva.WinCE.Tools;

    #endregion
    /// <summary>
    /// The system security password presenter.
    /// </summary>
    public class SystemSecurityPasswordPresenter : Presenter<IPasswordInputView>
    {
        /// <summary>
        /// The settings provider.
        /// </summary>
        private readonly ISystemSettingsProvider _settingsProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemSecurityPasswordPresenter"/> class.
        /// </summary>
        /// <param name="view">
        /// The view.
        /// </param>
        /// <param name="settingsProvider">
        /// The settings provider.
        /// </param>
        /// <param name="instrument">
        /// The instrument.
        /// </param>
        public SystemSecurityPasswordPresenter(
            IPasswordInputView view,
            ISystemSettingsProvider settingsProvider,
            ToutatisInstrument instrument)
            : base(view, instrument)
        {
            if (settingsProvider == null)
            {
                throw new ArgumentNullException("settingsProvider");
            }

            this._settingsProvider = settingsProvider;
        }

        #region Methods

        /// <summary>
        /// The initialize presentation.
        /// </summary>
        protected override void InitializePresentation()
        {
            this.HomeButtonState = true;

            // Initialize text and icon
            this.View.Text = Resources.SystemSecurityPassword;
            this.View.SetTitleIcon(TitleIcon.SystemSecurity);

            // Initialize value
            this.View.ValueName = Resources.NewPassword;
            this.View.Unit = null;
            this.View.Resolution = Resolution.Integer;
            this.View.Value = this._settingsProvider.CurrentSettings.SecurityPassword;
        }

        /// <summary>
        /// The update buttons state.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Back, ButtonState.Help, ButtonState.Validate);
        }

        /// <summary>
        /// The process button selected.
        /// </summary>
        /// <param name="buttonState">
        /// The button state.
        /// </param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Back:
                    this.OnNavigationRequested(NavigationMode.Back);
                    break;
                case ButtonState.Validate:
                    // Set new value in Settings provider.
                    this._settingsProvider.CurrentSettings.SecurityPassword = (int)this.View.Value;
                    this._settingsProvider.Save();

                    this.OnNavigationRequested(NavigationMode.Back);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
        #endregion
    }
}
