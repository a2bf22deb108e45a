/*
 * Shows a three-item data-log menu (view, export, delete) in a list-box selection view and turns
 * the user's choice into a forward navigation request. InitializePresentation sets the title, icon
 * and empty messages, then adds the three choices. Each choice's id is a value of the private
 * Selection enum. ProcessButtonSelected reads the selected id back and maps it to a data-log
 * navigation profile when OK is pressed. Back requests backward navigation, and every other button
 * is passed to the base presenter.
 */
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class DataLogPresenter : Presenter<IListBoxSelectionView>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name='view'>The view managed by this presenter</param>
        /// <param name='instrument'>The Instrument object</param>
        public DataLogPresenter(IListBoxSelectionView view, ToutatisInstrument instrument) : base(view, instrument)
        {
        }

        /// <summary>
        /// Update the buttons state
        /// </summary>
        protected override void UpdateButtonsState()
        {
            // Only OK and Back are handled in ProcessButtonSelected, so Next is hidden to keep
            // that button from being offered.
            View.SetButtonsState(ButtonState.BackVisible, 
                                 ButtonState.NextHidden, 
                                 ButtonState.OkEnabled);
        }

        /// <summary>
        /// InitializePresentation (IPresentable interface implementation)
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Debug, "NAV", "{0}.InitializePresentation", this);
            HomeButtonState = true;
            View.SetTitleIcon(TitleIcon.Tool);
            View.Text = Resources.DataManagement;

            // Both messages are cleared so the menu opens with no warning or selection text.
            View.WarningMessage = string.Empty;
            View.SelectionMessage = string.Empty;
            // The ids passed here are the Selection values cast to int. ProcessButtonSelected
            // compares View.ChoiceSelected against the same casts, so the ids and the cases there
            // must stay in step.
            View.AddChoice((int)Selection.View, Resources.ViewDataLog);
            View.AddChoice((int)Selection.Export, Resources.ExportDataLog);
            View.AddChoice((int)Selection.Delete, Resources.DeleteDataLog);
        }

        /// <summary>
        /// Button selected
        /// </summary>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.OkEnabled:
                    // A ChoiceSelected value other than 0, 1 or 2 matches no case, so no
                    // navigation is requested and the OK press has no effect here.
                    switch (View.ChoiceSelected)
                    {
                        case (int)Selection.Export:
                            OnNavigationRequested(NavigationMode.Forward, NavigationProfile.DataLogExport);
                            break;
                        case (int)Selection.Delete:
                            OnNavigationRequested(NavigationMode.Forward, NavigationProfile.DataLogDelete);
                            break;
                        case (int)Selection.View:
                            OnNavigationRequested(NavigationMode.Forward, NavigationProfile.DataLogView);
                            break;
                    }
                    break;
                case ButtonState.BackVisible:
                    OnNavigationRequested(NavigationMode.Back);
                    break;
                // Any button state other than OK and Back falls through to the base presenter's
                // handling.
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        /// <summary>
        /// Selection enum describing the choice relations with the list item
        /// </summary>
        private enum Selection
        {
            /// <summary>
            /// These values are the choice ids given to AddChoice, so View is list id 0, Export is
            /// 1 and Delete is 2.
            /// </summary>
            View = 0,
            Export = 1,
            Delete = 2
        }
    }
}
