/*
 * Drives a conductivity probe over Modbus: Initialize clears the standby bit so the probe
 * measures, and StartMeasurement queues a background read of six holding registers whose callback
 * decodes conductance, a probe clock value and temperature. Each reading is turned into
 * conductivity by the shared magnitude converter, which uses the compensation chosen in
 * SetTemperatureCompensation and the calibration selected by UseCurrentCalibrationResult or
 * UseFactoryCalibrationResult, then raised through one reused event-args object. Calibration
 * results and history are read from and written to probe files. Reading the current calibration
 * falls back to the factory file and then to hard-coded values. Readings arriving within 2000 ms
 * of Initialize are dropped.
 */
#region Using Directives

using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Modbus;
using ElriLix.Geneva.WinCE.Tools;

#endregion

namespace ElriLix.Geneva.Measurement
{
    /// <summary>
    /// This class offers the functionality to communicate with a
    /// conductivity Intellical probe
    /// </summary>
    public class ConductivityIntellical : Intellical
    {
        #region Private (automatic) Properties --------------------------------------------------------------------

        /// <summary>
        /// Shared by the measurement callback and the public Calculate methods, so changing
        /// compensation or calibration affects both live readings and explicit conversions.
        /// </summary>
        private readonly ConductivityMagnitudeConverter _magnitudeConverter;

        #endregion // Private (automatic) Properties

        #region Private (constant) Fields -------------------------------------------------------------------------

        // ReSharper disable once InconsistentNaming
        private const string ClassName = "Intellical<CDC>";

        #endregion // Private (constant) Fields

        #region Private (instance) Fields -------------------------------------------------------------------------

        /// <summary>
        /// The same instance is passed to AddBackgroundTransaction and RemoveBackgroundTransaction,
        /// so removal targets the transaction created by the latest StartMeasurement call.
        /// </summary>
        private ModbusTransaction _measurementTransaction;
        /// <summary>
        /// Null when the factory file could not be read; UseFactoryCalibrationResult replaces a
        /// null here with hard-coded values and keeps them.
        /// </summary>
        private ConductivityIntellicalCalibrationResult _factoryCalibrationResult;
        /// <summary>
        /// Environment.TickCount taken at the end of Initialize, whether or not it succeeded; the
        /// measurement callback ignores answers for 2000 ms after this value.
        /// </summary>
        private int _initializationTickCount;
        /// <summary>
        /// One instance is mutated and raised for every reading, so a handler that keeps the
        /// reference will see its values overwritten by the next reading.
        /// </summary>
        private readonly IntellicalMeasurementEventArgs _measArgs = new IntellicalMeasurementEventArgs();
        #endregion // Private (instance) Fields

        #region Ctor, Initialization ------------------------------------------------------------------------------
        /// <summary>
        /// Builds the intellical object corresponding to a conductivity measurement.
        /// </summary>
        /// <param name="manager">Instance to use for communicating with the probe via modbus. See class instantiator for more detail.</param>
        /// <param name="probeDef">Definition of the probe</param>
        internal ConductivityIntellical(IModbusTransactionManager manager, ProbeDefinition probeDef) :
            base(manager, probeDef)
        {
            Logger.Log(LoggerSeverity.Information, ClassName, "CTOR");
            // The current calibration, the history and the converter exist before any probe file
            // is read, so later casts, Add calls and reads of _magnitudeConverter find an object
            // even when the file reads fail.
            CurrentConductivityCalibrationResult = new ConductivityIntellicalCalibrationResult();
            CalibrationHistory = new ConductivityCalibrationHistory();
            _magnitudeConverter = new ConductivityMagnitudeConverter();
        }

        /// <summary>
        /// Casts the base calibration result; if the base holds another IntellicalCalibrationResult
        /// subtype, the getter throws InvalidCastException.
        /// </summary>
        private ConductivityIntellicalCalibrationResult CurrentConductivityCalibrationResult
        {
            get { return (ConductivityIntellicalCalibrationResult)CurrentCalibrationResult; } 
	        set { CurrentCalibrationResult = value; }
        }

