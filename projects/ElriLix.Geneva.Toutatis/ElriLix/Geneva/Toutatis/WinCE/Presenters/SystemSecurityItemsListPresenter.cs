/*
 * Shows the security-protected items of the system settings as a checkbox list and writes the
 * operator's selection back. InitializePresentation adds one choice per flag, checked from the
 * current SystemSettings, and the choice index acts as the key for that flag. The RestoreDefault
 * action button resets the security flags through SecurityRestoreDefaultsItems and sets every
 * selected index back to true. It then saves through the provider and navigates back. Ok navigates
 * back without saving.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class SystemSecurityItemsListPresenter : Presenter<ICheckBoxSelectionView>
    {
        private readonly ISystemSettingsProvider _settingsProvider;

        public SystemSecurityItemsListPresenter(ICheckBoxSelectionView view, ISystemSettingsProvider settingsProvider, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            // The provider is read on every initialization and on the RestoreDefault press, so it
            // is required up front.
            if(settingsProvider == null) throw new ArgumentNullException("settingsProvider");
            
            _settingsProvider = settingsProvider;

            
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Debug, String.Format(CultureInfo.InvariantCulture, "{0}.InitializePresentation", this), "NAV");
            HomeButtonState = true;
            View.Text = Resources.SystemSecurityItemsList;
            View.SetTitleIcon(TitleIcon.SystemSettings);
            View.WarningMessage = String.Empty;
            View.SelectionMessage = String.Empty;
            // Each AddChoice index must match the index tested in ProcessButtonSelected; the bool
            // passed last gives the initial checked state.
            SystemSettings settings = _settingsProvider.CurrentSettings;
            View.AddChoice(0, Resources.SystemSecuritySettings, ChoiceAppearence.Normal, settings.SecuritySettings);
            View.AddChoice(1, Resources.SystemSecurityMaintenanceScheduleAndSummary, ChoiceAppearence.Normal,
                settings.SecurityMaintenanceScheduleAndSummary);
            View.AddChoice(2, Resources.SystemSecurityDeleteDataLog, ChoiceAppearence.Normal, settings.SecurityDeleteDataLog);
            View.AddChoice(3, Resources.SystemSecurityExportDataLog, ChoiceAppearence.Normal, settings.SecurityExportDataLog);
            View.AddChoice(4, Resources.SystemSecurityElectrodeCalibration, ChoiceAppearence.Normal,
                settings.SecurityElectrodeCalibration);
            View.AddChoice(5, Resources.SystemSecurityTitrantCalibration, ChoiceAppearence.Normal,
                settings.SecurityTitrantCalibration);
            View.AddChoice(6, Resources.SystemSecuritySampleVolumeCalibration, ChoiceAppearence.Normal,
                settings.SecuritySampleVolumeCalibration);
            // Indices are keys, not positions: this item uses 8, and the handler maps 8 to
            // SecuritySyringeVerification.
            View.AddChoice(8, Resources.SystemSecuritySyringeVerification, ChoiceAppearence.Normal,
                settings.SecuritySyringeVerification);
        }

        protected override void UpdateButtonsState()
        {
            View.ActionButtonState = ButtonState.RestoreDefault;
            View.ActionButtonStatePersistant = true;
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {


            switch (buttonState)
            {
                case ButtonState.Ok:
                    OnNavigationRequested(NavigationMode.Back);
                    break;

                case ButtonState.RestoreDefault:
                    SystemSettings settings = _settingsProvider.CurrentSettings;
                    // The reset comes first so the loop only has to raise flags, and any item
                    // absent from ChoicesSelected keeps its default value. For example, selecting
                    // indices 0 and 4 leaves SecuritySettings and SecurityElectrodeCalibration
                    // true and every other flag at its default.
                    settings.SecurityRestoreDefaultsItems();
                    IList<int> itemsChosen = View.ChoicesSelected;
                    foreach (int itemChosen in itemsChosen)
                    {
                        if (itemChosen == 0)
                        {
                            settings.SecuritySettings = true;
                        }
                        else if (itemChosen == 1)
                        {
                            settings.SecurityMaintenanceScheduleAndSummary = true;
                        }
                        else if (itemChosen == 2)
                        {
                            settings.SecurityDeleteDataLog = true;
                        }
                        else if (itemChosen == 3)
                        {
                            settings.SecurityExportDataLog = true;
                        }
                        else if (itemChosen == 4)
                        {
                            settings.SecurityElectrodeCalibration = true;
                        }
                        else if (itemChosen == 5)
                        {
                            settings.SecurityTitrantCalibration = true;
                        }
                        else if (itemChosen == 6)
                        {
                            settings.SecuritySampleVolumeCalibration = true;
                        }
                        else if (itemChosen == 7)
                        {
                            settings.SecurityEmbeddedSoftwareUpdate = true;
                        }
                        else if(itemChosen == 8)
                        {
                            settings.SecuritySyringeVerification = true;
                        }
               
                    }
                    // Saving after the loop writes all the changes to the same settings object in
                    // one call.
                    _settingsProvider.Save();
                    OnNavigationRequested(NavigationMode.Back);
                    
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
