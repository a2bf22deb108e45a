/*
 * Keeps the system settings in an XML file in the application folder, loading them at startup,
 * writing them back after changes and falling back to defaults when the file is missing or
 * malformed. After each load or reset the stirrer mode is pushed to the shared stirrer, and after
 * a successful load the settings' stirrer-change event keeps it in step. CheckCurrentUserExist
 * needs Load or Reset to have set CurrentSettings first.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

// ReSharper disable once CheckNamespace
namespace ElriLix.Geneva.Toutatis.WinCE
{
    internal class XmlSystemSettingsProvider : ISystemSettingsProvider
    {
        private const string Filename = "System Settings.xml";
        private const string ClassName = "XmlSystemSettingsProvider";

        private readonly ILogger _logger;
        /// <summary>
        /// Handed to new default settings in Reset and added to the settings at the end of every
        /// Load.
        /// </summary>
        private readonly ISharedSerialPort[] _sharedSerialPorts;
        private readonly IStirrer _stirrer;

        public XmlSystemSettingsProvider(ILogger logger, ISharedSerialPort[] sharedSerialPorts, IStirrer stirrer)
        {
            if (logger == null) throw new ArgumentNullException("logger", "is null");

            _logger = logger;
            _sharedSerialPorts = sharedSerialPorts;
            _stirrer = stirrer;
        }

        #region IXmlSystemSettingsProvider Members

        public SystemSettings CurrentSettings { get; private set; }

        public void CheckCurrentUserExist(IUsersRepository userRepository)
        {
            var users = new System.Collections.Generic.List<User>(userRepository.AllItems);

            // Resets the selected user when the repository is empty or no user equals the current
            // selection, and saves the change at once.
            if (users.Count == 0 || users.Any(t => CurrentSettings.SelectedUser == t ) == false)
            {
                CurrentSettings.SetDefaultSelectedUser();
                Save();
            }
        }

        public void Load()
        {
            string systemSettingsFilename = Path.Combine(PathHelper.GetApplicationPath(), Filename);

            string message = string.Format(CultureInfo.InvariantCulture, "{0}.Load: File= {1}.", ClassName, systemSettingsFilename);
            _logger.Log(LoggerSeverity.Debug, message, "SER");

            try
            {
                if (File.Exists(systemSettingsFilename) == false)
                {
                    message = string.Format(CultureInfo.InvariantCulture, "{0}.Load: File '{1}' does not exist. Set default values.", ClassName, systemSettingsFilename);
                    _logger.Log(LoggerSeverity.Warning, message, "SER");

                    // Reset writes a default file through Save, so the open below finds it and the
                    // defaults are read back from disk.
                    Reset(true);
                }

                // FileMode.Open throws if the file still does not exist; only
                // InvalidOperationException, which XmlSerializer raises for malformed content, is
                // caught below, so I/O errors reach the caller.
                var fileStream = new FileStream(systemSettingsFilename, FileMode.Open);
                try
                {
                    var serializer = new XmlSerializer(typeof(SystemSettings));
                    CurrentSettings = (SystemSettings)serializer.Deserialize(fileStream);

                    // Update public global properties from local settings.
                    UpdateStirrerType();
                    // Subscribed only on a successful load, so settings created by Reset in this
                    // method do not forward later stirrer changes.
                    CurrentSettings.StirrerTypeChanged += UpdateStirrerType;
                }
                finally
                {
                    if (fileStream != null) 
                        fileStream.Dispose();
                }
            }
            catch (InvalidOperationException)
            {
                // Incorrect format of file
                message = string.Format(CultureInfo.InvariantCulture, "{0}.Load: File '{1}' is corrupted. Set default values.", ClassName, systemSettingsFilename);
                _logger.Log(LoggerSeverity.Error, message, "SER");

                // If an earlier Load already set CurrentSettings, Reset restores defaults on that
                // object instead of creating a new one.
                Reset(true);
            }

            // Runs on every path that returns normally, including after a reset.
            CurrentSettings.AddSharedSerialPorts(_sharedSerialPorts);
        }

        public void Save()
        {
            var serializer = new XmlSerializer(typeof(SystemSettings));

            var systemSettingsFilename = Path.Combine(PathHelper.GetApplicationPath(), Filename);
            // FileMode.Create overwrites any existing file, so the whole settings object is
            // rewritten each time.
            using (var fileStream = new FileStream(systemSettingsFilename, FileMode.Create))
            {
                string message = string.Format(CultureInfo.InvariantCulture, "{0}.Save: File= '{1}'", ClassName, systemSettingsFilename);
                _logger.Log(LoggerSeverity.Information, message, "SER");

                serializer.Serialize(fileStream, CurrentSettings);
            }
        }

        public void Reset(bool resetNumberOfAnalysis)
        {
            if (CurrentSettings == null)
            {
                CurrentSettings = new SystemSettings(_sharedSerialPorts);
            }
            
            // Load always passes true here, so a missing or malformed file also resets the
            // analysis count.
            CurrentSettings.RestoreDefaults(resetNumberOfAnalysis);

            UpdateStirrerType();
            // Defaults reach the stirrer and the current culture before saving, so the running
            // instrument matches the file.
            Native.SetCurrentCultureLCID(CurrentSettings.Language);
            Save();
        }

        #endregion

        // Apply settings to shared objects
        private void UpdateStirrerType()
        {
            // Without a stirrer the mode is only kept in the settings.
            if (_stirrer == null)
                return;

            _stirrer.SelectStirrer(CurrentSettings.UsePropellerStirrer ? StirrerMode.Propeller : StirrerMode.MagneticStirrer);
        }
    }
}
