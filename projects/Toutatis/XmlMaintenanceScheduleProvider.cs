/*
 * Keeps a maintenance schedule in an XML file in the application folder, using XmlSerializer. Load
 * reads the file into CurrentMaintenanceSchedule. If the file is missing or its content cannot be
 * deserialized, Load falls back to Reset. Reset restores default values and calls Save, so the
 * file exists again afterwards. Save overwrites the file with the current schedule.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE {
    
    /// <summary>
    ///   Stores the maintenance schedule in an XML file in the application folder.
    /// </summary>
    internal class XmlMaintenanceScheduleProvider : IMaintenanceScheduleProvider {
        
        private const string Filename = "Maintenance schedule.xml";
        
        private const string ClassName = "XmlMaintenanceScheduleProvider";
        
        private readonly ILogger _logger;
        
        public XmlMaintenanceScheduleProvider(ILogger logger) {
            if (logger == null) {
                throw new ArgumentNullException("logger", "is null");
            }
            _logger = logger;
        }
        
        /// <summary>
        /// Stays null until Load or Reset assigns it; Save writes whatever it holds at that moment.
        /// </summary>
        public MaintenanceSchedule CurrentMaintenanceSchedule { get; private set; }
        
        public void Load() {
            string path = Path.Combine(PathHelper.GetApplicationPath(), Filename);
            string message = string.Format(CultureInfo.InvariantCulture, "{0}.Load: File= {1}.", ClassName, path);
            _logger.Log(LoggerSeverity.Debug, message, "SER");
            try {
                // Reset writes the default schedule to disk and does not return from Load, so the
                // open below reads those just-saved defaults back.
                if (!File.Exists(path)) {
                    message = string.Format(CultureInfo.InvariantCulture, "{0}.Load: File '{1}' does not exist. Set default values.", ClassName, path);
                    _logger.Log(LoggerSeverity.Warning, message, "SER");
                    Reset();
                }
                using (FileStream stream = new FileStream(path, FileMode.Open)) {
                    XmlSerializer serializer = new XmlSerializer(typeof(MaintenanceSchedule));
                    CurrentMaintenanceSchedule = (MaintenanceSchedule)serializer.Deserialize(stream);
                }
            } catch (InvalidOperationException) {
                message = string.Format(CultureInfo.InvariantCulture, "{0}.Load: File '{1}' is corrupted. Set default values.", ClassName, path);
                _logger.Log(LoggerSeverity.Error, message, "SER");
                Reset();
            }
        }
        
        public void Save() {
            XmlSerializer serializer = new XmlSerializer(typeof(MaintenanceSchedule));
            string path = Path.Combine(PathHelper.GetApplicationPath(), Filename);
            // FileMode.Create truncates an existing file, so the previous content is replaced
            // entirely.
            using (FileStream stream = new FileStream(path, FileMode.Create)) {
                string message = string.Format(CultureInfo.InvariantCulture, "{0}.Save: File= '{1}'", ClassName, path);
                _logger.Log(LoggerSeverity.Information, message, "SER");
                serializer.Serialize(stream, CurrentMaintenanceSchedule);
            }
        }
        
        public void Reset() {
            // An existing instance is reset in place instead of being replaced.
            if (CurrentMaintenanceSchedule == null) {
                CurrentMaintenanceSchedule = new MaintenanceSchedule();
            }
            CurrentMaintenanceSchedule.Reset();
            Save();
        }
    }
}
