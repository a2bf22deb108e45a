/*
 * Lists every application offered by the import manager as a checkbox choice, labelled and
 * coloured by its load state, then loads the checked ones. InitializePresentation adds one choice
 * per entry, in list order, so each choice index is also a position in LoadableApplications.
 * SelectedItemChangedHandler and ProcessButtonSelected both index the list directly with it. On
 * Ok, the checked entries are marked Loading, and the manager's LoadApplications runs behind a
 * waiting message before navigation returns home.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.WinCE.Tools;
using System.Globalization;
using ElriLix.Geneva.Common.Data;

#endregion
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
   public class ApplicationImportPresenter : Presenter<ICheckBoxSelectionView>
   {
      #region Fields
      private readonly IApplicationImportManager _loadableApplicationManager;
      /// <summary>
      /// Set to true the first time an obsolete or incompatible-syringe warning is shown, and never
      /// cleared in this class. After that, selections without a warning write a single space
      /// instead of an empty string.
      /// </summary>
      private bool _stopResizing;
      #endregion
      #region Constructor
      public ApplicationImportPresenter(ICheckBoxSelectionView view, IApplicationImportManager applicationManager, Business.Processes.ToutatisInstrument instrument)
         : base(view, instrument)
      {
         _loadableApplicationManager = applicationManager;
      }
      #endregion
      #region Protected Methods
      protected override void InitializePresentation()
      {
         Logger.Log(LoggerSeverity.Verbose, "NAV", "{0}.InitializePresentation", this);
         HomeButtonState = true;
         View.Text = Properties.Resources.ApplicationSelectionViewTitle;
         View.SelectionMessage = Properties.Resources.ApplicationSelectionMessage;
         int index = 0;
         int firstIndexWithSuccess = -1;
         string label;
         ChoiceAppearence appearence;
         // The manager's list is enumerated here with no null check, although the selection
         // handler does check for null.
         foreach (LoadableApplication loadable in _loadableApplicationManager.LoadableApplications)
         {
            switch( loadable.State )
            {
               case LoadableState.AlreadyLoaded:
                  label = Properties.Resources.ApplicationLoadCorrupted;
                  appearence = ChoiceAppearence.Red;
                  break;
               case LoadableState.Obsolete:
                  label = Properties.Resources.ApplicationLoadObsolete;
                  appearence = ChoiceAppearence.All;
                  break;
               case LoadableState.TooNewModel:
                  label = Properties.Resources.ApplicationLoadTooNewModel;
                  appearence = ChoiceAppearence.Red;
                  break;
               case LoadableState.Hardware:
                  label = Properties.Resources.ApplicationLoadHardwareIncompatible;
                  appearence = ChoiceAppearence.Orange;
                  break;
               case LoadableState.IncompatibleSyringe:
                  label = Properties.Resources.ApplicationLoadBadSyringeType;
                  appearence = ChoiceAppearence.All;
                  break;
               case LoadableState.Invalid:
                  label = Properties.Resources.ApplicationLoadInvalid;
                  appearence = ChoiceAppearence.Red;
                  break;
               default:
                  label = "{0}";
                  appearence = ChoiceAppearence.All;
                  break;
            }
            // Each label is a format string whose {0} takes the application name. The default
            // "{0}" therefore shows the bare name.
            View.AddChoice(index, string.Format(CultureInfo.CurrentCulture, label, loadable.Application.Name), appearence);
            // Obsolete, IncompatibleSyringe and the default state use appearance All. For states
            // [Invalid, Obsolete, other], choices 0, 1 and 2 get Red, All and All, so
            // firstIndexWithSuccess becomes 1. If no entry has All, it stays -1.
            if (firstIndexWithSuccess == -1 && appearence == ChoiceAppearence.All)
            {
               firstIndexWithSuccess = index;
            }
            index++;
         }
         View.SelectedIndex = firstIndexWithSuccess;
         View.SelectedItemChanged += this.SelectedItemChangedHandler;
         // Runs the handler once for index 0 so the warning area is set before the user selects
         // anything. On an empty list the handler returns early and leaves the warning untouched.
         SelectedItemChangedHandler(this, new CheckedOrSelectedItemChangedEventArgs(0));
      }
      private void SelectedItemChangedHandler(object sender, CheckedOrSelectedItemChangedEventArgs args)
      {
         // Guards against a missing list or an index past its end, so an out-of-range index
         // changes nothing.
         if (_loadableApplicationManager.LoadableApplications == null || _loadableApplicationManager.LoadableApplications.Count <= args.Index)
         {
            return;
         }

         LoadableApplication selectedApplication = _loadableApplicationManager.LoadableApplications[args.Index];
         switch (selectedApplication.State)
         {
            case LoadableState.Obsolete:
               View.WarningMessage = Properties.Resources.ApplicationLoadObsoleteWarningMessage;
               _stopResizing = true;
               break;
            case LoadableState.IncompatibleSyringe:
               View.WarningMessage = Properties.Resources.ApplicationLoadBadSyringeTypeWarningMessage;
               _stopResizing = true;
               break;
            default:
               // With no warning for this state, the message is cleared. It becomes " " once a
               // warning has appeared before.
               View.WarningMessage = _stopResizing ? " " : string.Empty;
               break;
         }
      }
      protected override void UpdateButtonsState()
      {
         View.ActionButtonState = ButtonState.Ok;
         View.ActionButtonStatePersistant = false;
      }
      /// <summary>
      /// Passed as a delegate to DoActionAndDisplayInfoAndErrorMessages, which receives the
      /// Messages the manager returns.
      /// </summary>
      private Messages LoadApplications()
      {
         return _loadableApplicationManager.LoadApplications();
      }
      protected override void ProcessButtonSelected(ButtonState buttonState)
      {
         switch (buttonState)
         {
            case ButtonState.Cancel:
               OnNavigationRequested(NavigationMode.Home);
               break;
            case ButtonState.Ok:
               // Blanks all buttons before loading starts.
               View.SetButtonsState(ButtonState.Blank, ButtonState.Blank, ButtonState.Blank);
               IList<int> listOfSelectItem = View.ChoicesSelected;
               foreach (int selectedItemIndex in listOfSelectItem)
               {
                  // The view's selected indices map straight onto LoadableApplications because
                  // choices were added in list order.
                  _loadableApplicationManager.LoadableApplications[(int)selectedItemIndex].State = LoadableState.Loading;
               }

               // With nothing checked, no load runs and the screen simply returns home.
               if (listOfSelectItem.Count > 0)
               {
                  DoActionAndDisplayInfoAndErrorMessages(Properties.Resources.ApplicationLoadWaitingMessage, LoadApplications, NavigationMode.Home, NavigationProfile.None);
               }
               else
               {
                  OnNavigationRequested(NavigationMode.Home);
               }
               break;
            default:
               base.ProcessButtonSelected(buttonState);
               break;
         }
      }
      #endregion
   }
}
