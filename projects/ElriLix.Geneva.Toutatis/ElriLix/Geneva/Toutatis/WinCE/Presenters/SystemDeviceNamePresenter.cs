namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using System.Text.RegularExpressions;
    using Business.Processes;
    using Views;
    using WinCE;
    using Common.Services;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// The system device name presenter
    /// </summary>
    public class SystemDeviceNamePresenter : Presenter<IAlphaInputView>
    {
        #region Fields
        private IMotherBoardInformation _motherBoard; // The motherboard information
        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemDeviceNamePresenter"/> class.
        /// </summary>
        /// <param name="view">The view on which the presenter will use.</param>
        /// <param name="instrument">The instrument.</param>
        /// <param name="motherBoardInfo">The motherboard information.</param>
        public SystemDeviceNamePresenter(IAlphaInputView view, ToutatisInstrument instrument, IMotherBoardInformation motherBoardInfo) : base(view, instrument)
        {
            this._motherBoard = motherBoardInfo;
        }
        #region Interface implementation
        /// <summary>
        /// The presentation initialization.
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Debug, string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} - InitializePresentation", this), "NAV");

            this.HomeButtonState = true;
            this.View.Text = Properties.Resources.SystemNetwork;
            this.View.SetTitleIcon(TitleIcon.Network);
            this.View.ValueName = Properties.Resources.SystemDeviceName;
            this.View.Description = Properties.Resources.SystemDeviceNameDescription;
            this.View.MaximumNumberOfCharacter = 15;
            this.View.Value = RegistryHelper.GetDeviceName();
        }

        /// <summary>
        /// Presenter method for updating button state
        /// </summary>
        protected override void UpdateButtonsState()
        {
            this.View.SetButtonsState(ButtonState.Cancel, ButtonState.PreviousNext, ButtonState.Ok);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// The key pad button selected event handler.
        /// </summary>
        /// <param name="buttonState">The button state triggering this event.</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Cancel:
                    this.OnNavigationRequested(NavigationMode.Back, NavigationProfile.SystemNetwork);
                    break;

                case ButtonState.Ok:
                    var systemDeviceName = this.View.Value.TrimStart(new char[]{}).TrimEnd(new char[]{});

                    if (systemDeviceName.Length > 0 && !Regex.IsMatch(systemDeviceName, @"[^A-Za-z0-9\-]"))
                    {
                        // That is a valid system device name.
                        RegistryHelper.SetDeviceName(systemDeviceName);
                        this.OnNavigationRequested(NavigationMode.Back, NavigationProfile.SystemNetwork);
                    }
                    else
                    {
                        this.View.ShowUserMessageBox(Properties.Resources.SystemDeviceNameErrorMessage, UserMessageBoxType.ErrorMessageBox, null);
                    }

                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
        #endregion Private methods
    }
}
