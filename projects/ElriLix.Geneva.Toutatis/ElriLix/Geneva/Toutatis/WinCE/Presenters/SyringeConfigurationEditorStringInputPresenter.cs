/*
 * Edits a free-text property of the editor context through an alphanumeric input view. The
 * constructor caps input at 25 characters and accepts only a StringPropertyModifier.
 * InitializePresentation shows the property's name, description and current text. The Resume
 * button runs the modifier's verifier, stores a changed text, flags the context and navigates on,
 * while Back navigates on without storing anything.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using Business.Processes;
    using Views;
    using Geneva.WinCE.Tools;

    /// <summary>
    /// Presenter that controls a user input view with of a string property
    /// </summary>
    public class SyringeConfigurationEditorStringInputPresenter : Presenter<IAlphaInputView>
    {
        #region PRIVATE INSTANCE MEMBERS

        private readonly SyringeConfigurationEditorContext _editorContext;


        #endregion

        #region CTORS

        public SyringeConfigurationEditorStringInputPresenter(IAlphaInputView view, SyringeConfigurationEditorContext editorContext, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _editorContext = editorContext;
            // The length limit is set on the view before the modifier check, so it is applied even
            // when the constructor then throws.
            view.MaximumNumberOfCharacter = 25;
            // Guards the cast in ProcessButtonSelected. An unsupported modifier fails with
            // ArgumentOutOfRangeException naming editorContext.
            if (!(editorContext.CurrentProperty.Modifier is StringPropertyModifier))
            {
                throw new ArgumentOutOfRangeException("editorContext", "Bad property modifer type. Only StringPropertyModifier is supported.");
            }
        }

        #endregion

        #region PROTECTED METHODS

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);

            HomeButtonState = true;

            View.SetTitleIcon(TitleIcon.Configuration);
            View.ValueName = _editorContext.CurrentProperty.Name;
            View.Description = _editorContext.CurrentProperty.Description;
            // A null stored text is shown as an empty field.
            View.Value = _editorContext.CurrentProperty.Modifier.TextValue ?? string.Empty;
        }

        #endregion
        protected override void UpdateButtonsState()
        {
            // Resume acts as the confirm key on this screen. Home has no case of its own and goes
            // to the base class through the default branch.
            View.SetButtonsState(ButtonState.Back, ButtonState.Home, ButtonState.Resume);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Back:
                    OnNavigationRequested(NavigationMode.Forward,
                                         NavigationProfile.ApplicationPresenters);
                    break;
                case ButtonState.Resume:
                    //Verification of the value entered
                    var editableProperty = (StringPropertyModifier)_editorContext.CurrentProperty.Modifier;
                    // The verifier decides what is valid. Any rejection shows the cannot-be-empty
                    // resource text and keeps the user here with nothing stored.
                    bool valuesVerified = editableProperty.Verifier.Invoke(View.Value);
                    if (valuesVerified == false)
                    {
                        View.ShowUserMessageBox(Properties.Resources.ApplicationEditorStringCanNotBeEmpty, UserMessageBoxType.WarningMessageBoxWithPause, null);
                        return;
                    }
                    else
                    {

                        // Comparing with the stored text keeps the context clean when the user
                        // confirms an unchanged value. ModifiedStatus is ORed, so it stays set
                        // once any application-modified property changes.
                        if (editableProperty.TextValue != View.Value)
                        {
                            //Update the editor in case the value has changed only
                            _editorContext.Dirty = true;
                            _editorContext.ModifiedStatus |= editableProperty.IsApplicationModified;
                            editableProperty.TextValue = View.Value;
                        }
                    }
                    OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ApplicationPresenters);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
