/*
 * Lets the user choose the system language from the CultureLCID values and previews dates and
 * numbers in the chosen culture before anything is saved. InitializePresentation fills the list,
 * preselects the saved language and captures the date that every later preview reuses. A selection
 * change rebuilds the previews, or shows "---" and a warning when the culture cannot be created.
 * Ok saves the language, maps an Asian font where needed, applies the native culture LCID and
 * shows an information box; closing that box navigates Home.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    #region Using Directives

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;

    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
    using ElriLix.Geneva.Toutatis.WinCE.Views;
    using ElriLix.Geneva.WinCE.Tools;

    using Business.Processes;

    using Native = ElriLix.Geneva.WinCE.Tools.Native;

    #endregion

    /// <summary>
    /// SystemLanguagePresenter class
    /// </summary>
    public class SystemLanguagePresenter : Presenter<ISelectLanguageView>
    {
        /// <summary>
        /// Number to format to illustrate local separator in the xaml.
        /// </summary>
        private const double Number = 1234567.89;

        /// <summary>
        /// The current date.
        /// </summary>
        private DateTime _currentDate;

        /// <summary>
        /// The settings provider.
        /// </summary>
        private readonly ISystemSettingsProvider _settingsProvider;

        /// <summary>
        /// Rejects a null settings provider with ArgumentNullException; the view and instrument go
        /// to the base presenter.
        /// </summary>
        public SystemLanguagePresenter(ISelectLanguageView view, ISystemSettingsProvider settingsProvider, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            if (settingsProvider == null)
            {
                throw new ArgumentNullException("settingsProvider");
            }

            this._settingsProvider = settingsProvider;
        }

        /// <summary>
        /// The initialize presentation.
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, string.Format(CultureInfo.InvariantCulture, "{0} - InitializePresentation", this), "NAV");

            this.HomeButtonState = true;

            View.WarningMessage = " ";
            View.SelectionMessage = string.Empty;
            this.View.Text = Resources.SystemLanguage;
            this.View.SetTitleIcon(TitleIcon.SystemSecurity);

            //// Fill List Box.
            foreach (Enum value in EnumHelper.Enumerate(CultureLCID.EnglishUnitedStates))
            {
                // The integer value of each CultureLCID is the list key, so ChoiceSelected can
                // later be passed straight to the CultureInfo LCID constructor or cast back to
                // CultureLCID.
                CultureLCID culture = (CultureLCID)value;
                this.View.AddChoice((int)culture, EnumHelper.GetDescription(value));

                // Preselects the saved language; if no listed value matches it, this loop leaves
                // ChoiceSelected unset.
                if (culture == this._settingsProvider.CurrentSettings.Language)
                {
                    this.View.ChoiceSelected = (int)culture;
                }
            }

            // One captured moment is kept so that switching cultures changes only the formatting
            // and not the time shown.
            this._currentDate = DateTime.Now;

            // Init with default values.
            this.View.LongDateTimeString = this._currentDate.ToString("f", CultureInfo.CurrentCulture);
            this.View.ShortDateTimeString = this._currentDate.ToString("g", CultureInfo.CurrentCulture);
            // Format "N" on 1234567.89 shows both group and decimal separators, for example
            // "1,234,567.89" under en-US.
            this.View.NumberSampleString = Number.ToString("N", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The update buttons state.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            this.View.SetButtonsState(ButtonState.Back, ButtonState.Info, ButtonState.Ok);
        }

        /// <summary>
        /// Reacts to the changing of a control's selected item
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="args">
        /// </param>
        protected override void ControlItemSelectedHandler(object sender, ControlItemSelectedEventArgs args)
        {
            try
            {
                // For an LCID the platform does not support, this constructor throws, and the
                // catch below replaces the previews.
                CultureInfo culture = new CultureInfo(this.View.ChoiceSelected);

                // Send runs the update on the view context and waits for it to finish before the
                // base handler is called.
                this.View.SynchronizationContext.Send(
                    () =>
                        {
                            this.View.LongDateTimeString = this._currentDate.ToString("f", culture);
                            this.View.ShortDateTimeString = this._currentDate.ToString("g", culture);
                            this.View.NumberSampleString = Number.ToString("N", culture);
                        });
            }
            catch (Exception)
            {
                // Any exception in the try block lands here; all three previews show "---", and
                // closing the warning puts the selection back to EnglishUnitedStates.
                this.View.SynchronizationContext.Send(() => this.View.LongDateTimeString = this.View.ShortDateTimeString = this.View.NumberSampleString = "---");
                string message = string.Format(Resources.LanguageNotSupported, EnumHelper.GetDescription((CultureLCID)this.View.ChoiceSelected));
                this.View.SynchronizationContext.Send(() => this.View.ShowUserMessageBox(message, Views.UserMessageBoxType.Warning, state => this.View.ChoiceSelected = (int)CultureLCID.EnglishUnitedStates));
            }

            // Runs on both the success and the failure path.
            base.ControlItemSelectedHandler(sender, args);
        }

        /// <summary>
        /// Handles user interaction button touch.
        /// </summary>
        /// <param name="buttonState">
        /// New ButtonState.
        /// </param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Ok:

                    CultureLCID culture = (CultureLCID)this.View.ChoiceSelected;

                    // The choice is saved first, so the native culture on the next line is taken
                    // from the stored settings value.
                    this._settingsProvider.CurrentSettings.Language = culture;
                    this._settingsProvider.Save();

                    // Only Japanese and simplified Chinese get a font mapping; other languages
                    // skip both checks.
                    if (culture == CultureLCID.JapaneseJapan)
                    {
                        LanguageHelper.MapAsianLanguageFont(LanguageHelper.AsianLanguage.Japanese);
                    }

                    if (culture == CultureLCID.ChineseSimplified)
                    {
                        LanguageHelper.MapAsianLanguageFont(LanguageHelper.AsianLanguage.Chinese);
                    }

                    // Post does not wait for the message box, so the native culture is set without
                    // waiting for the user to close it; closing it calls OnAction, which always
                    // goes Home.
                    this.View.SynchronizationContext.Post(() => this.View.ShowUserMessageBox(Properties.Resources.SystemLanguageInformation, UserMessageBoxType.Information, this.OnAction));

                    Native.SetCurrentCultureLCID(this._settingsProvider.CurrentSettings.Language);

                    break;
                case ButtonState.Back:
                    // Back leaves without saving, so the settings keep the previous language.
                    this.OnNavigationRequested(NavigationMode.Back);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        /// <summary>
        /// The on action.
        /// </summary>
        /// <param name="buttonState">
        /// The button state.
        /// </param>
        private void OnAction(ButtonState buttonState)
        {
            // Direct siblings are not authorized.
            this.OnNavigationRequested(NavigationMode.Home, NavigationProfile.Home);
        }
    }
}
