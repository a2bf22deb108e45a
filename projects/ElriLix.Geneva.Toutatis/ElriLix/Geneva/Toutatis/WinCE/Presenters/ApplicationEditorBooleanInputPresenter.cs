/*
 * Shows a yes/no list for the property held in the shared editor context and preselects the choice
 * that matches the property's current text value. On Continue it passes the chosen value to the
 * modifier's verifier. If the verifier accepts it, the value is written back and control returns
 * to the application editor. The constructor rejects any property whose modifier is not a
 * BooleanPropertyModifier, which the cast in the Continue branch depends on. Cancel returns to the
 * editor without touching the property, and other buttons go to the base presenter.
 */
using System;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class ApplicationEditorBooleanInputPresenter : Presenter<IListBoxSelectionView>
    {
        #region Fields (1) 

        /// <summary>
        /// Shared editor context whose CurrentProperty must already be set at construction; this
        /// presenter sets its Dirty and ModifiedStatus when a value changes.
        /// </summary>
        private readonly ApplicationEditorContext _editorContext;

        /// <summary>
        /// The two choices of the list.
        /// </summary>
        private enum Choice
        {
            /// <summary>
            /// These values are also the ids passed to AddChoice and read back from ChoiceSelected,
            /// so Yes is 0 and No is 1.
            /// </summary>
            Yes,
            No
        }

        #endregion Fields 

        #region Constructors (1) 

        public ApplicationEditorBooleanInputPresenter(IListBoxSelectionView view,
                                                      ApplicationEditorContext editorContext,
                                                      ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _editorContext = editorContext;
            // Failing here, before any display, lets ProcessButtonSelected cast the modifier
            // without testing its type again.
            if (!(editorContext.CurrentProperty.Modifier is BooleanPropertyModifier))
            {
                throw new ArgumentException("Bad property type. Only BooleanPropertyModifier is supported.");
            }
        }

        #endregion Constructors 

        #region Methods (3) 

        // Protected Methods (3) 

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Trace, LoggerCategory.Navigator, "{0}.InitializePresentation", this);

            HomeButtonState = true;
            View.SetTitleIcon(TitleIcon.Settings);

            EditableProperty currentProperty = _editorContext.CurrentProperty;

            // Set the current property name
            View.SelectionMessage = currentProperty.Name;
            View.WarningMessage = string.Empty;

            // The text value is compared against the localized Yes string, so any other text,
            // including an empty string, preselects No.
            string currentValue = currentProperty.Modifier.TextValue;

            View.AddChoice((int) Choice.Yes, Resources.Yes, ChoiceAppearence.ColorRIS);
            View.AddChoice((int) Choice.No, Resources.No, ChoiceAppearence.ColorRIS);

            (View as IListBoxSelectionView).ChoiceSelected = currentValue == Resources.Yes ? (int) Choice.Yes : (int) Choice.No;
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Cancel, ButtonState.Print, ButtonState.Continue);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Cancel:
                    // Cancel goes forward to the editor profile, not back, and leaves the property
                    // unchanged.
                    OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ApplicationEditor);
                    break;

                case ButtonState.Continue:
                    BooleanPropertyModifier propertyModifier = (BooleanPropertyModifier) _editorContext.CurrentProperty.Modifier;
                    // Maps the selected id to the same localized Yes/No text used for the
                    // comparison with the current value below.
                    string selectionString = View.ChoiceSelected == (int)Choice.Yes ? Resources.Yes : Resources.No;

                    // Validate the new value to see if it fall within the application acceptance limit
                    bool isValid = propertyModifier.Verifier(selectionString == Resources.Yes ? true : false);
                    // When the verifier rejects the value, an error box is shown and no navigation
                    // happens, so the user stays on this list.
                    if (isValid == false)
                    {
                        View.ShowUserMessageBox(Resources.ApplicationEditorStringInputPresenterValueOutOfRange,
                                                UserMessageBoxType.MessageBoxErrorYesNo, null);
                    }
                    else
                    {
                        // Assign the new value if the current value is different than the modified one
                        if (propertyModifier.TextValue != selectionString)
                        {
                            // Only a real change marks the context dirty. ModifiedStatus is ORed
                            // with the modifier's flag, so an earlier true status is never cleared
                            // here.
                            _editorContext.Dirty = true;
                            _editorContext.ModifiedStatus |= propertyModifier.IsApplicationModified;
                            // The text stored is the Boolean's ToString result, "True" or "False".
                            propertyModifier.TextValue = (selectionString == Resources.Yes).ToString();
                        }
                        // navigate to application edit
                        OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ApplicationEditor);
                    }
                    break;
                default:
                    // Buttons other than Cancel and Continue keep the base presenter's handling.
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        #endregion Methods 
    }
}
