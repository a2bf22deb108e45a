/*
 * Keeps one SyringeTestConfiguration in memory as CurrentSettings and mirrors it to an XML file in
 * the application folder. Load reads the file, first creating it from defaults when it is absent.
 * Reset and ResetVolumesAsPerSyringeSelected take syringe capacities from the burette, refresh the
 * configuration and write it back at once through Save. CurrentSettings stays null until Load or
 * Reset has run, so UnitChanged and ResetVolumesAsPerSyringeSelected must come after one of them.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Xml.Serialization;

    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.WinCE.Tools;    

    public class SyringeTestConfigurationProvider : ISyringeTestConfigurationProvider
    {
        #region Private Members

        /// <summary>
        /// Name of the file used to backup & serialize the instrument settings.
        /// </summary>
        public const string Filename = "Syringe Test Configuration.xml";

        /// <summary>
        /// The name of this class; use to trace logging messages.
        /// </summary>
        private const string ClassName = "SyringeTestConfigurationProvider";

        /// <summary>
        /// Object use for global logging process.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Supplies the temperature unit that Reset passes into the defaults.
        /// </summary>
        public SystemSettings SystemSettings;

        private readonly ISyringesDefinitions _syringesDefinitions;

        private readonly IBurette _burette;


        #endregion

        #region Constructor        

        public SyringeTestConfigurationProvider(ILogger logger, ISyringesDefinitions syringesDefinitions, SystemSettings systemSettings, IBurette burette)
        {
            _logger = logger;
            _syringesDefinitions = syringesDefinitions;
            SystemSettings = systemSettings;
            _burette = burette;
        }

        #endregion

        #region Instrument settings

        /// <summary>
        /// Gets the current settings.
        /// </summary>
        public SyringeTestConfiguration CurrentSettings { get; private set; }

        #endregion

        #region Methods

          public void CheckCurrentUserExist(IUsersRepository userRepository)
          {
          }
        
        /// <summary>
        /// Logs the path, makes sure the file exists and deserializes it into CurrentSettings,
        /// replacing any object already held there.
        /// </summary>
        public void Load()
        {
            string path = Path.Combine(PathHelper.GetApplicationPath(), Filename);
            string message = string.Format(CultureInfo.InvariantCulture, "{0}.Load: File= {1}.", ClassName, path);

            _logger.Log(LoggerSeverity.Information, message, "SER");
            try
            {
                if (!File.Exists(path))
                {
                    message = string.Format(CultureInfo.InvariantCulture, "{0}.Load: File '{1}' does not exist. Set default values.", ClassName, path);
                    _logger.Log(LoggerSeverity.Notice, message, "SER");
                    // Reset ends with Save, which creates the file, so the open below finds it.
                    // The defaults are then read back from disk rather than kept from Reset.
                    this.Reset(true);
                }
                // FileMode.Open throws if the file is still missing. Exceptions from opening or
                // deserializing reach the caller.
                using (FileStream fileStream = new FileStream(path, FileMode.Open))
                {
                    var xmlSerializer = new XmlSerializer(typeof(SyringeTestConfiguration));
                    CurrentSettings = (SyringeTestConfiguration)xmlSerializer.Deserialize(fileStream);

                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void UnitChanged(SyringeVolumeUnit syringeVolumeUnit)
        {
            // Forwards to the configuration, which converts each volume. Nothing is saved here.
            CurrentSettings.UnitChanged(syringeVolumeUnit);                     
        }

        /// <summary>
        /// Always takes the volumes from syringe One, whatever SyringeSelected holds; a 20 mL
        /// capacity gives 20, 10 and 2. Creates the configuration if none is loaded, restores every
        /// default and saves.
        /// </summary>
        public void Reset(bool resetNumberOfAnalysis)
        {
            double hundredPercentVolume = _burette.GetSyringeSize(SyringeId.One);
            double fiftyPercentVolume = _burette.GetSyringeSize(SyringeId.One)*0.5;
            double tenPercentVolume = _burette.GetSyringeSize(SyringeId.One) * 0.1;
            if (this.CurrentSettings == null)
                this.CurrentSettings = new SyringeTestConfiguration();

            this.CurrentSettings.RestoreDefaults(resetNumberOfAnalysis, tenPercentVolume, fiftyPercentVolume, hundredPercentVolume, SystemSettings.TemperatureUnit);
            this.Save();

        }

        public void ResetVolumesAsPerSyringeSelected()
        {
            // Any value other than SyringeId.One takes syringe Two's capacity.
            if (this.CurrentSettings.SyringeSelected == SyringeId.One)
            {
                double hundredPercentVolume = _burette.GetSyringeSize(SyringeId.One);
                double fiftyPercentVolume = _burette.GetSyringeSize(SyringeId.One) * 0.5;
                double tenPercentVolume = _burette.GetSyringeSize(SyringeId.One) * 0.1;
                this.CurrentSettings.RestoreVolumes(tenPercentVolume, fiftyPercentVolume, hundredPercentVolume);
            }
            else
            {
                double hundredPercentVolume = _burette.GetSyringeSize(SyringeId.Two);
                double fiftyPercentVolume = _burette.GetSyringeSize(SyringeId.Two) * 0.5;
                double tenPercentVolume = _burette.GetSyringeSize(SyringeId.Two) * 0.1;
                this.CurrentSettings.RestoreVolumes(tenPercentVolume, fiftyPercentVolume, hundredPercentVolume);
 
            }
            // Saves so the file matches the rebuilt volumes and limits.
            this.Save();
        }
        
        public void Save()
        {           
            // serialize 
            var xmlSerializer = new XmlSerializer(typeof(SyringeTestConfiguration));
            string path = Path.Combine(PathHelper.GetApplicationPath(), Filename);
            // FileMode.Create truncates an existing file, so each save replaces the whole previous
            // configuration.
            using (var fileStream = new FileStream(path, FileMode.Create))
            {
                string message = string.Format(CultureInfo.InvariantCulture, "{0}.Save: File= '{1}'", ClassName, path);
                _logger.Log(LoggerSeverity.Debug, message, "SER");
                xmlSerializer.Serialize(fileStream, this.CurrentSettings);
            }
        }
        #endregion


    }
}