        public override void SetCurrentCalibrationResult(IntellicalCalibrationResult currentCalibrationResult)
        {
            // The explicit cast throws InvalidCastException for a different subtype; null passes
            // through and is stored as null.
            CurrentConductivityCalibrationResult = (ConductivityIntellicalCalibrationResult) currentCalibrationResult;
        }

        /// <summary>
        /// Saved calibration history
        /// </summary>
        public ConductivityCalibrationHistory CalibrationHistory { get; set; }
        /// <summary>
        /// Set only by ReadSpecificProbeDefinitionFile; it is null until then and is overwritten
        /// with null when decoding fails.
        /// </summary>
        public ConductivitySpecificProbeDefinition SpecificProbeDefinition { get; private set; }


        /// <summary>
        /// Initializes the object with the specific hardware.
        /// </summary>
        /// <returns></returns>
        internal override bool Initialize()
        {
            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.Initialize", ClassName);
            // The standby write below uses the non-short-circuit &=, so it runs even when the base
            // initialization failed, and success stays true only if both steps succeed.
            var success = base.Initialize();

            // Force standby flag to false
            success &= WriteStandbyFlag(false);
            
            if (success)
            {
                Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.Initialize OK", ClassName);
            }
            else
            {
                Logger.Log(LoggerSeverity.Critical, "PROBE", "{0}.Initialize KO", ClassName);
            }
            // Recorded after both the success and failure paths, so the 2000 ms warm-up window in
            // the measurement callback always starts here.
            _initializationTickCount = Environment.TickCount;
            return success;
        }
        #endregion // Ctor, Initialization

        #region Public (instance) Methods -------------------------------------------------------------------------

        /// <summary>
        /// Only the Linear case stores temperatureCoefficient and referenceTemperature in the
        /// converter; for the other types the converter keeps its earlier coefficient and
        /// reference, and GetConductivity copies those onto each reading. An enum value with no
        /// case sets CompensationType but leaves TemperatureCompensation as it was.
        /// </summary>
        public void SetTemperatureCompensation(
            ConductivityTemperatureCompensationType type,
            double temperatureCoefficient,
            Celsius referenceTemperature)
        {
            _magnitudeConverter.CompensationType = type;
            switch (type)
            {
                case ConductivityTemperatureCompensationType.None:
                    _magnitudeConverter.TemperatureCompensation = null;
                    break;
                case ConductivityTemperatureCompensationType.Linear:
                    _magnitudeConverter.TemperatureCompensation = new ConductivityLinearTemperatureCompensation(temperatureCoefficient, referenceTemperature);
                    _magnitudeConverter.TemperatureCoefficient = temperatureCoefficient;
                    _magnitudeConverter.ReferenceTemperature = referenceTemperature;
                    break;
                case ConductivityTemperatureCompensationType.NaturalWater25C:
                    _magnitudeConverter.TemperatureCompensation = new ConductivityNaturalWaterTemperatureCompensation25C();
                    break;
                case ConductivityTemperatureCompensationType.NaturalWaterGermanDrinkingWaterRegulation20C:
                    _magnitudeConverter.TemperatureCompensation = new ConductivityNaturalWaterForGermanDrinkingWaterRegulation20C();
                    break;
            }
        }


