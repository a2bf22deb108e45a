/*
 * Specializes the Intellical probe base class for a probe whose reading is a voltage, compensated
 * by temperature through an ISEMagnitudeConverter. Calibration data moves between the probe's
 * files and this object. The read methods decode files with ISEResultConverter and fall back to
 * factory or hard-coded results. The save methods encode with ToUshortArray and write through
 * CommunicationHelper. Whichever result was last handed to _magnitudeConverter decides how polled
 * readings and the public compensation methods convert voltages. StartMeasurement registers one
 * background Modbus transaction whose callback fills a shared event-args object and raises
 * OnMeasurementReceived, and StopMeasurement and Disconnect take that transaction back out.
 */
using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Modbus;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Measurement
{
    public class ISEIntellical : Intellical
    {
        #region "Private members"
        private const String ClassName = "Intellical<ISE>";
        private ISEMagnitudeConverter _magnitudeConverter;
        private LimitsWatcher _limitsIseWatcher;
        /// <summary>
        /// One instance is reused for every reading the measurement callback raises, so subscribers
        /// receive the same object each time, and any field a reading does not set keeps its
        /// previous value.
        /// </summary>
        private readonly IntellicalMeasurementEventArgs _measArgs = new IntellicalMeasurementEventArgs();
        /// <summary>
        /// Holds only the most recent transaction created by StartMeasurement; StopMeasurement,
        /// Disconnect and the callback's failure path all remove whatever this field points to.
        /// </summary>
        private ModbusTransaction _measurementTransaction;
        private readonly string _className;
        /// <summary>
        /// Stays null when the factory file cannot be read or decoded; UseFactoryCalibrationResult
        /// then replaces it with hard-coded values.
        /// </summary>
        private ISEIntellicalCalibrationResult _factoryCalibrationResult;
        #endregion

        #region "Public members"
        /// <summary>
        /// Typed view over the base class's CurrentCalibrationResult. The getter's explicit cast
        /// throws InvalidCastException if the base holds a result of another type, while null
        /// passes through.
        /// </summary>
        private ISEIntellicalCalibrationResult CurrentISECalibrationResult
        {
            get { return (ISEIntellicalCalibrationResult)CurrentCalibrationResult; }
            set { CurrentCalibrationResult = value; }
        }

        public ISECalibrationHistory CalibrationHistory { get; set; }

        public ISESpecificProbeDefinition SpecificProbeDefinition { get; set; }
        #endregion

        #region "Constructors"
        /// <summary>
        /// The base constructor runs first. Afterwards the current result starts as an empty
        /// ISEIntellicalCalibrationResult and the history as an empty ISECalibrationHistory, until
        /// the read methods replace them.
        /// </summary>
        internal ISEIntellical(IModbusTransactionManager manager, ProbeDefinition probeDef)
            : base(manager, probeDef)
        {
            _className = GetType().Name;
            Logger.Log(LoggerSeverity.Trace, ClassName, @"CTOR");
            
            CurrentISECalibrationResult = new ISEIntellicalCalibrationResult();
            CalibrationHistory = new ISECalibrationHistory();
            _magnitudeConverter = new ISEMagnitudeConverter();
        }
        #endregion

        #region "Private methods"
        /// <summary>
        /// Only the first probe parameter is examined, because the outer loop breaks after one
        /// pass. Within it, the first form sets the limits of _limitsIseWatcher, and the first
        /// measurement located at Temperature sets TemperatureWatcher. With no parameters, forms or
        /// temperature measurement, the matching watcher is left as it was.
        /// </summary>
        protected override void SetMeasurementLimits()
        {
            foreach (var par in ProbeDefinition.Parameters)
            {
                foreach (var form in par.Forms)
                {
                    _limitsIseWatcher = new LimitsWatcher(form.UnderRange, form.OverRange);
                    break;
                }
                foreach (var meas in par.Measurements)
                {
                    //The temperature measurement 
                    if (meas.MeasurementLocation == (uint) MeasurementLocation.Temperature)
                    {
                        TemperatureWatcher = new LimitsWatcher(meas.UnderRange, meas.OverRange);
                        break;
                    }
                }
                break;
            }
        }
        #endregion

        #region "Public methods"
       /// <summary>
        /// Try to save the CurrentCalibrationResult on the probe.
        /// Optionally adds it to the calibration history and saves the history.
        /// </summary>
        /// <returns>True if the calibration result was written, false otherwise</returns>
        public override Boolean SaveCurrentCalibrationResult(bool updateCalibrationHistory)
        {
            Logger.Log(LoggerSeverity.Trace, "PROBE", "{0}.SaveCurrentCalibrationResult", ClassName);

            // An encoding failure returns false before anything is written. A failed write returns
            // false before the history is touched, so the history only grows with results that
            // reached the probe.
            var content = CurrentISECalibrationResult.ToUshortArray();
            if (content == null)
            {
                Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.SaveCurrentCalibrationResult: Error in encoding file",ClassName);
                return false;
            }
            if (!CommunicationHelper.WriteIntellicalFile(TransactionManager, FileNumber.CurrentCalibrationResult, content))
            {
                Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.SaveCurrentCalibrationResult: Error in writing file", ClassName);
                return false;
            }

            // The history is saved right after the add, but SaveCalibrationHistory's result does
            // not change the true returned below.
            if (updateCalibrationHistory)
            {
                CalibrationHistory.Add(CurrentISECalibrationResult);
                SaveCalibrationHistory();
            }

            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.SaveCurrentCalibrationResult: OK", ClassName);
            return true;
        }

        /// <summary>
        /// Starts a measurement in the instrument. The finished measurements are received via OnMeasurementReceived event
        /// </summary>
        public override void StartMeasurement()
        {
            Logger.Log(LoggerSeverity.Trace, "PROBE", "{0}.StartMeasurement", ClassName);
            // Six registers are read. The callback treats them as three floats of two registers
            // each: at offset 0 the voltage, at 2 the clock in seconds, and at 4 the temperature
            // in Celsius.
            _measurementTransaction = new ReadHoldingRegistersTransaction(19, 6, delegate(ushort[] answer)
                                                                               {
                                    // if the Count is 6, everything is OK                  
                                if (answer == null || answer.Length != 6)
                                {
                                    // A null or short answer stops polling and raises the
                                    // disconnect event instead of publishing a reading.
                                    TransactionManager.RemoveBackgroundTransaction(_measurementTransaction);
                                    OnDisconnected();
                                    return;
                                }
                                // The uncompensated voltage goes into SecondaryMagnitude; its
                                // range flag is only refreshed when MeasureWatcher exists.
                                _measArgs.SecondaryMagnitude = new Voltage(DataConverter.ToFloatRegister(answer, 0));
                                if (MeasureWatcher != null)
                                {
                                    _measArgs.MeasureOutOfRange = MeasureWatcher.IsOutOfRange(_measArgs.SecondaryMagnitude.Value);
                                }

                                //Convert seconds in milliseconds
                                float systemTick = DataConverter.ToFloatRegister(answer, 2);
                                // The cast truncates toward zero, so 12.3456 s becomes 12345 ms.
                                _measArgs.IntellicalClockTickCount = (int)(1000 * systemTick);
                                _measArgs.Temperature = new Celsius(DataConverter.ToFloatRegister(answer, 4));
                                //Avoid temperature out of range
                                if (_measArgs.Temperature.Value < -50)
                                {
                                    // Readings below -50 °C are replaced by the manual temperature
                                    // loaded in Initialize or SaveLegacyParameters. That
                                    // replacement is what the range check and the compensation
                                    // below use.
                                    _measArgs.Temperature = new Celsius(LegacyManualTemperature);
                                }
                                if (TemperatureWatcher != null)
                                {
                                    _measArgs.TemperatureOutOfRange = TemperatureWatcher.IsOutOfRange(_measArgs.Temperature.Value);
                                }

                                // Compensation uses the raw register voltage and the possibly
                                // replaced temperature, with whatever calibration value
                                // _magnitudeConverter holds at the moment of the reading.
                                var calValue = _magnitudeConverter.CalculateCompensatedMeasurement(DataConverter.ToFloatRegister(answer, 0), _measArgs.Temperature);
                                _measArgs.MainMagnitude = new Voltage(calValue);

                                //Raise the event to send the measurement
                                OnMeasurementReceived(_measArgs);

                                });
             //Register the transaction on the ModbusManager
            TransactionManager.AddBackgroundTransaction(_measurementTransaction);
        }

        /// <summary>
        /// Stops the current measurement in the instrument
        /// </summary>
        public override void StopMeasurement()
        {
            Logger.Log(LoggerSeverity.Trace, "PROBE", "{0}.StopMeasurement", ClassName);
            // Removes only the transaction in _measurementTransaction, which is the latest one
            // StartMeasurement created.
            TransactionManager.RemoveBackgroundTransaction(_measurementTransaction);
        }

        internal override Boolean Initialize()
        {
            Logger.Log(LoggerSeverity.Trace, "PROBE", "{0}.Initialize", ClassName);
            var retVal = base.Initialize();
            if (retVal)
            {   
                // LegacyManualTemperature is set only when the base initialization succeeds, and
                // it needs SpecificProbeDefinition to be non-null at that point.
                LegacyManualTemperature = SpecificProbeDefinition.ManualTemperatureValue;
                Logger.Log(LoggerSeverity.Trace, "PROBE", "{0}.Initialize: OK", ClassName);
            }
            else
            {
                Logger.Log(LoggerSeverity.Error, "PROBE", "{0}.Initialize: KO", ClassName);
            }
            return retVal;
        }
        protected override void ReadFactoryCalibrationResult()
        {
            Logger.Log(LoggerSeverity.Trace, "PROBE", "{0}.ReadFactoryCalibrationResult", ClassName);
            // A failed read clears any earlier factory result, and a failed decode leaves the
            // field as the null the converter returned. Neither case touches _magnitudeConverter.
            var fileContent = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.FactoryCalibrationResult);

            if (fileContent == null)
            {
                Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.ReadFactoryCalibrationResult: Error reading file content", ClassName);
                _factoryCalibrationResult = null;
                return;
            }
            _factoryCalibrationResult = ISEResultConverter.ToISECalibrationResult(fileContent);
            if (_factoryCalibrationResult == null)
            {
                Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.ReadFactoryCalibrationResult: Error decoding file content", ClassName);
                return;
            }
            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.ReadFactoryCalibrationResult: OK", ClassName);
        }

        /// <summary>
        /// Points the converter at whatever CurrentISECalibrationResult holds, so later conversions
        /// follow the current calibration.
        /// </summary>
        public override void UseCurrentCalibrationResult()
        {
            Logger.Log(LoggerSeverity.Trace, "PROBE", "{0}.UseCurrentCalibrationResult", ClassName);
            
            //Assign the cal. result to the magnitude converter
            _magnitudeConverter.CalibrationValue = CurrentISECalibrationResult;
            
            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.UseCurrentCalibrationResult: OK", ClassName);
        }
        public override void UseFactoryCalibrationResult()
        {
            Logger.Log(LoggerSeverity.Trace, "PROBE", "{0}.UseFactoryCalibrationResult", ClassName);

            // The hard-coded result is cached in _factoryCalibrationResult, so later calls reuse
            // it instead of building a new one.
            if (_factoryCalibrationResult == null)
            {
                Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.UseFactoryCalibrationResult: Use hard-coded values",ClassName);
                _factoryCalibrationResult = ISEIntellicalCalibrationResult.CreateHardCodedCalibrationResult();
            }
            //Assign the cal. result to the magnitude converter
            _magnitudeConverter.CalibrationValue = _factoryCalibrationResult;

            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.UseFactoryCalibrationResult: OK", ClassName);
        }
        /// <summary>
        /// Reads the current calibration result from the probe.
        /// </summary>
        protected override void ReadCurrentCalibrationResult()
        {
            Logger.Log(LoggerSeverity.Trace, "PROBE", "{0}.ReadCurrentCalibrationResult", ClassName);

            //Read the current calibration file
            var fileContent = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.CurrentCalibrationResult);
            // The fallback chain runs from the current file to the factory file to hard-coded
            // values. When the current file cannot be read but the factory file can, the factory
            // content is decoded below as if it were the current result.
            if (fileContent == null)
            {
                Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.ReadCurrentCalibrationResult: Error reading current cal-> Read factory cal.", ClassName);
                //Try to read the factory calibration
                fileContent = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.FactoryCalibrationResult);
                if (fileContent == null)
                {
                    Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.ReadCurrentCalibrationResult: Error reading factory cal-> Use hard coded values.", ClassName);
                    // The hard-coded paths return before the converter assignment at the end, so
                    // only a successfully decoded file reaches _magnitudeConverter in this method.
                    CurrentISECalibrationResult = ISEIntellicalCalibrationResult.CreateHardCodedCalibrationResult();
                    return;
                }
            }
            CurrentISECalibrationResult = ISEResultConverter.ToISECalibrationResult(fileContent);
            // A decode failure rereads the factory file even if the content just decoded was
            // already the factory file; in that case it is read and decoded a second time.
            if (CurrentISECalibrationResult == null)
            {
                Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.ReadCurrentCalibrationResult: Error decoding current cal result-> Read factory cal.", ClassName);
                //Try to read the factory calibration
                fileContent = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.FactoryCalibrationResult);
                if (fileContent == null)
                {
                    Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.ReadCurrentCalibrationResult: Error reading factory cal-> Use hard coded values.", ClassName);
                    CurrentISECalibrationResult = new ISEIntellicalCalibrationResult();
                    CurrentISECalibrationResult = ISEIntellicalCalibrationResult.CreateHardCodedCalibrationResult();
                    return;
                }

                CurrentISECalibrationResult = ISEResultConverter.ToISECalibrationResult(fileContent);
                if(CurrentISECalibrationResult == null)
                {
                    Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.ReadCurrentCalibrationResult: Error decoding factory cal result-> Use hard coded values.", ClassName);
                    CurrentISECalibrationResult = new ISEIntellicalCalibrationResult();
                    CurrentISECalibrationResult = ISEIntellicalCalibrationResult.CreateHardCodedCalibrationResult();
                    return;
                }
            }

            //Assign the cal. result to the magnitude converter
            _magnitudeConverter.CalibrationValue = CurrentISECalibrationResult;

            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.ReadCurrentCalibrationResult: OK", ClassName);
        }

        protected override void ReadCalibrationHistory()
        {
            Logger.Log(LoggerSeverity.Trace, "PROBE", "{0}.ReadCalibrationHistory", ClassName);
            var fileContent = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.CalibrationHistory);

            // A read failure returns silently and keeps the existing history, which is the empty
            // one from the constructor if nothing was read before.
            if (fileContent == null)
                return;

            var newCalCurve = ISEResultConverter.ToISECalibrationHistory(fileContent);
            if (newCalCurve == null)
            {
                Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.ReadCalibrationHistory: KO", ClassName);
                return;
            }

            CalibrationHistory = newCalCurve;

            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.ReadCalibrationHistory: OK", ClassName);
        }
        private Boolean SaveCalibrationHistory()
        {
            Logger.Log(LoggerSeverity.Trace, "PROBE", "{0}.SaveCalibrationHistory", ClassName);
            var content = CalibrationHistory.ToUshortArray();
            // Returns false without logging on an encode or write failure; only success is logged.
            if (content == null)
                return false;
            if (!CommunicationHelper.WriteIntellicalFile(TransactionManager, FileNumber.CalibrationHistory, content))
                return false;
            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.SaveCalibrationHistory: OK", ClassName);
            return true;
        }

        /// <summary>
        /// Reads the specific probe definition file from the probe
        /// </summary>
        /// <returns>True if everything OK,false if an error occurrs</returns>
        protected override Boolean ReadSpecificProbeDefinitionFile()
        {
            var fileContent = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.SpecificProbeDefinition);

            if (fileContent == null)
            {
                return false;
            }
            // The property is assigned before the null check, so a decode failure leaves
            // SpecificProbeDefinition null, while a read failure keeps its previous value.
            SpecificProbeDefinition = ISEResultConverter.ToISESpecificProbeDefinition(fileContent);
            if (SpecificProbeDefinition == null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Both conversion methods delegate to _magnitudeConverter, so they use whichever
        /// calibration result the read or Use methods last assigned to it.
        /// </summary>
        public override double CalculateCompensatedMeasurement(double potential, Celsius temperature)
        {
            return _magnitudeConverter.CalculateCompensatedMeasurement(potential, temperature);
        }
        public override double CalculateDecompensatedMeasurement(double potential, Celsius temperature)
        {
            return _magnitudeConverter.CalculateDecompensatedMeasurement(potential, temperature);
        }
        public void SaveLegacyParameters(string nameId, double manualTemperature)
        {
            //Save the part of the parameters that are saved in the probe definition
            ProbeDefinition.ProbeName = nameId;            
            // The manual temperature is stored both in the specific definition that is written to
            // the probe and in LegacyManualTemperature. The measurement callback uses the latter
            // at once for readings below -50 °C.
            SpecificProbeDefinition.ManualTemperatureValue = (float)(manualTemperature);
            LegacyManualTemperature = (float)manualTemperature;
            // The probe definition is written first, then the encoded specific definition; the
            // outcome of either write is not checked here.
            SaveProbeDefinition();
            SaveSpecificProbeDefinition(SpecificProbeDefinition.ToUshortArray());
        }
        public override void Disconnect()
        {
            // Removes the polling transaction before raising the disconnect event, the same pair
            // of steps the measurement callback takes on a bad answer.
            TransactionManager.RemoveBackgroundTransaction(_measurementTransaction);
            OnDisconnected();
        }
        #endregion
    }
}
