/*
 * Lets the user edit one string-valued property of the shared editor context. The constructor
 * accepts only a property whose modifier is a StringPropertyModifier. InitializePresentation fills
 * the view from the current property, and Enter runs the modifier's verifier before writing the
 * text back. A write happens only when the text really changed: it marks the context dirty and
 * merges in the modifier's application-modified flag. Cancel and a successful Enter both navigate
 * forward to the application editor.
 */
using System;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class ApplicationEditorStringInputPresenter : Presenter<IAlphaInputView>
    {
        private readonly ApplicationEditorContext _editorContext;

        public ApplicationEditorStringInputPresenter(IAlphaInputView view, ApplicationEditorContext editorContext, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _editorContext = editorContext;
            // The view's limit is set before the modifier type check, so it is applied even when
            // the constructor then throws.
            view.MaximumNumberOfCharacter = 25;

            // The cast in the Enter case relies on this check; any other modifier type is rejected
            // here instead of failing later.
            if (!(editorContext.CurrentProperty.Modifier is StringPropertyModifier))
            {
                throw new ArgumentOutOfRangeException("editorContext", "Bad property modifer type. Only StringPropertyModifier is supported.");
            }
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);
            HomeButtonState = true;
            View.SetTitleIcon(TitleIcon.EditSettings);
            View.ValueName = _editorContext.CurrentProperty.Name;
            View.Description = _editorContext.CurrentProperty.Description;
            // A null text value is shown as an empty field.
            View.Value = _editorContext.CurrentProperty.Modifier.TextValue ?? string.Empty;
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Cancel, ButtonState.AlphaNumericalKeyboard, ButtonState.Enter);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Cancel:
                    // Cancel leaves the modifier untouched, so the typed text is discarded.
                    OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ApplicationEditor);
                    break;
                case ButtonState.Enter:
                    var modifier = (StringPropertyModifier)_editorContext.CurrentProperty.Modifier;
                    // When the verifier rejects the text, a warning is shown and the break keeps
                    // the user on this screen with no navigation.
                    if (!modifier.Verifier(View.Value))
                    {
                        View.ShowUserMessageBox(Resources.ApplicationEditorStringCanNotBeEmpty, UserMessageBoxType.Warning, null);
                        break;
                    }

                    // If the text is unchanged, Dirty and ModifiedStatus are left as they were, so
                    // re-entering the same value does not mark the editor as changed.
                    if (modifier.TextValue != View.Value)
                    {
                        _editorContext.Dirty = true;
                        // The OR keeps the status set once any edited property has flagged it; a
                        // later unflagged edit cannot clear it.
                        _editorContext.ModifiedStatus |= modifier.IsApplicationModified;
                        modifier.TextValue = View.Value;
                    }
                    OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ApplicationEditor);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