        /// <summary>
        ///	<para>Write the Standby Flag</para>
        ///	<para>Standby=0: conductivity measurement ON</para>
        ///	<para>Standby=1: conductivity measurement OFF</para>
        /// </summary>
        /// <param name="standbyFlag">true to set the standby flag, else false</param>
        /// <returns><c>true</c> if success, else <c>false</c>.</returns>
        private bool WriteStandbyFlag(bool standbyFlag)
        {
            // Read-modify-write of the flags register changes only bit 15 and keeps the other
            // bits. A failed read (null) returns false without writing. Example: 0x0012 with the
            // flag set becomes 0x8012, and 0x8012 with the flag cleared becomes 0x0012.
            var ctrl = CommunicationHelper.ReadOneRegister(TransactionManager, (ushort)ModbusRegister.MeasurementFlags);
            if (ctrl == null)
                return false;
            var value = ctrl.Value;
            if (standbyFlag)
            {
                value |= 0x8000; // Set the msb bit if the flag is true
            }
            else
            {
                value &= 0x7FFF; // Clear the msb bit if the flag is false
            }
            // The method's result is the write result, so a successful read followed by a failed
            // write still reports false.
            return CommunicationHelper.WriteOneRegister(TransactionManager, (ushort)ModbusRegister.MeasurementFlags, value);
        }

        /// <summary>
        /// Picks the display unit by decade bands of the value in siemens: up to 2e-6 S gives nS,
        /// up to 2e-3 S gives µS, below 2 S gives mS, and anything else gives S. Inside each band,
        /// smaller values get more decimals. Example: 5e-5 S is above 2e-6 and at most 0.002, so it
        /// becomes 5e-5 × 1e6 = 50 µS; it is above 2e-5 and at most 2e-4, so ThreeDecimals. Zero
        /// and negative values land in the nS band with FourDecimals.
        /// </summary>
        private static Conductance GetConductance(double conductanceInS)
        {
            Resolution resolution;
            int factor;
            ConductanceUnit unit;
            if (conductanceInS <= 0.000002)                    /* Conductance <= 2 uS  */
            {
                unit = ConductanceUnit.nS;
                factor = 1000000000;

                if (conductanceInS <= 0.00000002)
                {
                    resolution = Resolution.FourDecimals;
                }
                else if (conductanceInS <= 0.0000002)
                {
                    resolution = Resolution.ThreeDecimals;
                }
                else
                {
                    resolution = Resolution.TwoDecimals;
                }
            }
            else if (conductanceInS <= 0.002)                   /* Conductance <= 2 mS  */
            {
                unit = ConductanceUnit.uS;
                factor = 1000000;

                if (conductanceInS <= 0.00002)
                {
                    resolution = Resolution.FourDecimals;
                }
                else if (conductanceInS <= 0.0002)
                {
                    resolution = Resolution.ThreeDecimals;
                }
                else
                {
                    resolution = Resolution.TwoDecimals;
                }
            }
            else if (conductanceInS < 2)                        /* Conductance < 2 S   */
            {
                unit = ConductanceUnit.mS;
                factor = 1000;

                if (conductanceInS <= 0.02)
                {
                    resolution = Resolution.FourDecimals;
                }
                else if (conductanceInS <= 0.2)
                {
                    resolution = Resolution.ThreeDecimals;
                }
                else
                {
                    resolution = Resolution.TwoDecimals;
                }
            }
            else
            {
                // Unlike the other bands, the mS band uses a strict "< 2", so exactly 2 S lands
                // here. Every value from 2 S upward uses factor 1 and FourDecimals, whatever its
                // size.
                unit = ConductanceUnit.S;
                factor = 1;
                resolution = Resolution.FourDecimals;
            }

            return new Conductance(conductanceInS * factor, unit, resolution);
        }

        /// <summary>
        /// Unit and resolution come from ConductivityResolutionResolver. The compensation settings
        /// are then stamped on the result so each reading carries the compensation it was computed
        /// with.
        /// </summary>
        private static Conductivity GetConductivity(double conductivityInSPerCm,ConductivityTemperatureCompensationType type, double temperatureCoefficient, Celsius referenceTemperature )
        {
            var conductivity = ConductivityResolutionResolver.Resolve(conductivityInSPerCm);
            conductivity.ReferenceTemperature = referenceTemperature;
            conductivity.TemperatureCoefficient = temperatureCoefficient;
            conductivity.CompensationType = type;
            return conductivity;
        }

