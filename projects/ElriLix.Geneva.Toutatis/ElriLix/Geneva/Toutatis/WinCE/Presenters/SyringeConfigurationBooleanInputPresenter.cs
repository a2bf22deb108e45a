/*
 * Edits a yes/no property of a syringe configuration as a two-item list. The constructor rejects
 * any property whose modifier is not a BooleanPropertyModifier, which is what lets the Ok handler
 * cast it. On Ok, the modifier's verifier checks the choice, and the value is written back only if
 * it differs. The editor context is marked dirty before the flow returns to the refreshed previous
 * page, and Cancel returns there without changes.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Views;
    using Properties;

    public class SyringeConfigurationBooleanInputPresenter : Presenter<IListBoxSelectionView>
    {
        private readonly SyringeConfigurationEditorContext _editorContext;

        public SyringeConfigurationBooleanInputPresenter( IListBoxSelectionView view, SyringeConfigurationEditorContext editorContext, ToutatisInstrument instrument )
            : base( view, instrument )
        {
            _editorContext = editorContext;
            // The ArgumentException is thrown at construction, so the presenter is never shown for
            // another modifier type.
            if (!(_editorContext.CurrentProperty.Modifier is BooleanPropertyModifier))
                throw new ArgumentException( "Bad property type. Only BooleanPropertyModifier is supported." );
        }

        #region Presenter implementation

        protected override void InitializePresentation()
        {
            Logger.Log( Geneva.WinCE.Tools.LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this );
            
            this.HomeButtonState = true;
            View.SetTitleIcon( TitleIcon.Advanced );

            EditableProperty property = _editorContext.CurrentProperty;
            View.SelectionMessage = property.Name;
            View.WarningMessage = string.Empty; 

            var value = property.Modifier.TextValue;
            View.AddChoice( 0, Resources.Yes, ChoiceAppearence.Normal );
            View.AddChoice( 1, Resources.No, ChoiceAppearence.Normal );
            // Yes (id 0) is preselected only when the current text equals the localized Yes
            // string. Any other text, including an empty one, preselects No (id 1).
            this.View.ChoiceSelected = value == Resources.Yes ? 0 : 1;
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState
                (ButtonState.Cancel, 
                    ButtonState.CenterImage, 
                    ButtonState.Ok);
        }

        protected override void ProcessButtonSelected( ButtonState buttonState )
        {
            switch (buttonState)
            {
                case ButtonState.Cancel:
                    OnNavigationRequested(NavigationMode.Replace, NavigationProfile.RefreshPreviousPresenter);
                    break;

                case ButtonState.Ok:
                    BooleanPropertyModifier modifier = (BooleanPropertyModifier)_editorContext.CurrentProperty.Modifier;
                    var viewValue = View.ChoiceSelected == 0 ? Resources.Yes : Resources.No;
                    // A false verifier result shows an out-of-range message and returns without
                    // navigating, so the user stays on this page to choose again.
                    var invalidValue = !modifier.Verifier(viewValue == Resources.Yes);
                    if (invalidValue)
                    {
                        View.ShowUserMessageBox(Resources.ApplicationEditorStringInputPresenterValueOutOfRange, UserMessageBoxType.Error, null);
                        return;
                    }

                    // The stored text is compared with the localized label, but the new value is
                    // written as bool.ToString, which gives True or False.
                    var isApplicationModified = modifier.TextValue != viewValue;
                    if (isApplicationModified)
                    {
                        _editorContext.Dirty = true;
                        // The OR keeps an earlier application-modified flag set even when this
                        // edit does not raise it.
                        _editorContext.ModifiedStatus |= modifier.IsApplicationModified;
                        modifier.TextValue = (viewValue == Resources.Yes).ToString();
                    }

                    OnNavigationRequested(NavigationMode.Replace, NavigationProfile.RefreshPreviousPresenter);
                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        #endregion
    }
}
