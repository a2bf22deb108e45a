using System;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Presenter for application editor enum input management.
    /// </summary>
    public class ApplicationEditorEnumInputPresenter : Presenter<IListBoxSelectionView>
    {
        #region Private variables
        readonly ApplicationEditorContext _editorContext;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationEditorEnumInputPresenter"/> class.
        /// </summary>
        /// <param name="view">The view the presenter is relying on to expose the application editor enum input presentation.</param>
        /// <param name="editorContext">The application editor context.</param>
        /// <param name="instrument">The instrument exposed by the Business Logic layer.</param>
        public ApplicationEditorEnumInputPresenter(IListBoxSelectionView view, ApplicationEditorContext editorContext, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _editorContext = editorContext;
            if (!(editorContext.CurrentProperty.Modifier is EnumPropertyModifier))
            {
                throw new ArgumentException("Bad property type. Only EnumPropertyModifier is supported.");
            }
        }

        #endregion

        #region Overriden methods from Presenter
        /// <summary>
        /// Initializes the presentation.
        /// </summary>
        /// <remarks>This method relies on several overridable methods to ease
        /// its customization and avoid multiple overloads of the presenter constructor.
        /// Any object allowing view initialization may be saved by virtue of the object reference stored in the presenter.
        /// This method is only called once in the life cycle of the object and MUST be overriden to
        /// provide specific initialization (this is a template method)</remarks>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Debug, "NAV", "{0}.InitializePresentation", this);

            HomeButtonState = true;
            View.SetTitleIcon(TitleIcon.Modification);
            EditableProperty currentProperty = _editorContext.CurrentProperty;
            View.SelectionMessage = currentProperty.Name;
            View.WarningMessage = string.Empty;
            EnumPropertyModifier modifier = (EnumPropertyModifier)currentProperty.Modifier;

            string currentText = currentProperty.Modifier.TextValue;
            for (int i = 0; i < modifier.ChoiceList.Count; i++)
            {
                string choice = modifier.ChoiceList[i];
                View.AddChoice(i, choice, ChoiceAppearence.Default);
                if (choice == currentText) ((IListBoxSelectionView)View).ChoiceSelected = i;
            }
        }

        /// <summary>
        /// Send to the display the button states associated to the presentation.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Cancel, ButtonState.MoreInformation, ButtonState.Ok);
        }

        /// <summary>
        /// Processes the button selected.
        /// </summary>
        /// <param name="buttonState">The state of the button selected by the user.</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Cancel:
                    OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ApplicationEditor);
                    break;
                case ButtonState.Ok:
                    EnumPropertyModifier modifier = (EnumPropertyModifier)_editorContext.CurrentProperty.Modifier;
                    string selectedChoice = modifier.ChoiceList[View.ChoiceSelected];
                    bool error = !modifier.Verifier(selectedChoice);
                    if (error)
                    {
                        View.ShowUserMessageBox(Resources.ApplicationEditorStringInputPresenterValueOutOfRange, UserMessageBoxType.Error, null);
                        break;
                    }

                    if (modifier.TextValue != selectedChoice)
                    {
                        _editorContext.Dirty = true;
                        _editorContext.ModifiedStatus |= modifier.IsApplicationModified;
                        modifier.TextValue = selectedChoice;
                    }
                    OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ApplicationEditor);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
        #endregion
    }
}
