/*
 * Presents a settings menu for a legacy probe: name, manual temperature, pH ISO (for pH probes
 * only) and reset. The button in the Home state confirms the highlighted choice and navigates
 * forward with a profile chosen by its index. Because the pH entry is inserted only for pH probes,
 * reset sits at index 3 for pH and at index 2 otherwise, and ProcessButtonSelected mirrors that
 * layout. Back, Cancel and ExitToHome either go on to the legacy-settings profile when data was
 * modified, or leave the screen.
 */
#region Using Directives
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;

#endregion
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
   public class LegacySettingsPresenter : LegacyPresenter<IListBoxSelectionView>
   {
      #region Constructor
      public LegacySettingsPresenter(IListBoxSelectionView view, LegacyDataArguments legacyArguments, ISmartProbeConnector smartProbeConnector,Business.Processes.ToutatisInstrument instrument)
         : base(view, legacyArguments, smartProbeConnector, instrument)
      {

      }
      #endregion

      #region Protected Methods
      protected override void InitializePresentation()
      {
         HomeButtonState = true;
         View.Text = Properties.Resources.LegacySettings;
         View.WarningMessage = string.Empty;
         View.SelectionMessage = LegacyArguments.Name + " " + Properties.Resources.LegacySettingsChoice;
         // Indices 0 and 1 are fixed for every parameter type.
         View.AddChoice(0, Properties.Resources.LegacyInputName);
         View.AddChoice(1, Properties.Resources.LegacyInputManualTemperature);
         if (LegacyArguments.ParameterId == ParameterId.pH)
         {
            View.AddChoice(2, Properties.Resources.LegacyInputPhIso);
            View.AddChoice(3, Properties.Resources.LegacyResetSettings);
         }
         else
         {
            View.AddChoice(2, Properties.Resources.LegacyResetSettings);
         }
      }
      protected override void UpdateButtonsState()
      {
         View.SetButtonsState(ButtonState.Back, ButtonState.Blank, ButtonState.Home);
      }
      protected override void ProcessButtonSelected(ButtonState buttonState)
      {
         switch (buttonState)
         {
            // Here the Home button state acts as the confirm key: it moves forward instead of
            // going home, so HomeButtonPressed is cleared.
            case ButtonState.Home:
               LegacyArguments.HomeButtonPressed = false;
               if (View.ChoiceSelected == 0)
               {
                  OnNavigationRequested(NavigationMode.Forward,
                           NavigationProfile.SettingsFromLegacyProbename);
               }
               else if (View.ChoiceSelected == 1)
               {
                  OnNavigationRequested(NavigationMode.Forward,
                           NavigationProfile.SettingsFromLegacyTemperature);
               }
               else if (LegacyArguments.ParameterId == ParameterId.pH)
               {
                  if (View.ChoiceSelected == 2)
                  {
                     OnNavigationRequested(NavigationMode.Forward, NavigationProfile.SettingsFromLegacyPhType);
                  }
                  else if (View.ChoiceSelected == 3)
                  {
                     // ParameterId is overwritten with LegacyAdapterReset before navigating, so
                     // afterwards these arguments no longer match the pH check.
                     LegacyArguments.ParameterId = ParameterId.LegacyAdapterReset;
                     OnNavigationRequested(NavigationMode.Forward, NavigationProfile.SettingsFromLegacySettings);
                  }
               }
               else if (View.ChoiceSelected == 2)
               {
                  LegacyArguments.ParameterId = ParameterId.LegacyAdapterReset;
                  OnNavigationRequested(NavigationMode.Forward, NavigationProfile.SettingsFromLegacySettings);
               }
               break;
            case ButtonState.Back:
            case ButtonState.Cancel:
            case ButtonState.ExitToHome:
               // Only ExitToHome sets HomeButtonPressed; Back and Cancel clear it.
               LegacyArguments.HomeButtonPressed = buttonState == ButtonState.ExitToHome;
               // When data was modified, leaving goes forward through the legacy-settings profile
               // instead of directly home or back.
               if (LegacyArguments.DataModified)
               {
                  OnNavigationRequested(NavigationMode.Forward, NavigationProfile.SettingsFromLegacySettings);
               }
               else
               {
                  // The probe reference on the arguments is dropped before leaving without
                  // changes. The flag then chooses Home for ExitToHome and Backward for Back or
                  // Cancel.
                  LegacyArguments.LegacyIntellicalProbe = null;
                  OnNavigationRequested((LegacyArguments.HomeButtonPressed ? NavigationMode.Home : NavigationMode.Backward));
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
