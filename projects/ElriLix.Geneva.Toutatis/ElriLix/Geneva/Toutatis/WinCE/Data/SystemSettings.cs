/*
 * Holds the instrument's persisted configuration: language, sounds, security flags, system
 * options, analysis counters, the selected user and titrants. XmlIgnore marks the members that XML
 * serialization must skip. Two setters have side effects. Balance pushes access rights to every
 * shared serial port the settings hold. UsePropellerStirrer raises StirrerTypeChanged.
 * RestoreDefaults resets these groups in a fixed order, so later assignments override earlier
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Holds data about current configuration
    /// </summary>
    public class SystemSettings
    {
        #region Constructor

        public SystemSettings()
            : this(new List<ISharedSerialPort>())
        {
        }

        /// <summary>
        /// The ports are copied into a private list, so later AddSharedSerialPorts calls never
        /// change the caller's collection. No access rights are pushed here; that first happens
        /// when Balance is set or ports are added. SelectedUser and SelectedUserForEdition start as
        /// one shared User instance.
        /// </summary>
        public SystemSettings(IEnumerable<ISharedSerialPort> sharedSerialPorts)
        {
            _sharedSerialPorts = new List<ISharedSerialPort>(sharedSerialPorts);
            SelectedUser = SelectedUserForEdition = new User();
        }

        #endregion

        #region Constants

        /// <summary>
        /// Limit checked by CheckMaximumUsersReached.
        /// </summary>
        private const int MaximumUsersAllowed = 10;

        #endregion

        #region Public properties

        #region Locale

        public CultureLCID Language { get; set; }

        #endregion

        #region Sounds

        public bool SoundKeyPress { get; set; }
        public bool SoundInstrumentReady { get; set; }
        public bool SoundInstrumentSwitchOff { get; set; }
        public bool SoundInformation { get; set; }
        public bool SoundErrorAlarm { get; set; }
        public bool SoundResultsOk { get; set; }
        public bool SoundResultsNoOk { get; set; }
        public bool SoundWrongEntry { get; set; }

        public void SoundsRestoreDefaults()
        {
            SoundKeyPress = false;
            SoundInstrumentReady = true;
            SoundInstrumentSwitchOff = true;
            SoundInformation = false;
            SoundErrorAlarm = true;
            SoundResultsOk = false;
            SoundResultsNoOk = true;
            SoundWrongEntry = true;
        }
        #endregion

        #region Security

        public int SecurityPassword { get; set; }

        public bool SecuritySettings { get; set; }
        public bool SecurityDeleteDataLog { get; set; }
        public bool SecurityExportDataLog { get; set; }
        public bool SecurityMaintenanceScheduleAndSummary { get; set; }
        public bool SecurityElectrodeCalibration { get; set; }
        public bool SecurityTitrantCalibration { get; set; }
        public bool SecuritySampleVolumeCalibration { get; set; }
        public bool SecurityEmbeddedSoftwareUpdate { get; set; }
        public bool SecuritySyringeVerification { get; set; }

        public void SecurityRestoreDefaultsItems()
        {
            SecuritySettings = false;
            SecurityDeleteDataLog = false;
            SecurityExportDataLog = false;
            SecurityMaintenanceScheduleAndSummary = false;
            SecurityElectrodeCalibration = false;
            SecurityTitrantCalibration = false;
            SecuritySampleVolumeCalibration = false;
            SecurityEmbeddedSoftwareUpdate = false;
            SecuritySyringeVerification = false;
        }

        /// <summary>
        /// Unlike the public items reset, this also clears SecurityPassword to 0.
        /// </summary>
        private void SecurityRestoreDefaultsAll()
        {
            SecurityPassword = 0;
            SecurityRestoreDefaultsItems();
        }

        #endregion

        #region System

        /// <summary>
        /// Not serialized, so after XML deserialization it keeps its default of false.
        /// </summary>
        [XmlIgnore]
        public bool OptionsExpertMode { get; set; }

        public bool SyringeEmptyOnTurnedOff { get; set; }

        public TemperatureUnit TemperatureUnit { get; set; }

        public bool PrintMeasurmentCurve { get; set; }

        public bool PrintDerivativeCurve { get; set; }

        public bool CellStandby { get; set; }

        public bool AutomaticCellLeveling { get; set; }

        private bool _balance = false;
        public bool Balance
        {
            get
            {
                return _balance;
            }
            set
            {
                // The value is stored before the ports are updated. Ports are reset and reassigned
                // on every set, even when the value is unchanged.
                _balance = value;
                SetSerialPortsAccessRigths(value);
            }
        }

        [XmlIgnore]
        public bool IsClock12HourFormat
        {
            get
            {
                // The "tt" AM/PM designator in the current culture's short time pattern marks a
                // 12-hour clock. For example, "h:mm tt" gives true and "HH:mm" gives false. The
                // ordinal comparison avoids culture-aware matching.
                return
                    CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.IndexOf("tt",
                                                                                       StringComparison.
                                                                                           Ordinal) >= 0;
            }
        }

        /// <summary>
        /// Stored as raw ticks; RestoreDefaults puts 23 h 59 min here, which is 863,400,000,000
        /// ticks.
        /// </summary>
        public long AutoShutoffTimeTicks { get; set; }

        public User SelectedUser { get; set; }

        public long TotalNumberOfAnalysis { get; set; }

        public long NumberOfAnalysisSinceLastService { get; set; }

        public int CurrentStirring { get; set; }

        /// <summary>
        /// Not serialized; the constructor points it at the same User as SelectedUser.
        /// </summary>
        [XmlIgnore] public User SelectedUserForEdition { get; set; }

        [XmlIgnore] public int CurrentChoice { get; set; }

        public LoggerSeverity SeverityLevel { get; set; }
        public DateTime SeverityLevelValidity { get; set; }

        public Titrant TitrantFirstLine { get; set; }
        public Titrant TitrantSecondLine { get; set; }
        #endregion

        #region Stirrer module

        private bool _usePropellerStirrer = false;
        public bool UsePropellerStirrer
        {
            get
            {
                return _usePropellerStirrer;
            }
            set
            {
                // Returning early on an unchanged value keeps StirrerTypeChanged from firing when
                // nothing changed.
                if (_usePropellerStirrer == value)
                    return;

                _usePropellerStirrer = value;
                RaiseStirrerTypeChanged();
            }
        }
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Restore default settings
        /// Number of analysis is only reset when specified
        /// </summary>
        /// <param name="resetNumberOfAnalysis"> if true, the number of analysis is reset</param>
        public void RestoreDefaults(bool resetNumberOfAnalysis)
        {
            Language = CultureLCID.EnglishUnitedStates;
            SeverityLevel = LoggerSeverity.Undefined;
            SeverityLevelValidity = DateTime.MinValue;

            SecurityRestoreDefaultsAll();
            SoundsRestoreDefaults();
            ResetSystemOptions();

            // Overrides the false written by ResetSystemOptions; moving this above that call would
            // leave it false.
            SyringeEmptyOnTurnedOff = true;

            AutoShutoffTimeTicks = new TimeSpan(23, 59, 0).Ticks;

            CurrentStirring = MaximumUsersAllowed;

            // Only the since-last-service counter is cleared; TotalNumberOfAnalysis is never reset
            // here.
            if (resetNumberOfAnalysis)
            {
                ResetAnalysesCounter();
            }
 
            // Assigns a fresh User with DatabaseId 0. SelectedUserForEdition is not touched, so it
            // stops sharing a reference with SelectedUser.
            SetDefaultSelectedUser();
        }

        public void ResetAnalysesCounter()
        {
            NumberOfAnalysisSinceLastService = 0;
        }

        private void ResetSystemOptions()
        {
            OptionsExpertMode = false;
            SyringeEmptyOnTurnedOff = false;
            TemperatureUnit = TemperatureUnit.Celsius;
            CellStandby = false;
            AutomaticCellLeveling = false;
            PrintMeasurmentCurve = false;
            PrintDerivativeCurve = false;
            Balance = false;
            UsePropellerStirrer = false;
        }

        /// <summary>
        /// Set the selected user to default
        /// </summary>
        public void SetDefaultSelectedUser()
        {
            SelectedUser = new User("Default user") {DatabaseId = 0};
        }

        /// <summary>
        /// True at or above the limit of 10: nine users gives false, ten gives true.
        /// </summary>
        public static bool CheckMaximumUsersReached(int currentNumberOfUsers)
        {
            return currentNumberOfUsers >= MaximumUsersAllowed;
        }

        /// <summary>
        /// Both counters move together. Only the service counter can be cleared, through
        /// ResetAnalysesCounter.
        /// </summary>
        public void IncrementNumberOfAnalysis()
        {
            TotalNumberOfAnalysis++;
            NumberOfAnalysisSinceLastService++;
        }

        #region SerialPort management
        private readonly List<ISharedSerialPort> _sharedSerialPorts;

        /// <summary>
        /// Two passes: every port is reset before any port gets its new owner. True gives ownership
        /// to Balance, false to RemoteDebugger. With no ports, nothing happens.
        /// </summary>
        private void SetSerialPortsAccessRigths(bool value)
        {
            foreach (ISharedSerialPort serialPort in _sharedSerialPorts)
            {
                serialPort.Reset();
            }

            foreach (ISharedSerialPort serialPort in _sharedSerialPorts)
            {
                serialPort.SetAccessRight(value ? SharedOwner.Balance : SharedOwner.RemoteDebugger);
            }
        }

        public void AddSharedSerialPorts(IEnumerable<ISharedSerialPort> serialPorts)
        {
            // Both the new ports and the existing ones are then reset and reassigned according to
            // the current Balance value.
            _sharedSerialPorts.AddRange(serialPorts);

            SetSerialPortsAccessRigths(Balance);
        }
        #endregion SerialPort management

        #region Stirrer management
        public void RaiseStirrerTypeChanged()
        {
            // Copying the delegate to a local keeps it from turning null between the check and the
            // call if a handler unsubscribes meanwhile.
            var onChange = StirrerTypeChanged;
            if (onChange == null)
                return;

            onChange();
        }

        public event Action StirrerTypeChanged;
        #endregion Stirrer management
        #endregion
    }
}