        /// <summary>
        /// Registers a repeating read of 6 holding registers starting at address 19. With the
        /// ModbusTransactionManager shown, the callback runs on that manager's background thread
        /// roughly once per BackgroundSendingPeriod.
        /// </summary>
        public override void StartMeasurement()
        {
            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.StartMeasurement", ClassName);
            _measurementTransaction = new ReadHoldingRegistersTransaction(
                19, 6, answer =>
                {
                    // A missing or short answer is treated as a lost probe: the transaction is
                    // queued for removal, which that manager applies at the start of its next
                    // loop, and the disconnected event is raised.
                    if (answer == null || answer.Length != 6)
                    {
                        TransactionManager.RemoveBackgroundTransaction(_measurementTransaction);
                        OnDisconnected();
                        return;
                    }
                    // Drops readings during the warm-up window. Example: Initialize at tick 10000
                    // and an answer at 11500 gives 12000 > 11500, so it is ignored; at 12001 it is
                    // processed.
                    if (_initializationTickCount + 2000 > Environment.TickCount)
                    {
                        return;// Not enough data to do the conversion...
                    }

                    // Register layout used here: conductance float at offset 0, probe clock float
                    // at offset 2, temperature float at offset 4.
                    double conductance = DataConverter.ToFloatRegister(answer, 0);
                    _measArgs.Temperature = new Celsius(DataConverter.ToFloatRegister(answer, 4));
                    _measArgs.SecondaryMagnitude = GetConductance(conductance);
                    // Conductivity is computed from the raw conductance and the temperature just
                    // decoded, using the converter's current calibration and compensation.
                    var conductivity = _magnitudeConverter.CalculateCompensatedMeasurement(conductance, _measArgs.Temperature);
                    _measArgs.MainMagnitude = GetConductivity(conductivity, _magnitudeConverter.CompensationType,_magnitudeConverter.TemperatureCoefficient,_magnitudeConverter.ReferenceTemperature);

                    if (MeasureWatcher != null)
                    {
                        // The range check uses the raw conductance, not the compensated
                        // conductivity. Without a watcher, the flag is not written and keeps its
                        // value from an earlier reading on the reused args object.
                        _measArgs.MeasureOutOfRange = MeasureWatcher.IsOutOfRange(conductance);
                    }

                    if (TemperatureWatcher != null)
                    {
                        _measArgs.TemperatureOutOfRange = TemperatureWatcher.IsOutOfRange(_measArgs.Temperature.Value);
                    }

                    float modbusClockTickCount = DataConverter.ToFloatRegister(answer, 2);
                    // Scales the clock value by 1000 and truncates toward zero, e.g. 12.3456
                    // becomes 12345.
                    _measArgs.IntellicalClockTickCount = (int) (1000*modbusClockTickCount);

                    OnMeasurementReceived(_measArgs);
                });
            // Only queued here; the manager moves it into its active list at the start of its next
            // sending loop.
            TransactionManager.AddBackgroundTransaction(_measurementTransaction);
        }


        public override void StopMeasurement()
        {
            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.StopMeasurement", ClassName);
            TransactionManager.RemoveBackgroundTransaction(_measurementTransaction);
        }

