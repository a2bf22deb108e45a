/*
 * Plays the instrument's feedback sounds from WAV files in one folder and sets the key-click
 * option in the registry. A request names a SoundId. PlaySound checks the matching flag in
 * SystemSettings first, while ForcePlaySound skips that check. Both route through a private
 * PlaySound* method that puts a file path into the shared player and calls ProtectPlay, which
 * starts playback and logs load or play failures.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using System;
    using System.IO;
    using System.Media;
    using System.Runtime.InteropServices;
    using Microsoft.Win32;
    using Common.Services;
    using Data;
    using ElriLix.Geneva.WinCE.Tools;

    public class SoundsPlayer : ISoundsPlayer
    {
        private const string ClassName = "SoundPlayer";
        private readonly string _path;
        /// <summary>
        /// Read on every PlaySound call, so changes to this settings object after construction take
        /// effect at once.
        /// </summary>
        private readonly SystemSettings _settings;
        private readonly ILogger _logger;
        /// <summary>
        /// Only carries the chosen SoundLocation from a PlaySound* method to ProtectPlay; the sound
        /// itself plays on a new player.
        /// </summary>
        private readonly SoundPlayer _player;

        #region Win32 API calls.

        /// <summary>
        /// Windows CE call that makes the audio system reload its settings from the registry;
        /// ConfigureKeyPressSound calls it after writing.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern void AudioUpdateFromRegistry();

        #endregion

        public SoundsPlayer(SystemSettings currentSettings, ILogger logger, string path)
        {
            if (currentSettings == null)
                throw new ArgumentNullException("currentSettings");

            _settings = currentSettings;

            if (logger == null)
                throw new ArgumentNullException("logger");

            _logger = logger;

            // A null path throws ArgumentException rather than ArgumentNullException.
            if (path == null)
                throw new ArgumentException("sound path");

            _path = path;

            _player = new SoundPlayer();

            _logger.Log(LoggerSeverity.Information, ClassName, "CTOR");
        }

        private void PlaySoundInformation()
        {
            // Path.Combine appends the file name to the folder and inserts a separator only when
            // the folder does not already end with one.
            _player.SoundLocation = Path.Combine(_path, "Information.wav");
            ProtectPlay();
        }

        private void PlaySoundErrorAlarm()
        {
            _player.SoundLocation = Path.Combine(_path, "ErrorAlarm.wav");
            ProtectPlay();
        }

        private void PlaySoundResultsOk()
        {
            _player.SoundLocation = Path.Combine(_path, "ResultsOk.wav");
            ProtectPlay();
        }

        private void PlaySoundResultsNoOk()
        {
            _player.SoundLocation = Path.Combine(_path, "ResultsNoOk.wav");
            ProtectPlay();
        }

        private void PlaySoundWrongEntry()
        {
            _player.SoundLocation = Path.Combine(_path, "WrongEntry.wav");
            ProtectPlay();
        }

        private void PlaySoundInstrumentReady()
        {
            _player.SoundLocation = Path.Combine(_path, "InstrumentReady.wav");
            ProtectPlay();
        }

        private void PlaySoundInstrumentSwitchOff()
        {
            _player.SoundLocation = Path.Combine(_path, "InstrumentSwitchOff.wav");
            ProtectPlay();
        }

        /// <summary>
        /// Play returns without waiting for the sound to end. Exceptions of the two caught types
        /// are logged and dropped; any other exception type propagates to the PlaySound or
        /// ForcePlaySound caller.
        /// </summary>
        private void ProtectPlay()
        {
            try
            {
                // A player of its own for each sound: Mono's SoundPlayer loads on a pool thread, and a sound played
                // while the previous one loads emptied that player's stream under it (NullReferenceException: the program ended).
                new SoundPlayer(_player.SoundLocation).Play();
            }
            catch (InvalidOperationException e)
            {
                _logger.Log(LoggerSeverity.Error, "SOUND", "{0}.ProtectPlay: Exception= {1}", ClassName, e.Message);
            }
            catch (IOException m)
            {
                _logger.Log(LoggerSeverity.Error, "SOUND", "{0}.ProtectPlay: Exception= {1}", ClassName, m.Message);
            }
        }

        #region ISoundsPlayer Members

        public void ConfigureKeyPressSound(bool enable)
        {
            // CreateSubKey opens the key under the current user, or creates it when it is absent.
            RegistryKey volumeKey = Registry.CurrentUser.CreateSubKey(@"ControlPanel\Volume");
            object o = volumeKey.GetValue("Key");

            bool current = false;
            
            // A missing Key value counts as disabled, and any nonzero DWORD counts as enabled.
            if (o != null)
            {
                current = ((int)o) != 0;
            }

            // The value is written only when it changes: enabling stores the fixed DWORD shown,
            // and disabling stores 0.
            if (enable != current)
            {
                volumeKey.SetValue("Key", (enable ? unchecked((int)0x00010002) : 0), RegistryValueKind.DWord);
            }
            
            volumeKey.Close();
            // Runs even when nothing was written, so every call makes the audio system reread the
            // registry.
            AudioUpdateFromRegistry();
        }

        /// <summary>
        /// A SoundId with no case here, or a sound whose settings flag is false, plays nothing.
        /// </summary>
        public void PlaySound(SoundId sound)
        {
            switch (sound)
            {
                case SoundId.InstrumentReady:
                    if (_settings.SoundInstrumentReady) PlaySoundInstrumentReady();
                    break;

                case SoundId.SwitchOff:
                    if (_settings.SoundInstrumentSwitchOff) PlaySoundInstrumentSwitchOff();
                    break;

                case SoundId.Information:
                    if (_settings.SoundInformation) PlaySoundInformation();
                    break;

                case SoundId.ErrorAlarm:
                    if (_settings.SoundErrorAlarm) PlaySoundErrorAlarm();
                    break;

                case SoundId.ResultsOk:
                    if (_settings.SoundResultsOk) PlaySoundResultsOk();
                    break;

                case SoundId.ResultsNoOk:
                    if (_settings.SoundResultsNoOk) PlaySoundResultsNoOk();
                    break;

                case SoundId.WrongEntry:
                    if (_settings.SoundWrongEntry) PlaySoundWrongEntry();
                    break;
            }
        }

        /// <summary>
        /// Uses the same dispatch as PlaySound but without the settings check, so the sound plays
        /// even when its flag is false.
        /// </summary>
        public void ForcePlaySound(SoundId sound)
        {
            switch (sound)
            {
                case SoundId.InstrumentReady:
                    PlaySoundInstrumentReady();
                    break;

                case SoundId.SwitchOff:
                    PlaySoundInstrumentSwitchOff();
                    break;

                case SoundId.Information:
                    PlaySoundInformation();
                    break;

                case SoundId.ErrorAlarm:
                    PlaySoundErrorAlarm();
                    break;

                case SoundId.ResultsOk:
                    PlaySoundResultsOk();
                    break;

                case SoundId.ResultsNoOk:
                    PlaySoundResultsNoOk();
                    break;

                case SoundId.WrongEntry:
                    PlaySoundWrongEntry();
                    break;
            }
        }

        #endregion

        #region Overrides of Object

        public override string ToString()
        {
            // Returns the tag used in this class's log messages rather than the type name.
            return ClassName;
        }

        #endregion
    }
}
