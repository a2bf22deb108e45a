namespace ElriLix.Geneva.Measurement
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using Common.Data;
    using Modbus;
    using WinCE.Tools;

    /// <summary> Intellical common properties of Intellical main classes</summary>
    [SuppressMessage(
        "Microsoft.StyleCop.CSharp.MaintainabilityRules",
        "SA1401:FieldsMustBePrivate",
        Justification = "Needed to avoid the use of too many properties and to save Flash ROM space.")]
    [SuppressMessage(
        "StyleCop.CSharp.CommentRules",
        "SA1648:InheritDocMustBeUsedWithInheritingDocumentation",
        Justification = "Not supported for best class documentation.")]
    public abstract class Intellical : IDisconnectable
    {
        #region Default limits in -+0.005 standard units; pH, Volts or mA
        internal const float DefaultMinimumpH = 0f;
        internal const float DefaultMaximumpH = 14f;
        internal const float DefaultMinimumPotential = -1200f;
        internal const float DefaultMaximumPotential = 1200f;
        
        private const float MinimumTemperatureDefault = -10f;
        private const float MaximumTemperatureDefault = 110f;
        #endregion

        #region Internal sensor values

        /// <summary> This is returned in the event that an over limit condition occurred while reading a eeprom. </summary>
        protected const double ValueTemperatureSensorOut = -50.00;
        #endregion

        #region Private member variables

        private const string Header = "Intellical";

        // No access to properties due to static property of flash rom
        internal readonly IModbusTransactionManager TransactionManager;
        private readonly MeasurementState _measurementState;
        private readonly PeriodComputer _periodComputer;
        private int _lastIntellicalClockTickCount = int.MinValue;
        #endregion

        #region Constructors

        ///<summary> Initializes a new instance of the <see cref="Intellical" /> class.
        ///</summary>
        ///<param name="manager"> Modbus manager interface implementation instance</param>
        ///<param name="probeDef"> Probe definition </param>
        internal Intellical(IModbusTransactionManager manager, ProbeDefinition probeDef)
        {
            TransactionManager = manager;
            Logger = manager.Logger;

            TemperatureCoefficients = new double[4];
            SerialNumber = new IntellicalSerialNumber();
            ApplicationVersion = new IntellicalApplicationVersion();
            BootVersion = new IntellicalBootVersion();
            _measurementState = new MeasurementState();
            _periodComputer = new PeriodComputer(10);

            ProbeDefinition = probeDef;

            LegacyManualTemperature = 25.0;
            PortComId = TransactionManager.SerialPortId;

            // Default measurement limits
            TemperatureWatcher = new LimitsWatcher(
                    MinimumTemperatureDefault, MaximumTemperatureDefault);
            MeasureWatcher = new LimitsWatcher(
                    DefaultMinimumPotential, DefaultMaximumPotential);
        }
        #endregion

        #region Initialization

        /// <summary>Reads the general information, the specific probe definition and the calibrations.</summary>
        /// <returns>True if the general information and the specific probe definition were read</returns>
        internal virtual bool Initialize()
        {
            bool result = ReadGeneralInformation();
            result &= ReadSpecificProbeDefinitionFile();
            ReadCurrentCalibrationResult();
            ReadFactoryCalibrationResult();
            ReadCalibrationHistory();
            UseCurrentCalibrationResult();
            SetMeasurementLimits();
            return result;
        }
        #endregion

        #region Probe Definition

        public ProbeDefinition ProbeDefinition { get; private set; }

        /// <summary>This method gets the probe definition information.</summary>
        /// <param name="transactionManager">interface for data access</param>
        /// <returns>probe definition read</returns>
        internal static ProbeDefinition ReadProbeDefinitionFile(IModbusTransactionManager transactionManager)
        {
            transactionManager.Logger.Log(
                    LoggerSeverity.Debug, "MODBUS", "{0}.ReadProbeDefinitionFile: Enter", Header);

            ushort[] file = CommunicationHelper.ReadIntellicalFile(transactionManager, FileNumber.GenericProbeDefinition);
            if (file == null)
            {
                return null;
            }

            ProbeDefinition probeDef = file.ToProbeDefinition();
            if (probeDef != null)
            {
                transactionManager.Logger.Log(
                        LoggerSeverity.Information,
                        "MODBUS",
                        "{0}.ReadProbeDefinitionFile: Exit. Probe= {1}",
                        Header,
                        probeDef.ProbeName);
            }

            return probeDef;
        }
        #endregion

        #region Intellical information

        #region Serial number information

        public IntellicalSerialNumber SerialNumber { get; private set; }
        #endregion

        #region Temp coefficient factors

        public Array TemperatureCoefficients { get; private set; } // 4 factors
        #endregion

        public int ManufacturerId { get; private set; }

        #region Low level electronic and general information

        public IntellicalBootVersion BootVersion { get; private set; } // Sensor boot Version

        public IntellicalApplicationVersion ApplicationVersion { get; private set; } // Sensor Appl Version

        public int MaxBaudRate { get; private set; } // Max baud rate

        public int MaxCurrent { get; private set; }

        public int ProbeDefinitionVersion { get; private set; }

        /// <summary>
        /// Rerturns the internal epoch date in the ocasion that we don't have it
        /// </summary>
        public DateTime? FirstUsedDate { get; private set; }

        public string PortComId { get; private set; }

        #endregion

        /// <summary> Reads the intellical general information registers, barely the ones stored in flash</summary>
        private bool ReadGeneralInformation()
        {
            // Registry 4
            if (!ReadBootVersion())
            {
                return false;
            }

            // Registry 5
            if (!ReadApplicationVersion())
            {
                return false;
            }
            Logger.Log(LoggerSeverity.Information, "MODBUS", "{0}.ReadGeneralInformation: Boot= V{1:F}, App= V{2}", Header, BootVersion, ApplicationVersion);

            // Registry 6
            if (!ReadMaxBaudRate())
            {
                return false;
            }

            // Registry 7
            if (!ReadMaxCurrent())
            {
                return false;
            }

            // Registry 9
            if (!ReadFirstUsedDate())
            {
                return false;
            }

            // Registry 18
            if (!ReadMeasurementFlag())
            {
                return false;
            }

            // Registry 10
            if (!ReadTemperatureCoefficients())
            {
                return false;
            }

            // Serial registry 9992
            if (!ReadSerialNumber())
            {
                return false;
            }

            // Serial regitry 9996
            if (!ReadManufacturerId())
            {
                return false;
            }

            // Registry 8
            return ReadProbeDefinitionVersion();
        }
        #endregion

        #region General information read methods

        private bool ReadBootVersion()
        {
            var bootVersion = CommunicationHelper.ReadOneRegister(TransactionManager, (ushort)ModbusRegister.BootVersion);
            BootVersion.Version = bootVersion ?? -1;

            return bootVersion != null;
        }

        private bool ReadApplicationVersion()
        {
            var applvVersion = CommunicationHelper.ReadOneRegister(TransactionManager, (ushort)ModbusRegister.ApplicationVersion);
            if (applvVersion == null)
            {
                ApplicationVersion.Major = 0;
                ApplicationVersion.Minor = 0;
                return false;
            }

            ApplicationVersion.Major = applvVersion.Value / 100;
            ApplicationVersion.Minor = applvVersion.Value % 100;
            return true;
        }

        private bool ReadMaxBaudRate()
        {
            var maxBaud = CommunicationHelper.ReadOneRegister(TransactionManager, (ushort)ModbusRegister.MaxBaudRate);
            MaxBaudRate = maxBaud ?? -1;

            return maxBaud != null;
        }

        private bool ReadMaxCurrent()
        {
            var maxCurrent = CommunicationHelper.ReadOneRegister(TransactionManager, (ushort)ModbusRegister.MaxCurrent);
            MaxCurrent = maxCurrent ?? -1;

            return maxCurrent != null;
        }

        private bool ReadFirstUsedDate()
        {
            var firstDate = CommunicationHelper.ReadOneRegister(TransactionManager, (ushort)ModbusRegister.FirstUsedDate);
            if (firstDate == null)
            {
                FirstUsedDate = null;
                return false;
            }

            if (firstDate.Value == 0xFFFF)
            {
                // Never was saved previously, sensor first use.
                var now = DateTime.Now;

                firstDate = (ushort)now.Subtract(new DateTime(2000, 1, 1)).TotalDays;
                if (!CommunicationHelper.WriteOneRegister(
                    TransactionManager, (ushort)ModbusRegister.FirstUsedDate, firstDate.Value))
                {
                    return false;
                }
            }

            FirstUsedDate = new DateTime(2000, 1, 1).AddDays(firstDate.Value);

            return true;
        }

        private bool ReadMeasurementFlag()
        {
            var measurementFlags = CommunicationHelper.ReadOneRegister(TransactionManager, (ushort)ModbusRegister.MeasurementFlags);
            if (measurementFlags == null)
            {
                _measurementState.Standby = false;
                _measurementState.MeasureReady = false;
                return false;
            }

            _measurementState.Standby = ((measurementFlags.Value & 0x0080) == 0x0080);
            _measurementState.MeasureReady = ((measurementFlags.Value & 0x0040) == 0x0040);

            return true;
        }

        private bool ReadTemperatureCoefficients()
        {
            var coeffs = TransactionManager.SendSynchronousReadTransaction(new ReadHoldingRegistersTransaction(
                (ushort)ModbusRegister.TemperatureCoefficientOne, (ushort)8));

            if (coeffs == null)
            {
                return false;
            }

            TemperatureCoefficients.SetValue(DataConverter.ToFloatRegister(coeffs, 0), 0);
            TemperatureCoefficients.SetValue(DataConverter.ToFloatRegister(coeffs, 2), 1);
            TemperatureCoefficients.SetValue(DataConverter.ToFloatRegister(coeffs, 4), 2);
            TemperatureCoefficients.SetValue(DataConverter.ToFloatRegister(coeffs, 6), 3);

            return true;
        }

        private bool ReadSerialNumber()
        {
            var dmSerial = CommunicationHelper.ReadOneRegister(TransactionManager, (ushort)ModbusRegister.SerialNumberDayYear);
            if (dmSerial == null)
            {
                SerialNumber.Day = 0;
                SerialNumber.Year = 0;
                return false;
            }

            SerialNumber.Day = (int)dmSerial >> 7;
            SerialNumber.Year = (int)dmSerial & 0x3F;

            dmSerial = CommunicationHelper.ReadOneRegister(TransactionManager, (ushort)ModbusRegister.SerialNumberDeviceId);
            if (dmSerial == null)
            {
                SerialNumber.DeviceId = 0;
                return false;
            }

            SerialNumber.DeviceId = (int)dmSerial;

            dmSerial = CommunicationHelper.ReadOneRegister(TransactionManager, (ushort)ModbusRegister.SerialNumberNumberInTheDay);
            if (dmSerial == null)
            {
                SerialNumber.NumberInTheDay = 0;
                return false;
            }

            SerialNumber.NumberInTheDay = (int)dmSerial;

            return true;
        }

        private bool ReadManufacturerId()
        {
            var factoryId = CommunicationHelper.ReadOneRegister(TransactionManager, (ushort)ModbusRegister.FactoryId);
            ManufacturerId = factoryId ?? -1;

            return factoryId != null;
        }

        private bool ReadProbeDefinitionVersion()
        {
            var probeVersion = CommunicationHelper.ReadOneRegister(TransactionManager, (ushort)ModbusRegister.ProbeDefinitionVersion);
            ProbeDefinitionVersion = probeVersion ?? -1;

            return probeVersion != null;
        }
        #endregion

        #region Current and factory calibration results.

        public IntellicalCalibrationResult CurrentCalibrationResult { get; protected set; }

        /// <summary>
        /// This method is called when the calibration is set from the external application
        /// </summary>
        /// <param name="currentCalibrationResult"> Current calibration to set </param>
        public virtual void SetCurrentCalibrationResult(IntellicalCalibrationResult currentCalibrationResult)
        {
        }

        /// <summary>
        /// This method is called when the calibration is used from the external application
        /// </summary>
        public virtual void UseCurrentCalibrationResult()
        {
        }

        /// <summary>
        /// This method is called when the calibration needs to be restored from the external application
        /// </summary>
        public void RestoreCurrentCalibrationResult()
        {
            this.ReadCurrentCalibrationResult();
        }

        /// <summary>
        /// This method is called when the factory calibration is used
        /// </summary>
        public virtual void UseFactoryCalibrationResult()
        {
        }

        public virtual bool SaveCurrentCalibrationResult(bool updateCalibrationHistory)
        {
            return true;
        }

        protected virtual void ReadCurrentCalibrationResult()
        {
        }

        protected virtual void ReadFactoryCalibrationResult()
        {
        }

        /// <summary>
        /// This method is called to read calibration history   
        /// </summary>
        protected virtual void ReadCalibrationHistory()
        {
        }
        #endregion

        #region Events for Measurements and other Modbus Transactions

        /// <summary>Measurement received from Intellical</summary>
        public event EventHandler<IntellicalMeasurementEventArgs> MeasurementReceived;

        protected virtual void SetMeasurementLimits()
        {
            foreach (ProbeDefinitionParameter parameter in ProbeDefinition.Parameters)
            {
                foreach (ProbeDefinitionMeasurement measurement in parameter.Measurements)
                {
                    if (measurement.MeasurementLocation == (byte)MeasurementLocation.Measurement)
                    {
                        MeasureWatcher = new LimitsWatcher(measurement.UnderRange, measurement.OverRange);
                    }

                    if (measurement.MeasurementLocation == (byte)MeasurementLocation.Temperature)
                    {
                        TemperatureWatcher = new LimitsWatcher(measurement.UnderRange, measurement.OverRange);
                        break;
                    }
                }

                break; /* Could be only one or parameter. */
            }
        }

        public virtual double MinimumTemperatureAllowed
        {
            get { return TemperatureWatcher == null ? double.NaN : TemperatureWatcher.Minimum; }
        }

        public virtual double MaximumTemperatureAllowed
        {
            get { return TemperatureWatcher == null ? double.NaN : TemperatureWatcher.Maximum; }
        }

        /// <summary>Raises the the MeasurementReceived event.</summary>
        /// <param name="args">The data of the event argument</param>
        protected void OnMeasurementReceived(IntellicalMeasurementEventArgs args)
        {
            // Actual tickCount kept in the transaction.
            if (_lastIntellicalClockTickCount == args.IntellicalClockTickCount)
            {
                // Data were the same as last time, reject it.
                return;
            }

            // Tick count should be near this first received moment
            args.TickCount = Environment.TickCount - 30; // Don't know how much th Notification thread needed...
            _lastIntellicalClockTickCount = args.IntellicalClockTickCount;

            // Period computation based on the environment Tick count
            args.Period = _periodComputer.ComputePeriod(args.TickCount);
            if (args.Period == 0)
            {
                // No samples received yet to get the period.
                return;
            }

            if (MeasurementReceived != null)
            {
                MeasurementReceived(this, args);
            }
        }

        protected ILogger Logger { get; private set; }

        protected LimitsWatcher TemperatureWatcher { get; set; }

        protected LimitsWatcher MeasureWatcher { get; private set; }
        #endregion
        #region Methods that should be overriden

        /// <summary>This method starts the measurement.</summary>
        public abstract void StartMeasurement();

        /// <summary>This method stops the measurement.</summary>
        public abstract void StopMeasurement();

        /// <summary>Reads the probe definition</summary>
        protected abstract bool ReadSpecificProbeDefinitionFile();

        /// <summary>Calculates the measurement with the temperature compensation</summary>
        /// <remarks>
        /// it is virtual because for example in redox no temperature is involved
        /// </remarks>
        /// <param name="measurement">Original measurement in volts or pH</param>
        /// <param name="temperature">temperature in celsius</param>
        /// <returns> measurement compensated </returns>
        public abstract double CalculateCompensatedMeasurement(double measurement, Celsius temperature);

        /// <summary>Calculates the measurement without the temperature compensation</summary>
        /// <remarks>
        /// it is virtual because for example in redox no temperature is involved
        /// </remarks>
        /// <param name="measurement">compensated measurement in volts or pH</param>
        /// <param name="temperature">temperature in celsius</param>
        /// <returns> Measurement in pH or volt (Ox Red) Decompensated from temperature </returns>
        public abstract double CalculateDecompensatedMeasurement(double measurement, Celsius temperature);
        #endregion

        #region Disconnection of Intellical

        /// <summary> Raised when the modbus is diconnected (because a power off or anything else). </summary>
        public event EventHandler<EventArgs> Disconnected;

        /// <summary>Disconnects the Intellical.</summary>
        public abstract void Disconnect();

        /// <summary>Raises the the disconnected event.</summary>
        protected virtual void OnDisconnected()
        {
            Logger.Log(LoggerSeverity.Information, "MODBUS", "{0}.OnDisconnected event raising", Header);

            if (Disconnected != null)
            {
                Disconnected(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Legacy Intellical related methods

        /// <summary> This function allows to set an actual temperature
        /// from an external thermometer for we compute the pH value
        /// </summary>
        public double LegacyManualTemperature { get; protected set; }

        /// <summary> This function resets a Intellical to adapt it to
        /// consume a Legacy Intellical instead of the real one
        /// It returns True if success, False otherwise
        /// </summary>
        public bool ResetLegacyAdapter()
        {
            ProbeDefinition.ProbeName = "VpH000";

            foreach (ProbeDefinitionParameter parameter in ProbeDefinition.Parameters)
            {
                // Working in pH define our transaction general parameters
                parameter.ParameterId = 8; // Active parameter OCA 62 pH meter

                parameter.Forms.Clear();

                // Define our limits in pH units.
                parameter.Forms.Add(new ProbeDefinitionForm
                {
                    OverRange = Intellical.DefaultMaximumpH,
                    UnderRange = Intellical.DefaultMinimumpH + 2.0f,
                    MaxResolution = 3
                });

                // Define our limits in Volts
                parameter.Forms.Add(new ProbeDefinitionForm
                {
                    OverRange = Intellical.DefaultMaximumPotential,
                    UnderRange = Intellical.DefaultMinimumPotential,
                    MaxResolution = 1
                });

                parameter.Measurements.Clear();

                // Define our measurement limits in volts
                ProbeDefinitionMeasurement pHMeasurement = new ProbeDefinitionMeasurement
                {
                    BoardLocation = 1, // Measurement board is in sensor
                    MeasurementLocation = 1, // Measurement is in volts
                    MaxResolution = 1,
                    OverRange = Intellical.DefaultMaximumPotential,
                    UnderRange = Intellical.DefaultMinimumPotential
                };
                parameter.Measurements.Add(pHMeasurement);

                // Define our temperature measurement limits in Celsius
                ProbeDefinitionMeasurement temperatureMeasurement =
                    new ProbeDefinitionMeasurement
                    {
                        BoardLocation = 1,
                        MeasurementLocation = 2,
                        MaxResolution = 1,
                        OverRange = Intellical.MaximumTemperatureDefault,
                        UnderRange = Intellical.MinimumTemperatureDefault
                    };
                parameter.Measurements.Add(temperatureMeasurement);

                // Only one parameter at beginning
                break;
            }

            // Define the calibration with the Legacy results.
            var lpHOutdatedSensorCalibrationResult = pHIntellicalCalibrationResult.CreateWithHardCodedValues();
            lpHOutdatedSensorCalibrationResult.Date = DateTime.Now;

            // Save calibration history
            var lpHOutdatedSensorCalibrationHistory = new pHCalibrationHistory();
            var lpHOutdatedSensorIntellicalLightCalibrationResult = new pHIntellicalLightCalibrationResult { Date = lpHOutdatedSensorCalibrationResult.Date, Offset = lpHOutdatedSensorCalibrationResult.Offset, Slope = lpHOutdatedSensorCalibrationResult.Slope };
            lpHOutdatedSensorCalibrationHistory.Add(lpHOutdatedSensorIntellicalLightCalibrationResult);

            // Update the first specific probe definition to avoid sin in calibration.
            var lpHOutdatedSensorSpecificProbeDefinition = pHSpecificProbeDefinition.CreateWithHardCodedValues();

            return
                SaveProbeDefinition() &&
                SaveCurrentCalibration(lpHOutdatedSensorCalibrationResult.ToUshortArray()) &&
                SaveCalibrationHistory(lpHOutdatedSensorCalibrationHistory.ToUshortArray()) &&
                SaveSpecificProbeDefinition(lpHOutdatedSensorSpecificProbeDefinition.ToUshortArray());
        }

        protected bool SaveProbeDefinition()
        {
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.SaveProbeDefinition entering", Header);

            ushort[] arrayProbeDef;

            arrayProbeDef = ProbeDefinition.ToUshortArray();

            if (!CommunicationHelper.WriteIntellicalFile(TransactionManager, FileNumber.GenericProbeDefinition, arrayProbeDef))
            {
                return false;
            }

            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.SaveProbeDefinition OK", Header);

            return true;
        }

        protected bool SaveSpecificProbeDefinition(ushort[] arraySpecificProbeDefinition)
        {
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.SaveSpecificProbeDefinition entering", Header);

            if (arraySpecificProbeDefinition == null)
            {
                return false;
            }

            if (!CommunicationHelper.WriteIntellicalFile(TransactionManager, FileNumber.SpecificProbeDefinition, arraySpecificProbeDefinition))
            {
                return false;
            }

            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.SaveSpecificProbeDefinition OK", Header);

            return true;
        }

        // Save calibration history, update from current and factory results 
        protected bool SaveCalibrationHistory(ushort[] arrayCalibrationHistory)
        {
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.SaveCalibrationHistory entering", Header);
            if (arrayCalibrationHistory == null)
            {
                return false;
            }

            if (!CommunicationHelper.WriteIntellicalFile(TransactionManager, FileNumber.CalibrationHistory, arrayCalibrationHistory))
            {
                return false;
            }

            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.SaveCalibrationHistory OK", Header);
            return true;
        }

        // Save current calibration
        protected bool SaveCurrentCalibration(ushort[] arrayCurrentCalibration)
        {
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.SaveCurrentCalibration entering", Header);

            if (arrayCurrentCalibration == null)
            {
                return false;
            }

            if (!CommunicationHelper.WriteIntellicalFile(TransactionManager, FileNumber.CurrentCalibrationResult, arrayCurrentCalibration))
            {
                return false;
            }

            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.SaveCurrentCalibration OK", Header);

            return true;
        }
        #endregion

        /// <summary> Simulates next data bank </summary>
        public void UseNextSimulationData()
        {
            TransactionManager.UseNextSimulationData();
        }

        #region Private class 

        /// <summary>This class has the measurement state and ToString implementation</summary>
        private class MeasurementState
        {
            /// <summary>Gets or sets a value indicating whether measure is ready.</summary>
            public bool Standby { get; set; }

            /// <summary>Gets or sets a value indicating whether  measure is ready.</summary>
            public bool MeasureReady { get; set; }

            #region Public methods

            /// <summary>Returns a string that represents the current object.</summary>
            /// <returns>A string that represents the current object.</returns>
            public override string ToString()
            {
                return string.Format(CultureInfo.InvariantCulture,
                    "Meas.flags: Standby={0}, Ready={1}", this.Standby, this.MeasureReady);
            }
            #endregion
        }
        #endregion
    }
}
