/*
 * Drives a pH Intellical probe over Modbus. It loads calibration data from the probe's files with
 * fallbacks, polls potential and temperature in the background, and turns each potential into a
 * temperature-compensated pH through _magnitudeConverter. The converter's calibration is the state
 * every reading depends on; ReadCurrentCalibrationResult, UseCurrentCalibrationResult and
 * UseFactoryCalibrationResult set it. Saving a calibration writes the current-result file and, on
 * request, appends the result to CalibrationHistory and rewrites the history file.
 * SaveLegacyParameters pushes the name, manual temperature and pH iso back to the probe's files.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Measurement
{
    /// <summary>
    /// pH Intellical probe class.
    /// </summary>
    public class pHIntellical : Intellical
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        internal pHIntellical(Modbus.IModbusTransactionManager manager, ProbeDefinition probeDef)
            : base(manager, probeDef)
        {
            // Starts with a placeholder calibration result and an empty history so both are
            // non-null before any file is read; the converter is given no calibration here.
            Logger.Log(LoggerSeverity.Debug, Header, "CTOR");
            CurrentpHCalibrationResult = new pHIntellicalCalibrationResult();
            CalibrationHistory = new pHCalibrationHistory();
            _magnitudeConverter = new pHMagnitudeConverter();
        }
        #endregion

        internal override bool Initialize()
        {
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.Initialize", Header);

            var result = base.Initialize();

            if (result)
            {
                // Caches the definition's manual temperature, which replaces any reading below
                // -50. SpecificProbeDefinition must be non-null here or this line throws.
                LegacyManualTemperature = SpecificProbeDefinition.ManualTemperatureValue;
                Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.Initialize OK", Header);
            }
            else
            {
                Logger.Log(LoggerSeverity.Error, "PROBE", "{0}.Initialize KO", Header);
            }

            return result;
        }

        #region Private members
        private const string Header = "Intellical<pH>";
        private readonly pHMagnitudeConverter _magnitudeConverter;
        private Modbus.ModbusTransaction _measurementTransaction;
        /// <summary>
        /// Null until ReadFactoryCalibrationResult decodes the factory file, and null again when it
        /// fails to read it; UseFactoryCalibrationResult then fills it with hard-coded values.
        /// </summary>
        private pHIntellicalCalibrationResult _factoryCalibrationResult;
        /// <summary>
        /// A single instance is reused for every reading, so subscribers get the same object each
        /// time and it is overwritten by the next callback.
        /// </summary>
        private readonly Modbus.IntellicalMeasurementEventArgs _measArgs = new Modbus.IntellicalMeasurementEventArgs();
        #endregion

        private pHIntellicalCalibrationResult CurrentpHCalibrationResult
        {
            // This is an explicit cast over the base property, so if any other result type is
            // stored there the getter throws InvalidCastException.
            get { return (pHIntellicalCalibrationResult)CurrentCalibrationResult; }
            set { CurrentCalibrationResult = value; }
        }

        public override void SetCurrentCalibrationResult(IntellicalCalibrationResult currentCalibrationResult)
        {
            // Only stores the result; readings keep the converter's old calibration until
            // UseCurrentCalibrationResult is called.
            CurrentpHCalibrationResult = (pHIntellicalCalibrationResult)currentCalibrationResult;
        }

        public pHCalibrationHistory CalibrationHistory { get; private set; }
        public pHSpecificProbeDefinition SpecificProbeDefinition { get; set; }

        #region Measurement API
        public override void StartMeasurement()
        {
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.StartMeasurement", Header);
            // Polls 6 registers from address 19. Offset 0 is the electrode potential, offset 2 a
            // seconds fraction turned into truncated milliseconds, and offset 4 the temperature. A
            // missing or wrong-length answer unregisters the poll and signals a disconnect.
            _measurementTransaction = new Modbus.ReadHoldingRegistersTransaction(19, 6, answer =>
            {
                if (answer == null || answer.Length != 6)
                {
                    TransactionManager.RemoveBackgroundTransaction(_measurementTransaction);
                    OnDisconnected();
                    return;
                }

                _measArgs.SecondaryMagnitude = new Voltage(DataConverter.ToFloatRegister(answer, 0));
                // The range check applies to the raw potential, not the computed pH; with no
                // watcher the flag keeps its previous value.
                if (MeasureWatcher != null)
                {
                    _measArgs.MeasureOutOfRange = MeasureWatcher.IsOutOfRange(((Magnitude)_measArgs.SecondaryMagnitude).Value);
                }

                float fracSeconds = DataConverter.ToFloatRegister(answer, 2);
                _measArgs.IntellicalClockTickCount = (int)(1000 * fracSeconds);

                _measArgs.Temperature = new Celsius(DataConverter.ToFloatRegister(answer, 4));
                // A temperature below -50 is replaced by the cached manual temperature, so -99
                // becomes LegacyManualTemperature. The substituted value is the one range-checked
                // and used for compensation.
                if (((Magnitude)_measArgs.Temperature).Value < -50)
                {
                    _measArgs.Temperature = new Celsius(LegacyManualTemperature);
                }

                if (TemperatureWatcher != null)
                {
                    _measArgs.TemperatureOutOfRange = TemperatureWatcher.IsOutOfRange(((Magnitude)_measArgs.Temperature).Value);
                }

                // Compensation uses whatever calibration the converter holds at this moment.
                double value = _magnitudeConverter.CalculateCompensatedMeasurement(((Magnitude)_measArgs.SecondaryMagnitude).Value, _measArgs.Temperature);

                _measArgs.MainMagnitude = new pH(value);

                OnMeasurementReceived(_measArgs);
            });
            TransactionManager.AddBackgroundTransaction(_measurementTransaction);
        }

        public override void StopMeasurement()
        {
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.StopMeasurement", Header);
            TransactionManager.RemoveBackgroundTransaction(_measurementTransaction);
        }
        #endregion

        #region File read / write

        protected override void ReadCurrentCalibrationResult()
        {
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.ReadCurrentCalibrationResult", Header);

            // Falls back from the current file to the factory file and then to hard-coded values,
            // both when a file can't be read and when it can't be decoded.
            var fileContent = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.CurrentCalibrationResult);
            if (fileContent == null)
            {
                Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.ReadCurrentCalibrationResult: Error reading current cal-> Read factory cal.", Header);

                fileContent = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.FactoryCalibrationResult);
                if (fileContent == null)
                {
                    Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.ReadCurrentCalibrationResult: Error reading factory cal-> Use hard coded values.", Header);
                    // Returning here skips the converter update at the end of the method, so on
                    // every hard-coded path the converter keeps its previous calibration.
                    CurrentpHCalibrationResult = pHIntellicalCalibrationResult.CreateWithHardCodedValues();
                    return;
                }
            }

            CurrentpHCalibrationResult = pHResultConverter.TopHCalibrationResult(fileContent);

            if (CurrentpHCalibrationResult == null)
            {
                Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.ReadCurrentCalibrationResult: Error decoding current cal result-> Read factory cal.", Header);

                fileContent = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.FactoryCalibrationResult);
                if (fileContent == null)
                {
                    Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.ReadCurrentCalibrationResult: Error reading factory cal-> Use hard coded values.", Header);
                    CurrentpHCalibrationResult = pHIntellicalCalibrationResult.CreateWithHardCodedValues();
                    return;
                }

                CurrentpHCalibrationResult = pHResultConverter.TopHCalibrationResult(fileContent);

                if (CurrentpHCalibrationResult == null)
                {
                    Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.ReadCurrentCalibrationResult: Error decoding factory cal result-> Use hard coded values.", Header);
                    CurrentpHCalibrationResult = pHIntellicalCalibrationResult.CreateWithHardCodedValues();
                    return;
                }
            }
            // Reached only with a decoded current or factory result.
            _magnitudeConverter.CalibrationValue = CurrentpHCalibrationResult;
            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.ReadCurrentCalibrationResult OK", Header);

        }

        public override bool SaveCurrentCalibrationResult(bool updateCalibrationHistory)
        {
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.SaveCurrentCalibrationResult", Header);
            // Encodes whatever result CurrentCalibrationResult holds, whether it came from a file,
            // a hard-coded fallback or SetCurrentCalibrationResult.
            var fileContent = CurrentpHCalibrationResult.ToUshortArray();

            if (fileContent == null)
            {
                Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.SaveCurrentCalibrationResult: Error in encoding file", Header);
                return false;
            }

            var result = CommunicationHelper.WriteIntellicalFile(TransactionManager, FileNumber.CurrentCalibrationResult, fileContent);

            if (!result)
            {
                Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.SaveCurrentCalibrationResult: Error in writing file", Header);
                return false;
            }
            else
            {
                // History is changed only after the current file has been written. The return
                // value reflects that write alone, since SaveCalibrationHistory's result is not
                // checked.
                if (updateCalibrationHistory)
                {
                    // Appends the result in memory first, then rewrites the whole history file
                    // from the in-memory list.
                    CalibrationHistory.Add(CurrentpHCalibrationResult);
                    SaveCalibrationHistory();

                }
            }
            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.SaveCurrentCalibrationResult OK", Header);
            return true;
        }

        protected override void ReadCalibrationHistory()
        {
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.ReadCalibrationHistory", Header);

            var fileContent = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.CalibrationHistory);

            // A missing file returns without logging and leaves the existing history in place,
            // which is the constructor's empty one if nothing was read before.
            if (fileContent == null)
            {
                return;
            }

            var calHistory = pHResultConverter.TopHCalibrationHistory(fileContent);
            if (calHistory == null)
            {
                Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.ReadCalibrationHistory KO", Header);
                return;
            }

            // Replaces the history only when decoding succeeds; a decode failure is logged and
            // keeps the old history.
            CalibrationHistory = calHistory;

            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.ReadCalibrationHistory OK", Header);
        }

        protected override bool ReadSpecificProbeDefinitionFile()
        {
            var fileContent = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.SpecificProbeDefinition);
            if (fileContent == null)
            {
                return false;
            }

            SpecificProbeDefinition = pHResultConverter.TopHSpecificProbeDefinition(fileContent);

            if (SpecificProbeDefinition == null)
            {
                return false;
            }

            return true;
        }

        protected override void ReadFactoryCalibrationResult()
        {
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.ReadFactoryCalibrationResult", Header);

            var fileContent = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.FactoryCalibrationResult);
            if (fileContent == null)
            {
                Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.ReadFactoryCalibrationResult: Error reading file content", Header);
                _factoryCalibrationResult = null;
                return;
            }

            // A decode failure leaves the field null after logging, so a later
            // UseFactoryCalibrationResult falls back to hard-coded values.
            _factoryCalibrationResult = pHResultConverter.TopHCalibrationResult(fileContent);

            if (_factoryCalibrationResult == null)
            {
                Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.ReadFactoryCalibrationResult: Error decoding file content", Header);
                return;
            }

            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.ReadFactoryCalibrationResult OK", Header);
        }

        public override void UseCurrentCalibrationResult()
        {
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.UseCurrentCalibrationResult", Header);

            _magnitudeConverter.CalibrationValue = CurrentpHCalibrationResult;

            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.UseCurrentCalibrationResult OK", Header);
        }

        public override void UseFactoryCalibrationResult()
        {
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.UseFactoryCalibrationResult", Header);
            // The hard-coded values are cached in the field, so later calls reuse them until
            // ReadFactoryCalibrationResult runs again.
            if (_factoryCalibrationResult == null)
            {
                Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.UseFactoryCalibrationResult: Use hard-coded values", Header);
                _factoryCalibrationResult = pHIntellicalCalibrationResult.CreateWithHardCodedValues();
            }

            _magnitudeConverter.CalibrationValue = _factoryCalibrationResult;
            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.UseFactoryCalibrationResult OK", Header);
        }

        private bool SaveCalibrationHistory()
        {
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.SaveCalibrationHistory entering", Header);

            // Returns false without logging when encoding or the write fails; only success is
            // logged.
            var fileContent = CalibrationHistory.ToUshortArray();

            if (fileContent == null)
            {
                return false;
            }

            var result = CommunicationHelper.WriteIntellicalFile(TransactionManager, FileNumber.CalibrationHistory, fileContent);

            if (!result)
            {
                return false;
            }

            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.SaveCalibrationHistory OK", Header);

            return true;
        }
        #endregion

        #region Compensation

        public override double CalculateCompensatedMeasurement(double potential, Celsius temperature)
        {
            // Both conversions delegate to the converter, so they use its current calibration,
            // which may be the factory one rather than CurrentCalibrationResult.
            return _magnitudeConverter.CalculateCompensatedMeasurement(potential, temperature);
        }

        public override double CalculateDecompensatedMeasurement(double pHSample, Celsius temperature)
        {
            return _magnitudeConverter.CalculateDecompensatedMeasurement(pHSample, temperature);
        }

        #endregion

        #region Calibration

        public double GetLegacyParameters()
        {
            // Returns pH iso from the current result, even when the factory calibration is the one
            // applied to readings.
            return CurrentpHCalibrationResult.pHIso;
        }

        public void SaveLegacyParameters(string nameId, double manualTemperature, double pHiso)
        {
            // Updates memory first, then writes the current calibration (without touching
            // history), the probe definition and the specific definition, in that order; none of
            // the write results reach the caller.
            ProbeDefinition.ProbeName = nameId;
            SpecificProbeDefinition.ManualTemperatureValue = (float)manualTemperature;
            CurrentpHCalibrationResult.pHIso = (float)pHiso;
            // Keeps the substitute temperature used by StartMeasurement in step with the value
            // saved to the definition.
            LegacyManualTemperature = (float)manualTemperature;

            CurrentpHCalibrationResult.pHIso = (float)pHiso;
            SaveCurrentCalibrationResult(false);
            SaveProbeDefinition();

            SaveSpecificProbeDefinition(SpecificProbeDefinition.ToUshortArray());
        }
        #endregion

        public override void Disconnect()
        {
            // Stops polling before raising the disconnect event, the same pair of steps the
            // measurement callback takes on a bad answer.
            TransactionManager.RemoveBackgroundTransaction(_measurementTransaction);
            OnDisconnected();
        }
    }
}
