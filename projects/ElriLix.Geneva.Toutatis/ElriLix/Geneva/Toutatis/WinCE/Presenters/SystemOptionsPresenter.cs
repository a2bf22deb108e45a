/*
 * Edits the instrument's system options as a list of check boxes. InitializePresentation adds one
 * choice per option, keyed by its Choice value and pre-checked from the current settings. Options
 * that IsChoiceDisplayed rules out for the instrument type are skipped. Pressing the return button
 * writes each shown choice's checked state back into the settings, saves them and navigates back.
 * The same IsChoiceDisplayed test leaves hidden options unchanged. Other buttons go to the base
 * presenter.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using System.Globalization;

    using ElriLix.Geneva.Toutatis.WinCE.Views;
    using ElriLix.Geneva.WinCE.Tools;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using Resources = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources;

    public class SystemOptionsPresenter : Presenter<ICheckBoxSelectionView>
    {
        private readonly ISystemSettingsProvider _settingsProvider;

        public SystemOptionsPresenter(ICheckBoxSelectionView view, ISystemSettingsProvider settingsProvider, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            if (settingsProvider == null)
            {
                throw new ArgumentNullException("settingsProvider");
            }

            // Construction fails when the instrument has no sound player; the exception reports
            // the parameter name soundsPlayer.
            if (instrument.Player == null)
            {
                throw new ArgumentNullException("soundsPlayer");
            }

            this._settingsProvider = settingsProvider;
        }

        protected override void InitializePresentation()
        {
            this.Logger.Log(
                LoggerSeverity.Debug, 
                string.Format(CultureInfo.InvariantCulture, "{0} - InitializePresentation", this), 
                LoggerCategory.Navigator);
            this.HomeButtonState = true;

            this.View.Text = Resources.SystemOptions;
            this.View.SetTitleIcon(TitleIcon.ImageOptionIcon);
            this.View.WarningMessage = string.Empty;
            this.View.SelectionMessage = string.Empty;

            // A syringe count of exactly 1 selects SystemOptionsSyringeEmptyOnTurnedOff. Any other
            // count, 0 included, selects the Syringes variant.
            var emptyTubing = this.Instrument.Burette.SyringesCount == 1
                                  ? Resources.SystemOptionsSyringeEmptyOnTurnedOff
                                  : Resources.SystemOptionsSyringesEmptyOnTurnedOff;

            var settings = this._settingsProvider.CurrentSettings;
            // Choice ids are the enum's int values, which UpdateSettings looks up in
            // ChoicesSelected. For example, Farenheit is id 2 and starts checked when the stored
            // unit is Fahrenheit.
            this.View.AddChoice((int)Choice.ExpertMode, Resources.SystemOptionsExpertMode, ChoiceAppearence.Default, settings.OptionsExpertMode);
            this.View.AddChoice((int)Choice.Syringe, emptyTubing, ChoiceAppearence.Default, settings.SyringeEmptyOnTurnedOff);
            this.View.AddChoice((int)Choice.Farenheit, Resources.SystemOptionsDisplayTemperatureInFahrenheit, ChoiceAppearence.Default, settings.TemperatureUnit == TemperatureUnit.Fahrenheit);

            // Cell standby is shown only on KF instruments. CellLeveling is never added.
            if (this.IsChoiceDisplayed(Choice.CellStandby))
            {
                this.View.AddChoice((int)Choice.CellStandby, Resources.CellStandbyOption, ChoiceAppearence.Default, settings.CellStandby);
            }

            this.View.AddChoice((int)Choice.PrintMeasurementCurve, Resources.SystemOptionsPrintMeasurementCurve, ChoiceAppearence.Default, settings.PrintMeasurmentCurve);
            // Shown on every instrument type except KF.
            if (this.IsChoiceDisplayed(Choice.PrintDerivativeCurve))
            {
                this.View.AddChoice((int)Choice.PrintDerivativeCurve, Resources.SystemOptionsPrintDerivativeCurve, ChoiceAppearence.Default, settings.PrintDerivativeCurve);
            }

            this.View.AddChoice((int)Choice.Balance, Resources.SystemOptionsBalance, ChoiceAppearence.Default, settings.Balance);
            // Shown only on AT instruments.
            if (this.IsChoiceDisplayed(Choice.PropellerStirrer))
            {
                this.View.AddChoice((int)Choice.PropellerStirrer, Resources.PropellerStirrer, ChoiceAppearence.Default, settings.UsePropellerStirrer);
            }
        }

        protected override void UpdateButtonsState()
        {
            // The return button is the only button set, and it is marked persistent.
            this.View.ActionButtonState = ButtonState.ButtonReturnHome;
            this.View.ActionButtonStatePersistant = true;
        }

        /// <summary>
        /// Copies the check states into CurrentSettings and saves them, walking the values given by
        /// EnumHelper.Enumerate. Hidden choices are skipped, so their stored values stay as they
        /// were; on a KF instrument, for example, PrintDerivativeCurve keeps its setting.
        /// </summary>
        private void UpdateSettings()
        {
            var settings = this._settingsProvider.CurrentSettings;
            foreach (Choice choice in EnumHelper.Enumerate(Choice.ExpertMode))
            {
                if (!this.IsChoiceDisplayed(choice))
                {
                    continue;
                }

                // A shown choice missing from ChoicesSelected counts as unchecked and sets its
                // option to false.
                var isChecked = this.View.ChoicesSelected.Contains((int)choice);
                switch (choice)
                {
                    case Choice.ExpertMode:
                        settings.OptionsExpertMode = isChecked;
                        break;
                    case Choice.Syringe:
                        settings.SyringeEmptyOnTurnedOff = isChecked;
                        break;
                    case Choice.Farenheit:
                        // Unchecked always stores Celsius, whatever unit was set before.
                        settings.TemperatureUnit = isChecked ? TemperatureUnit.Fahrenheit : TemperatureUnit.Celsius;
                        break;
                    case Choice.CellStandby:
                        settings.CellStandby = isChecked;
                        break;
                    case Choice.CellLeveling:
                        // CellLeveling is never displayed, so the check above skips this case.
                        settings.AutomaticCellLeveling = isChecked;
                        break;
                    case Choice.PrintMeasurementCurve:
                        settings.PrintMeasurmentCurve = isChecked;
                        break;
                    case Choice.PrintDerivativeCurve:
                        settings.PrintDerivativeCurve = isChecked;
                        break;
                    case Choice.Balance:
                        settings.Balance = isChecked;
                        break;
                    case Choice.PropellerStirrer:
                        settings.UsePropellerStirrer = isChecked;
                        break;
                    // Logs an error for a value without a case; the loop then continues.
                    default:
                        this.Logger.Log(LoggerSeverity.Error, "SYSTEM", string.Format(CultureInfo.InvariantCulture, "{0}.UpdateSettings: Unknown setting= {1}", this, choice));
                        break;
                }
            }

            // Saves once, after all choices are applied.
            this._settingsProvider.Save();
        }

        private bool IsChoiceDisplayed(Choice choice)
        {
            // Visibility depends on the model's instrument type. Choices without a rule are always
            // shown.
            var instrumentType = this.Instrument.ModelParameters.InstrumentType;
            switch (choice)
            {
                case Choice.CellStandby:
                    return instrumentType == InstrumentType.KF;
                case Choice.CellLeveling:
                    return false;
                case Choice.PrintDerivativeCurve:
                    return instrumentType != InstrumentType.KF;
                case Choice.PropellerStirrer:
                    return instrumentType == InstrumentType.AT;
                default:
                    return true;
            }
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.ButtonReturnHome:
                    // UpdateSettings is called only here, so changes are applied only when this
                    // button is pressed.
                    this.UpdateSettings();
                    this.OnNavigationRequested(NavigationMode.Back, NavigationProfile.SettingsFromSystemOption);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        /// <summary>
        /// Member order sets the int ids passed to the view, so inserting a member shifts the ids
        /// of every member after it.
        /// </summary>
        private enum Choice
        {
            ExpertMode, 
            Syringe, 
            Farenheit, 
            CellStandby, 
            CellLeveling, 
            PrintMeasurementCurve, 
            PrintDerivativeCurve, 
            Balance, 
            PropellerStirrer
        }
    }
}
