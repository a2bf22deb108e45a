/*
 * Lets the user switch eight instrument sounds on or off in a check-box list and store the choice
 * in the system settings. Choices 0 to 7 map in a fixed order to settings flags.
 * InitializePresentation, UpdateSettings and CheckedChangedHandler all rely on the same indexes,
 * so they must change together. While editing, checking an item plays its sound, and the key-press
 * sound is switched live from choice 0. Validate writes every flag and saves; Cancel restores the
 * key-press sound from the stored settings without saving. Both buttons navigate back to the
 * settings main menu.
 */
using System;
using System.Globalization;
using System.Linq;

using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Leftlet presenter dedicated to the sounds activation configuration.
    /// </summary>
    public class SystemSoundsPresenter : Presenter<ICheckBoxSelectionView>
    {
        #region Variables

        /// <summary>
        /// Both the initial check states and the target of UpdateSettings; its CurrentSettings
        /// object is modified in place and then saved.
        /// </summary>
        private readonly ISystemSettingsProvider _settingsProvider;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemSoundsPresenter"/> class.
        /// </summary>
        /// <param name="view">The view used by this instance.</param>
        /// <param name="settingsProvider">The system settings provider.</param>
        /// <param name="instrument">The instrument.</param>
        public SystemSoundsPresenter(ICheckBoxSelectionView view,
            ISystemSettingsProvider settingsProvider,
            ToutatisInstrument instrument)
            : base(view, instrument)
        {
            if (settingsProvider == null)
            {
                throw new ArgumentNullException("settingsProvider");
            }

            _settingsProvider = settingsProvider;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Handles the presenter initialization.
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Trace, string.Format(CultureInfo.InvariantCulture, "{0}.InitializePresentation", this), "NAV");

            HomeButtonState = true;
            View.Text = Properties.Resources.SystemSounds;
            View.SetTitleIcon(TitleIcon.ToolTip);
            View.WarningMessage = string.Empty;
            View.SelectionMessage = string.Empty;

            // Initialize choices
            SystemSettings settings = _settingsProvider.CurrentSettings;

            // Configuration Options
            View.AddChoice(0, Properties.Resources.SystemSoundKeyPress, ChoiceAppearence.Normal, settings.SoundKeyPress);
            // Each index is also the sound's identity in UpdateSettings and CheckedChangedHandler,
            // and the last argument sets the initial check state.
            View.AddChoice(1, Properties.Resources.SystemSoundInstrumentReady, ChoiceAppearence.Normal, settings.SoundInstrumentReady);
            View.AddChoice(2, Properties.Resources.SystemSoundInstrumentSwitchOff, ChoiceAppearence.Normal, settings.SoundInstrumentSwitchOff);
            View.AddChoice(3, Properties.Resources.SystemSoundInformation, ChoiceAppearence.Normal, settings.SoundInformation);
            View.AddChoice(4, Properties.Resources.SystemSoundErrorAlarm, ChoiceAppearence.Normal, settings.SoundErrorAlarm);
            View.AddChoice(5, Properties.Resources.SystemSoundResultsOk, ChoiceAppearence.Normal, settings.SoundResultsOk);
            View.AddChoice(6, Properties.Resources.SystemSoundResultsNoOk, ChoiceAppearence.Normal, settings.SoundResultsNoOk);
            View.AddChoice(7, Properties.Resources.SystemSoundWrongEntry, ChoiceAppearence.Normal, settings.SoundWrongEntry);

            // The two handlers split the work. CheckedChanged plays the sound of a newly checked
            // item, while SelectedItemChanged keeps the key-press sound in step with choice 0.
            View.CheckedChanged += CheckedChangedHandler;
            View.SelectedItemChanged += SelectedItemChangedHandler;

            // Starts the key-press sound from the stored setting, whatever an earlier unsaved
            // session left configured.
            Instrument.Player.ConfigureKeyPressSound(_settingsProvider.CurrentSettings.SoundKeyPress);
        }

        /// <summary>
        /// Updates buttons state
        /// </summary>
        protected override void UpdateButtonsState()
        {
            // Validate stays as the action button for the whole screen, and Cancel is still
            // handled below.
            View.ActionButtonState = ButtonState.Validate;
            View.ActionButtonStatePersistant = true;
        }

        /// <summary>
        /// Processes the event fired when a button is selected
        /// </summary>
        /// <param name="buttonState">ButtonState value</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Cancel:
                    // Undoes any live key-press change made while editing, since nothing is saved
                    // on this path.
                    Instrument.Player.ConfigureKeyPressSound(_settingsProvider.CurrentSettings.SoundKeyPress);
                    this.OnNavigationRequested(NavigationMode.Back, NavigationProfile.SettingsMainMenu);
                    break;
                case ButtonState.Validate:
                    // Settings are written and saved before navigating away.
                    UpdateSettings();
                    this.OnNavigationRequested(NavigationMode.Back, NavigationProfile.SettingsMainMenu);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        #endregion

        #region Method private
        /// <summary>
        /// Every flag is recomputed from the current selection, so unchecked items become false.
        /// For example, a selection of {0, 4} leaves only the key-press and error-alarm sounds on.
        /// </summary>
        private void UpdateSettings()
        {
            SystemSettings settings = _settingsProvider.CurrentSettings;

            var newSelection = View.ChoicesSelected;

            settings.SoundKeyPress = newSelection.Any(item => item == 0);
            settings.SoundInstrumentReady = newSelection.Any(item => item == 1);
            settings.SoundInstrumentSwitchOff = newSelection.Any(item => item == 2);
            settings.SoundInformation = newSelection.Any(item => item == 3);
            settings.SoundErrorAlarm = newSelection.Any(item => item == 4);
            settings.SoundResultsOk = newSelection.Any(item => item == 5);
            settings.SoundResultsNoOk = newSelection.Any(item => item == 6);
            settings.SoundWrongEntry = newSelection.Any(item => item == 7);

            // Applies the saved key-press choice to the player before saving, keeping the live
            // behaviour and the stored value in step.
            Instrument.Player.ConfigureKeyPressSound(settings.SoundKeyPress);
            _settingsProvider.Save();
        }

        /// <summary>
        /// Reacts only when an item becomes checked; an unchecked item returns early. If the view
        /// reports a null selection, the sound for the index is still played.
        /// </summary>
        private void CheckedChangedHandler(object sender, CheckedOrSelectedItemChangedEventArgs e)
        {
            var selection = View.ChoicesSelected;

            // if selection not contain, exit
            if (selection != null && !selection.Contains(e.Index))
            {
                return;
            }
            
            switch (e.Index)
            {
                case 0:
                    // Choice 0 enables key-press sound instead of playing a sample. Turning it off
                    // is left to SelectedItemChangedHandler.
                    Instrument.Player.ConfigureKeyPressSound(true);
                    break;
                case 1:
                    Player.ForcePlaySound(SoundId.InstrumentReady);
                    break;
                case 2:
                    Player.ForcePlaySound(SoundId.SwitchOff);
                    break;
                case 3:
                    Player.ForcePlaySound(SoundId.Information);
                    break;
                case 4:
                    Player.ForcePlaySound(SoundId.ErrorAlarm);
                    break;
                case 5:
                    Player.ForcePlaySound(SoundId.ResultsOk);
                    break;
                case 6:
                    Player.ForcePlaySound(SoundId.ResultsNoOk);
                    break;
                case 7:
                    Player.ForcePlaySound(SoundId.WrongEntry);
                    break;
                // Indexes outside 0 to 7 do nothing.
                default:
                    break;
            }
        }

        /// <summary>
        /// Recomputes the key-press sound from whether choice 0 is currently selected. This is what
        /// turns it off when that item is unchecked, since CheckedChangedHandler returns early in
        /// that case.
        /// </summary>
        private void SelectedItemChangedHandler(object sender, CheckedOrSelectedItemChangedEventArgs e)
        {
            Instrument.Player.ConfigureKeyPressSound(View.ChoicesSelected.Any(item => item == 0));
        }

        #endregion
    }
}
