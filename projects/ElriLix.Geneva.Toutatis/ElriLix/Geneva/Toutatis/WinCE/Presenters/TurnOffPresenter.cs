namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using Geneva.Common.Services;
    using Geneva.WinCE.Tools;
    using Business.Processes;
    using Data;
    using WinCE;
    using Properties;
    using Views;

    /// <summary>
    /// Presenter for the Power Off view
    /// This is the last view presented when switching off.
    /// </summary>
    public class TurnOffPresenter : Presenter<ILaunchView>
    {
        #region Fields

        private static SystemSettings _settingsProvider;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TurnOffPresenter"/> class.
        /// </summary>
        /// <param name="view">The view attached to this presenter.</param>
        /// <param name="instrument">The owning instrument (required).</param>
        /// <param name="settingsProvider">The system settings provider.</param>
        /// <exception cref="ArgumentNullException">
        /// Settings provider  is not defined.
        /// </exception>
        public TurnOffPresenter(ILaunchView view, ToutatisInstrument instrument, SystemSettings settingsProvider)
            : base(view, instrument)
        {
            if (settingsProvider == null)
            {
                throw new ArgumentNullException("settingsProvider");
            }

            _settingsProvider = settingsProvider;
        }

        #region Methods

        /// <summary>
        /// Performs initialization and basic customization for the view.
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, LoggerCategory.Navigator, "{0}.InitializePresentation", this);

            // Play Close.wav sound
            this.Instrument.Player.PlaySound(SoundId.SwitchOff);

            // Basic customization for launch view
            this.View.Text = string.Empty;
            this.View.SetTitleIcon(TitleIcon.TurnOff);
            this.View.Message = string.Empty;

            // Build user message and sound
            string hintMessage = string.Format(CultureInfo.CurrentCulture, "{0}\r\n{1}", Resources.TurnOffButtonMessage, Resources.TurnOffByeMessage);
            this.View.ShowUserMessageBox(hintMessage, UserMessageBoxType.Confirmation, null, !_settingsProvider.SoundInstrumentSwitchOff);
        }

        /// <summary>
        /// Updates the view buttons state.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            this.View.SetButtonsState(ButtonState.None, ButtonState.None, ButtonState.None);
        }

        #endregion
    }
}