        /// <summary>
        /// Fallback chain: read the current calibration file; if unreadable, read the factory file.
        /// If the file obtained cannot be decoded, the factory file is read and decoded, a second
        /// time when it was already the one that failed, and hard-coded values are the last resort.
        /// Every path leaves either decoded or hard-coded values in the property.
        /// </summary>
        protected override void ReadCurrentCalibrationResult()
        {
            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.ReadCurrentCalibrationResult", ClassName);

            var answerKala = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.CurrentCalibrationResult);
            if (answerKala == null)
            {
                Logger.Log(LoggerSeverity.Error, "PROBE", "{0}.ReadCurrentCalibrationResult: Error reading current cal-> Read factory cal.", ClassName);
                answerKala = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.FactoryCalibrationResult);
                if (answerKala == null)
                {
                    Logger.Log(LoggerSeverity.Error, "PROBE", "{0}.ReadCurrentCalibrationResult: Error reading factory cal-> Use hard coded values.", ClassName);
                    CurrentConductivityCalibrationResult = ConductivityIntellicalCalibrationResult.CreateWithHardCodedValues();
                    return;
                }
            }
            CurrentConductivityCalibrationResult = ConductivityResultConverter.ToConductivityCalibrationResult(answerKala);
            if (CurrentConductivityCalibrationResult == null)
            {
                Logger.Log(LoggerSeverity.Error, "PROBE", "{0}.ReadCurrentCalibrationResult: Error decoding current cal result-> Read factory cal.", ClassName);
                answerKala = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.FactoryCalibrationResult);
                if (answerKala == null)
                {
                    Logger.Log(LoggerSeverity.Error, "PROBE", "{0}.ReadCurrentCalibrationResult: Error reading factory cal-> Use hard coded values.", ClassName);
                    CurrentConductivityCalibrationResult = ConductivityIntellicalCalibrationResult.CreateWithHardCodedValues();
                    return;
                }
                CurrentConductivityCalibrationResult = ConductivityResultConverter.ToConductivityCalibrationResult(answerKala);
                if (CurrentConductivityCalibrationResult == null)
                {
                    Logger.Log(LoggerSeverity.Error, "PROBE", "{0}.ReadCurrentCalibrationResult: Error decoding factory cal result-> Use hard coded values.", ClassName);
                    CurrentConductivityCalibrationResult = ConductivityIntellicalCalibrationResult.CreateWithHardCodedValues();
                    return;
                }
            }
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.ReadCurrentCalibrationResult: OK", ClassName);
        }

        /// <summary>
        /// Leaves _factoryCalibrationResult null after a read failure or a decode failure; no
        /// hard-coded fallback is applied here, that happens in UseFactoryCalibrationResult.
        /// </summary>
        protected override void ReadFactoryCalibrationResult()
        {
            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.ReadFactoryCalibrationResult", ClassName);
            var answer = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.FactoryCalibrationResult);
            
            if (answer == null)
            {
                Logger.Log(LoggerSeverity.Error, "PROBE", "{0}.ReadFactoryCalibrationResult: Error reading file content", ClassName);
                _factoryCalibrationResult = null;
                return;
            }
            
            _factoryCalibrationResult = ConductivityResultConverter.ToConductivityCalibrationResult(answer);
            if (_factoryCalibrationResult == null)
            {
                Logger.Log(LoggerSeverity.Error, "PROBE", "{0}.ReadFactoryCalibrationResult: Error decoding file content", ClassName);
                return;
            }
            
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.ReadFactoryCalibrationResult OK", ClassName);
        }

        /// <summary>
        /// History is added and saved only after the calibration file was encoded and written. The
        /// return value reflects only that calibration write, because the result of
        /// SaveCalibrationHistory is not checked.
        /// </summary>
        public override bool SaveCurrentCalibrationResult(bool updateCalibrationHistory)
        {
            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.SaveCurrentCalibrationResult", ClassName);
            var file = CurrentConductivityCalibrationResult.ToUshortArray();
            if (file == null)
            {
                Logger.Log(LoggerSeverity.Error, "PROBE", "{0}.SaveCurrentCalibrationResult: Error in encoding file", ClassName);
                return false;
            }

            if (!CommunicationHelper.WriteIntellicalFile(TransactionManager, FileNumber.CurrentCalibrationResult, file))
            {
                Logger.Log(LoggerSeverity.Error, "PROBE", "{0}.SaveCurrentCalibrationResult: Error in writing file", ClassName);
                return false;
            }

            if (updateCalibrationHistory)
            {
                // The entry is added in memory before the history file is written, so it stays in
                // CalibrationHistory even when that write fails.
                CalibrationHistory.Add(CurrentConductivityCalibrationResult);
                SaveCalibrationHistory();
            }
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.SaveCurrentCalibrationResult OK", ClassName);
            return true;
        }

        /// <summary>
        /// The existing history, initially the one from the constructor, is replaced only when the
        /// file is both read and decoded. A read failure returns without logging.
        /// </summary>
        protected override void ReadCalibrationHistory()
        {
            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.ReadCalibrationHistory entering", ClassName);


            var answer = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.CalibrationHistory);
            if (answer == null)
                return;

            var history = ConductivityResultConverter.ToConductivityCalibrationHistory(answer);
            if (history == null)
            {
                Logger.Log(LoggerSeverity.Error, "PROBE", "{0}.ReadCalibrationHistory KO", ClassName);
                return;
            }
            CalibrationHistory = history;
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.ReadCalibrationHistory OK", ClassName);
            return;
        }

        /// <summary>
        /// True only when the file is read and decoded. A read failure leaves
        /// SpecificProbeDefinition unchanged.
        /// </summary>
        protected override bool ReadSpecificProbeDefinitionFile()
        {
            var answer = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.SpecificProbeDefinition);
            if (answer == null)
                return false;

            SpecificProbeDefinition = ConductivityResultConverter.ToConductivitySpecificProbeDefinition(answer);
            return SpecificProbeDefinition != null;
        }

        public override void UseCurrentCalibrationResult()
        {
            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.UseCurrentCalibrationResult", ClassName);
            // The converter gets this object itself. A later SetCurrentCalibrationResult replaces
            // the property but not the converter's value until this method is called again.
            _magnitudeConverter.CalibrationValue = CurrentConductivityCalibrationResult;
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.UseCurrentCalibrationResult: OK", ClassName);
        }

        public override void UseFactoryCalibrationResult()
        {
            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.UseFactoryCalibrationResult", ClassName);
            // The hard-coded result is stored in the field, so later calls reuse it instead of
            // creating new values.
            if (_factoryCalibrationResult == null)
            {
                Logger.Log(LoggerSeverity.Error, "PROBE", "{0}.UseFactoryCalibrationResult: Use hard-coded values", ClassName);
                _factoryCalibrationResult = ConductivityIntellicalCalibrationResult.CreateWithHardCodedValues();
            }
            _magnitudeConverter.CalibrationValue = _factoryCalibrationResult;
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.UseFactoryCalibrationResult: OK", ClassName);
        }

        /// <summary>
        /// Returns false when encoding yields null or the file write fails.
        /// </summary>
        private bool SaveCalibrationHistory()
        {
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.SaveCalibrationHistory", ClassName);
            var fileContent = CalibrationHistory.ToUshortArray();
            if (fileContent == null)
                return false;

            if (!CommunicationHelper.WriteIntellicalFile(TransactionManager, FileNumber.CalibrationHistory, fileContent))
            {
                return false;
            }
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.SaveCalibrationHistory: OK", ClassName);
            return true;
        }
        #endregion // Public (instance) Methods

        public override double CalculateCompensatedMeasurement(double measurement, Celsius temperature)
        {
            // Uses the same converter as live readings, so it applies whichever compensation and
            // calibration are selected at the time of the call.
            return _magnitudeConverter.CalculateCompensatedMeasurement(measurement, temperature);
        }

        public override double CalculateDecompensatedMeasurement(double measurement, Celsius temperature)
        {
            return _magnitudeConverter.CalculateDecompensatedMeasurement(measurement, temperature);
        }


        public override void Disconnect()
        {
            // Same steps as the lost-answer path in the measurement callback: queue removal of the
            // background read, then raise the disconnected event.
            TransactionManager.RemoveBackgroundTransaction(_measurementTransaction);
            OnDisconnected();
        }


    }
}
