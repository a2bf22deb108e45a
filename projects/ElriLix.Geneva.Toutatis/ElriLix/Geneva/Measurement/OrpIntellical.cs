/*
 * Drives an Intellical ORP probe over Modbus. StartMeasurement queues a background read of six
 * holding registers, and its callback decodes the sample, clock and temperature, then raises a
 * measurement event. The calibration methods read, decode, save and select calibration results.
 * The chosen result becomes active only once it is assigned to
 * _magnitudeConverter.CalibrationValue, which converts every later sample. Reading the current
 * result falls back from the current file to the factory file and then to hard-coded values.
 * Saving can also append to the calibration history and rewrite the history file.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Modbus;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Measurement
{
    /// <summary>
    /// Manage the Intellical probe for ORP measurements.
    /// </summary>
    public class OrpIntellical : Intellical
    {
        /// <summary>
        /// Log prefix for every message from this class, also returned by ToString.
        /// </summary>
        private const string Header = "Intellical<ORP>";

        /// <summary>
        /// Gets or sets the calibration history.
        /// </summary>
        public OrpCalibrationHistory CalibrationHistory { get; set; }

        /// <summary>
        /// The specific probe definition of this probe.
        /// </summary>
        public OrpSpecificProbeDefinition SpecificProbeDefinition { get; set; }

        /// <summary>
        /// The background read queued by StartMeasurement, kept so that StopMeasurement, Disconnect
        /// and the read's own callback can remove it from the transaction manager.
        /// </summary>
        private ModbusTransaction _measurementTransaction;
        /// <summary>
        /// Null until ReadFactoryCalibrationResult decodes the factory file, and reset to null when
        /// that read fails; UseFactoryCalibrationResult replaces a null with hard-coded values.
        /// </summary>
        private OrpIntellicalCalibrationResult _factoryCalibrationResult;

        /// <summary>
        /// Its CalibrationValue is the calibration applied to each sample, so whichever result was
        /// last assigned to it governs the readings.
        /// </summary>
        private readonly ORPMagnitudeConverter _magnitudeConverter = new ORPMagnitudeConverter();
        /// <summary>
        /// One event-args object is reused for every answer, so a handler that keeps it will see
        /// its fields overwritten by the next measurement.
        /// </summary>
        private readonly IntellicalMeasurementEventArgs _measArgs = new IntellicalMeasurementEventArgs();

        internal OrpIntellical(IModbusTransactionManager manager, ProbeDefinition probeDef)
            : base(manager, probeDef)
        {
            Logger.Log(LoggerSeverity.Debug, Header, "CTOR");
            // A default result is stored through the base CurrentCalibrationResult, but the
            // converter's CalibrationValue is not assigned here.
            CurrentOrpCalibrationResult = new OrpIntellicalCalibrationResult();
            CalibrationHistory = new OrpCalibrationHistory();
        }

        #region Base class members

        internal override bool Initialize()
        {
            Logger.Log(LoggerSeverity.Debug, String.Format(CultureInfo.InvariantCulture, "{0}.Initialize entering", Header), "PROBE");

            // The manual temperature is copied only after base initialization succeeds;
            // SpecificProbeDefinition must be non-null by then, or the next line throws.
            var initialized = base.Initialize();
            if (initialized)
            {
                LegacyManualTemperature = SpecificProbeDefinition.ManualTemperatureValue;
                Logger.Log(LoggerSeverity.Debug, String.Format(CultureInfo.InvariantCulture, "{0}.Initialize OK", Header), "PROBE");
            }
            else
                Logger.Log(LoggerSeverity.Error, String.Format(CultureInfo.InvariantCulture, "{0}.Initialize KO", Header), "PROBE");

            return initialized;
        }

        /// <summary>
        /// Gets and sets the currently used calibration result as an OrpIntellicalCalibrationResult.
        /// </summary>
        private OrpIntellicalCalibrationResult CurrentOrpCalibrationResult
        {
            get
            {
                // The base property must hold an OrpIntellicalCalibrationResult or null, otherwise
                // this cast throws InvalidCastException.
                return (OrpIntellicalCalibrationResult) CurrentCalibrationResult;
            }

            set
            {
                CurrentCalibrationResult = value;
            }
        }

        /// <summary>
        /// Start the measurement process by sending the measurement transaction in background.
        /// Notice how the code subscribes to the transaction's answer. If the answer is not
        /// received (because of disconnection or anything else), the transaction is removed
        /// from the queue.
        /// </summary>
        public override void StartMeasurement()
        {
            // Each call builds a new transaction and overwrites the field, so StopMeasurement and
            // Disconnect remove only the most recent one.
            Logger.Log(LoggerSeverity.Debug, String.Format(CultureInfo.InvariantCulture, "{0}.StartMeasurement entering", Header), "PROBE");

            // Reads six holding registers starting at address 19; the callback decodes floats at
            // indices 0 (the sample), 2 (the clock) and 4 (the temperature).
            _measurementTransaction = new ReadHoldingRegistersTransaction(19, 6, answer =>
                {
                    // A null or wrong-sized answer is treated as a lost connection: the
                    // transaction removes itself from the background queue, disconnection is
                    // raised and no measurement event fires.
                    if ((null == answer) || (6 != answer.Length))
                    {
                        // Connection is closed or lost, no answer
                        TransactionManager.RemoveBackgroundTransaction(_measurementTransaction);
                        OnDisconnected();
                        return;
                    }

                    // Extract the tick count from the ISO
                    var clock = DataConverter.ToFloatRegister(answer, 2);

                    // Converts seconds to milliseconds and truncates with the int cast; for
                    // example, 12.3456 s gives 12345.
                    _measArgs.IntellicalClockTickCount = (int)(1000 * clock); // From second to millisecond          

                    // Read the temperature and process it
                    _measArgs.Temperature = new Celsius(DataConverter.ToFloatRegister(answer, 4));
                    // The substitution happens before the range check, so TemperatureWatcher tests
                    // the manual value. When a watcher is null, its out-of-range flag is not
                    // updated and keeps the previous answer's value, because _measArgs is reused.
                    if (_measArgs.Temperature.Value < -50) // Handle PT1000 = out of range in legacy sensor IQSC Command, 0xFFFF = -50.25°C
                    {
                        // Overwrite with manual temperature value
                        _measArgs.Temperature = new Celsius(LegacyManualTemperature);
                    }

                    // Set the OOR state.
                    if (null != TemperatureWatcher)
                        _measArgs.TemperatureOutOfRange = TemperatureWatcher.IsOutOfRange(_measArgs.Temperature.Value);

                    // Read magnitude and process them
                    var valueInVolt = _magnitudeConverter.CalculateCompensatedMeasurement(DataConverter.ToFloatRegister(answer, 0));
                    // The converter applies the active calibration to the sample, while the
                    // MeasureWatcher check uses the raw register value rather than this
                    // compensated voltage.
                    _measArgs.MainMagnitude = new Voltage(valueInVolt);                                    

                    // Set the OOR state.
                    if (null != MeasureWatcher)
                        _measArgs.MeasureOutOfRange = MeasureWatcher.IsOutOfRange(DataConverter.ToFloatRegister(answer, 0));

                    // ORP has a single magnitude, so the secondary magnitude repeats the main one.
                    _measArgs.SecondaryMagnitude = _measArgs.MainMagnitude;

                    // Raised only after every field has been set for this answer.
                    OnMeasurementReceived(_measArgs);
                });

            TransactionManager.AddBackgroundTransaction(_measurementTransaction);
        }

        public override void StopMeasurement()
        {
            Logger.Log(LoggerSeverity.Debug, String.Format(CultureInfo.InvariantCulture, "{0}.StopMeasurement entering", Header), "PROBE");
            TransactionManager.RemoveBackgroundTransaction(_measurementTransaction);
        }

        /// <summary>
        /// Falls back from the current-result file to the factory file and then to hard-coded
        /// values, whether a read returns null or decoding fails. The early returns that use
        /// hard-coded values skip the converter assignment at the end, so the converter keeps its
        /// earlier calibration until UseCurrentCalibrationResult is called.
        /// </summary>
        protected override void ReadCurrentCalibrationResult()
        {
            Logger.Log(LoggerSeverity.Debug, String.Format(CultureInfo.InvariantCulture, "{0}.ReadCurrentCalibrationResult entering", Header), "PROBE");
            var ret = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.CurrentCalibrationResult);
            if (null == ret)
            {
                Logger.Log(LoggerSeverity.Warning, String.Format(CultureInfo.InvariantCulture, "{0}.ReadCurrentCalibrationResult - Error reading current cal.: Read factory cal.", Header), "PROBE");
                ret = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.FactoryCalibrationResult);
                if (null == ret)
                {
                    Logger.Log(LoggerSeverity.Warning, String.Format(CultureInfo.InvariantCulture, "{0}.ReadCurrentCalibrationResult - Error reading factory cal: Use hard coded values.", Header), "PROBE");
                    CurrentOrpCalibrationResult = OrpIntellicalCalibrationResult.CreateWithHardCodedValues();
                    return;
                }
            }

            // A decoding failure leaves the current result null, which starts the second fallback
            // chain below.
            CurrentOrpCalibrationResult = OrpResultConverter.ToOrpCalibrationResult(ret);

            if (null == CurrentOrpCalibrationResult)
            {
                Logger.Log(LoggerSeverity.Warning, String.Format(CultureInfo.InvariantCulture, "{0}.ReadCurrentCalibrationResult - Error decoding current cal result: Read factory cal.", Header), "PROBE");
                ret = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.FactoryCalibrationResult);
                if (null == ret)
                {
                    Logger.Log(LoggerSeverity.Warning, String.Format(CultureInfo.InvariantCulture, "{0}.ReadCurrentCalibrationResult - Error reading factory cal: Use hard coded values.", Header), "PROBE");
                    CurrentOrpCalibrationResult = OrpIntellicalCalibrationResult.CreateWithHardCodedValues();
                    return;
                }

                CurrentOrpCalibrationResult = OrpResultConverter.ToOrpCalibrationResult(ret);
                if (null == CurrentOrpCalibrationResult)
                {
                    Logger.Log(LoggerSeverity.Warning, String.Format(CultureInfo.InvariantCulture, "{0}.ReadCurrentCalibrationResult - Error decoding factory cal result: Use hard coded values.", Header), "PROBE");
                    CurrentOrpCalibrationResult = OrpIntellicalCalibrationResult.CreateWithHardCodedValues();
                    return;
                }
            }

            // Reached only with a result decoded from either the current file or the factory file.
            _magnitudeConverter.CalibrationValue = CurrentOrpCalibrationResult;
            Logger.Log(LoggerSeverity.Information, String.Format(CultureInfo.InvariantCulture, "{0}.ReadCurrentCalibrationResult OK", Header), "PROBE");
        }

        /// <summary>
        /// Writes the current result first. The history is appended and rewritten only when that
        /// write succeeds and updateCalibrationHistory is true. The return value reflects only the
        /// current-result write, because the result of SaveCalibrationHistory is ignored.
        /// </summary>
        public override bool SaveCurrentCalibrationResult(bool updateCalibrationHistory)
        {
            Logger.Log(LoggerSeverity.Debug, String.Format(CultureInfo.InvariantCulture, "{0}.SaveCurrentCalibrationResult entering", Header), "PROBE");

            var data = CurrentOrpCalibrationResult.ToUshortArray();
            if (null == data)
            {
                Logger.Log(LoggerSeverity.Warning, String.Format(CultureInfo.InvariantCulture, "{0}.SaveCurrentCalibrationResult - error in encoding file", Header), "PROBE");
                return false;
            }

            if (!CommunicationHelper.WriteIntellicalFile(TransactionManager, FileNumber.CurrentCalibrationResult, data))
            {
                Logger.Log(LoggerSeverity.Warning, String.Format(CultureInfo.InvariantCulture, "{0}.SaveCurrentCalibrationResult - error in writing file", Header), "PROBE");
                return false;
            }

            if (updateCalibrationHistory)
            {
                // The history in memory changes before its file is written, so it keeps the new
                // entry even if that write fails.
                CalibrationHistory.Add(CurrentOrpCalibrationResult);
                SaveCalibrationHistory();
            }

            Logger.Log(LoggerSeverity.Information, String.Format(CultureInfo.InvariantCulture, "{0}.SaveCurrentCalibrationResult OK", Header), "PROBE");
            return true;
        }

        /// <summary>
        /// On a read or decode failure, the history object already held (the one created in the
        /// constructor, if none has been read) is kept; on success it is replaced as a whole.
        /// </summary>
        protected override void ReadCalibrationHistory()
        {
            Logger.Log(LoggerSeverity.Debug, String.Format(CultureInfo.InvariantCulture, "{0}.ReadCalibrationHistory entering", Header), "PROBE");
            var ret = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.CalibrationHistory);
            if (null == ret) return;

            var calibrationHistory = OrpResultConverter.ToORPCalibrationHistory(ret);
            if (null == calibrationHistory)
            {
                Logger.Log(LoggerSeverity.Warning, String.Format(CultureInfo.InvariantCulture, "{0}.ReadCalibrationHistory KO", Header), "PROBE");
                return;
            }

            CalibrationHistory = calibrationHistory;
            Logger.Log(LoggerSeverity.Information, String.Format(CultureInfo.InvariantCulture, "{0}.ReadCalibrationHistory OK", Header), "PROBE");
        }

        /// <summary>
        /// Returns false when the file cannot be read or decoded; after a decode failure,
        /// SpecificProbeDefinition is left null.
        /// </summary>
        protected override bool ReadSpecificProbeDefinitionFile()
        {
            var ret = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.SpecificProbeDefinition);
            if (null == ret) return false;

            SpecificProbeDefinition = OrpResultConverter.ToORPSpecificProbeDefinition(ret);
            if (null == SpecificProbeDefinition) return false;

            return true;
        }

        /// <summary>
        /// Any failure leaves _factoryCalibrationResult null, because the decode result is assigned
        /// even when it is null.
        /// </summary>
        protected override void ReadFactoryCalibrationResult()
        {
            Logger.Log(LoggerSeverity.Debug, String.Format(CultureInfo.InvariantCulture, "{0}.ReadFactoryCalibrationResult entering", Header), "PROBE");
            var ret = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.FactoryCalibrationResult);
            if (null == ret)
            {
                Logger.Log(LoggerSeverity.Warning, String.Format(CultureInfo.InvariantCulture, "{0}.ReadFactoryCalibrationResult error reading file content", Header), "PROBE");
                _factoryCalibrationResult = null;
                return;
            }

            _factoryCalibrationResult = OrpResultConverter.ToOrpCalibrationResult(ret);
            if (null == _factoryCalibrationResult)
            {
                Logger.Log(LoggerSeverity.Warning, String.Format(CultureInfo.InvariantCulture, "{0}.ReadFactoryCalibrationResult error decoding file content", Header), "PROBE");
                return;
            }

            Logger.Log(LoggerSeverity.Information, String.Format(CultureInfo.InvariantCulture, "{0}.ReadFactoryCalibrationResult OK", Header), "PROBE");
        }

        public override void UseCurrentCalibrationResult()
        {
            Logger.Log(LoggerSeverity.Debug, String.Format(CultureInfo.InvariantCulture, "{0}.UseCurrentCalibrationResult entering", Header), "PROBE");
            // Activates whatever the current result holds, including a hard-coded fallback or the
            // default set in the constructor.
            _magnitudeConverter.CalibrationValue = CurrentOrpCalibrationResult;
            Logger.Log(LoggerSeverity.Information, String.Format(CultureInfo.InvariantCulture, "{0}.UseCurrentCalibrationResult OK", Header), "PROBE");
        }

        public override void UseFactoryCalibrationResult()
        {
            Logger.Log(LoggerSeverity.Debug, String.Format(CultureInfo.InvariantCulture, "{0}.UseFactoryCalibrationResult entering", Header), "PROBE");
            // The hard-coded values are cached in the field, so later calls reuse the same object
            // instead of building a new one.
            if (null == _factoryCalibrationResult)
            {
                Logger.Log(LoggerSeverity.Warning, String.Format(CultureInfo.InvariantCulture, "{0}.UseFactoryCalibrationResult: Use hard-coded values", Header), "PROBE");
                _factoryCalibrationResult = OrpIntellicalCalibrationResult.CreateWithHardCodedValues();
            }
            _magnitudeConverter.CalibrationValue = _factoryCalibrationResult;
            Logger.Log(LoggerSeverity.Information, String.Format(CultureInfo.InvariantCulture, "{0}.UseFactoryCalibrationResult OK", Header), "PROBE");
        }
        #endregion

        /// <summary>
        /// Returns false on an encoding or write failure without logging it; only success is
        /// logged.
        /// </summary>
        private bool SaveCalibrationHistory()
        {
            Logger.Log(LoggerSeverity.Debug, String.Format(CultureInfo.InvariantCulture, "{0}.SaveCalibrationHistory entering", Header), "PROBE");
            var data = CalibrationHistory.ToUshortArray();
            if (null == data) return false;
            if (!CommunicationHelper.WriteIntellicalFile(TransactionManager, FileNumber.CalibrationHistory, data)) return false;
            Logger.Log(LoggerSeverity.Information, String.Format(CultureInfo.InvariantCulture, "{0}.SaveCalibrationHistory OK", Header), "PROBE");
            return true;
        }

        /// <summary>
        /// Calculate compensated measurement value from ORP sample.
        /// </summary>
        /// <param name="potential">ORP sample in mV.</param>
        /// <returns></returns>
        public double CalculateCompensatedMeasurement(double potential)
        {
            // Uses whichever calibration the converter holds at the time of the call.
            return _magnitudeConverter.CalculateCompensatedMeasurement(potential);
        }

        /// <summary>
        /// Unused and unavailable.
        /// </summary>
        /// <param name="potential"></param>
        /// <param name="temperature"></param>
        /// <returns></returns>
        public override double CalculateCompensatedMeasurement(double potential, Celsius temperature)
        {
            // Always returns NaN; for ORP, this temperature-taking overload has no calculation.
            return Double.NaN;
        }

        /// <summary>
        /// Calculate decompensated measurement value from ORP sample.
        /// The temperature is not used.
        /// </summary>
        /// <param name="ORPSample">ORP sample in mV.</param>
        /// <param name="temperature"></param>
        /// <returns></returns>
        public override double CalculateDecompensatedMeasurement(double ORPSample, Celsius temperature)
        {
            // The temperature is not used.
            return _magnitudeConverter.CalculateDecompensatedMeasurement(ORPSample);
        }

        /// ------------------------------------------------------------- ///
        /// -------------------- LEGACY BLOCK BEGIN --------------------- ///
        /// ------------------------------------------------------------- ///
        public void SaveLegacyParameters(string nameId, double manualTemperature)
        {
            // Updates the name and manual temperature in memory first, including
            // LegacyManualTemperature used by the measurement callback, then writes the probe
            // definition and the specific probe definition; the double is narrowed to float.
            ProbeDefinition.ProbeName = nameId;
            SpecificProbeDefinition.ManualTemperatureValue = (float)manualTemperature;
            LegacyManualTemperature = (float)manualTemperature;

            SaveProbeDefinition();
            SaveSpecificProbeDefinition(SpecificProbeDefinition.ToUshortArray());
        }
        /// ------------------------------------------------------------- ///
        /// ------------------- LEGACY BLOCK END ------------------------ ///
        /// ------------------------------------------------------------- ///

        /// <summary>
        /// Disconnect this probe: stop the background measurement and raise the disconnection.
        /// </summary>
        public override void Disconnect()
        {
            // Removes the background read and raises disconnection directly, the same two steps
            // the measurement callback takes when an answer is missing.
            TransactionManager.RemoveBackgroundTransaction(_measurementTransaction);
            OnDisconnected();
        }

        /// <summary>
        /// The string representation of the probe.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Header;
        }
    }
}
