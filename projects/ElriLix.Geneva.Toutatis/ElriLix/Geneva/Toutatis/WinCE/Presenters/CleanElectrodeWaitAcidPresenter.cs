namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
    using ElriLix.Geneva.Toutatis.WinCE.Views;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Class to wait for the electrode cleaning in 0.1 mole /l acid solution.
    /// </summary>
    public class CleanElectrodeWaitAcidPresenter : Presenter<ICleanElectrodeView>
    {
        /// <summary>
        /// The cleaning electrode data.
        /// </summary>
        private readonly CleaningElectrodeData _cleaningElectrodeData;

        /// <summary>
        /// The class name.
        /// </summary>
        readonly string _className;

        /// <summary>
        /// Initializes a new instance of the <see cref="CleanElectrodeWaitAcidPresenter"/> class.
        /// </summary>
        /// <param name="view">
        /// The view.
        /// </param>
        public CleanElectrodeWaitAcidPresenter(ICleanElectrodeView view, 
            CleaningElectrodeData cleaningElectrodeArguments, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _className = GetType().Name;
            _cleaningElectrodeData = cleaningElectrodeArguments;
        }

        /// <summary>
        /// Additionals the information.
        /// </summary>
        protected virtual void AdditionalInformation()
        {
            string userMessage = string.Format(
                CultureInfo.CurrentCulture,
                "\r\n{0}",
                Resources.CleanPtPtPutInDilute);

            View.ShowUserMessageBox(userMessage, UserMessageBoxType.Yes, ProcessButtonSelected);

            View.HideInformationAndStirringBlock();
        }

        /// <summary>
        /// Initializes the presentation.
        /// </summary>
        protected override void InitializePresentation()
        {
            // Information log
            Logger.Log(
                LoggerSeverity.Information,
                string.Format(CultureInfo.InvariantCulture, "{0}.InitializePresentation", _className),
                "NAV");

            HomeButtonState = true;
            View.Text = Resources.CleanPtPtElectrode;
            View.SetTitleIcon(TitleIcon.Maintenance);
            View.AdditionalInformationLine = string.Empty;

            AdditionalInformation();
        }

        /// <summary>
        /// Updates the state of the buttons.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Stop, ButtonState.None, ButtonState.Yes);
        }

        /// <summary>
        /// Processes the button selected.
        /// </summary>
        /// <param name="buttonState">
        /// State of the button.
        /// </param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Yes:
                {
                    ContinueButtonPress();
                    break;
                }

                case ButtonState.Stop:
                {
                    OnNavigationRequested(NavigationMode.Back);
                    break;
                }

                default:
                {
                    base.ProcessButtonSelected(buttonState);
                    break;
                }
            }
        }
 
        /// <summary>
        /// Continues the button press.
        /// </summary>
        protected virtual void ContinueButtonPress()
        {
            OnNavigationRequested(NavigationMode.Continue, NavigationProfile.CleanPtPtStep3);
        }
    }
}
