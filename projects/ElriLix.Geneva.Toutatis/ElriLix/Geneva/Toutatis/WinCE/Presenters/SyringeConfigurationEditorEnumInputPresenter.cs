/*
 * Lets the user pick one value of an enumerated editable property from a list box and writes the
 * choice back into the SyringeConfigurationEditorContext. The constructor binds to the context's
 * CurrentProperty and accepts only an EnumPropertyModifier, so the later casts in
 * InitializePresentation and ProcessButtonSelected depend on that check. InitializePresentation
 * fills the list and preselects the stored text. The Ok button verifies the choice and stores it,
 * marking the context dirty only on a real change, and then navigates on with the
 * ApplicationPresenters profile.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using Business.Processes;
    using Views;
    using Geneva.WinCE.Tools;

    /// <summary>
    /// Presenter that controls a user input view of an enumeration
    /// </summary>
    public class SyringeConfigurationEditorEnumInputPresenter : Presenter<IListBoxSelectionView>
    {
        #region PRIVATE INSTANCE MEMBERS

        /// <summary>
        /// Editor state passed in by the caller. Its CurrentProperty is the property edited here,
        /// and its Dirty and ModifiedStatus flags collect the changes.
        /// </summary>
        private readonly SyringeConfigurationEditorContext _editorContext;

        #endregion

        #region CTORS

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="view">Instance of the UI that the presenter is controlling</param>
        /// <param name="editorContext">Structure of the current editor</param>
        /// <param name="instrument">Structure containing the state of the Toutatis instrument</param>
        /// <exception cref="ArgumentException">Thrown if the modifier of the current property is not an enumeration modifier</exception>
        public SyringeConfigurationEditorEnumInputPresenter(IListBoxSelectionView view, SyringeConfigurationEditorContext editorContext, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _editorContext = editorContext;
            // The check runs at construction, so a wrong modifier type fails before the view is
            // filled. The casts further down assume it passed.
            if (!(editorContext.CurrentProperty.Modifier is EnumPropertyModifier))
            {
                throw new ArgumentException("Bad property type. Only EnumPropertyModifier is supported.");
            }
        }

        #endregion

        #region PROTECTED METHODS

        /// <summary>
        /// Send the data to the UI
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);

            HomeButtonState = true;

            View.SetTitleIcon(TitleIcon.Configuration);
            EditableProperty editableProperty = _editorContext.CurrentProperty;
            View.SelectionMessage = editableProperty.Name;
            View.WarningMessage = string.Empty;

            var enumModifier = (EnumPropertyModifier)editableProperty.Modifier;
            string currentChoice = editableProperty.Modifier.TextValue;

            // Each choice gets its list index as its id, so View.ChoiceSelected maps straight back
            // to ChoiceList. If several entries equal the stored text, the last one ends up
            // selected; if none does, no selection is set here.
            for (int i = 0; i < enumModifier.ChoiceList.Count; ++i)
            {
                string choice = enumModifier.ChoiceList[i];
                View.AddChoice(i, choice, ChoiceAppearence.Standard);
                if (choice == currentChoice)
                {
                    View.ChoiceSelected = i;
                }
            }
        }

        protected override void UpdateButtonsState()
        {
            // Only Back and Ok are offered, and the middle button is left as it is.
            View.SetButtonsState(ButtonState.Back, ButtonState.NoChange, ButtonState.Ok);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Back:
                    // Back leaves without touching the property. It sends the same
                    // Forward/ApplicationPresenters request that Ok sends after saving.
                    OnNavigationRequested(NavigationMode.Forward,
                                          NavigationProfile.ApplicationPresenters);
                    break;

                case ButtonState.Ok:

                    var enumModifier = (EnumPropertyModifier)_editorContext.CurrentProperty.Modifier;
                    // The index comes from the view, which was filled with ChoiceList indexes, so
                    // it addresses the chosen entry.
                    string result = enumModifier.ChoiceList[View.ChoiceSelected];

                    var valueVerified = enumModifier.Verifier.Invoke(result);

                    // A rejected value keeps the user on this screen: nothing is written and no
                    // navigation happens.
                    if (!valueVerified)
                    {
                        View.ShowUserMessageBox(Properties.Resources.ApplicationEditorStringInputPresenterValueOutOfRange, UserMessageBoxType.WarningMessageBoxWithPause, null);
                        return;
                    }
                    else
                    {
                        if (enumModifier.TextValue != result)
                        {
                            //Update the editor in case the value has changed only
                            _editorContext.Dirty = true;
                            // ModifiedStatus is ORed, so once any changed property is
                            // application-modified the flag stays set. This presenter never clears
                            // it.
                            _editorContext.ModifiedStatus |= enumModifier.IsApplicationModified;
                            enumModifier.TextValue = result;
                        }
                    }

                    OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ApplicationPresenters);
                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
        #endregion
    }
}
