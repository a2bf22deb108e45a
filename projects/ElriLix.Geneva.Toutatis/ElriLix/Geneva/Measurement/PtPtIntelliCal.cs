/*
 * Drives a Pt-Pt Intellical probe over Modbus. After base initialization it puts the probe into
 * its no-imposed-signal mode, and StartMeasurement registers a background register read. That
 * read's callback decodes current or voltage, a clock fraction and temperature, checks them
 * against limits taken from the probe definition, and raises a measurement event. SetWorkingMode
 * writes the mode register and also sets _imposedCurrentMode, which the callback reads to choose
 * between voltage and current, so modes should change through it for readings to decode
 * consistently. Register addresses, mode codes and value limits come from SpecificProbeDefinition,
 * which must be loaded before any setter runs.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Modbus;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Measurement
{
    /// <summary>
    /// Intellical Ptpt probe class.
    /// </summary>
    public class PtPtIntelliCal : Intellical
    {
        #region Constructor
        internal PtPtIntelliCal(IModbusTransactionManager manager, ProbeDefinition probeDef) : base(manager, probeDef)
        {
            Logger.Log(LoggerSeverity.Debug, "PtPtIntelliCAL", "CTOR");
        }
        #endregion

        #region Private members

        private const string ClassName = "PtPtIntellical";
        private ModbusTransaction _measurementTransaction;
        /// <summary>
        /// True when the probe imposes a current; the measurement callback then reports the voltage
        /// it reads instead of the current.
        /// </summary>
        private bool _imposedCurrentMode;
        /// <summary>
        /// Null until SetMeasurementLimits finds measurement location 1; while it is null the
        /// callback skips the current range check.
        /// </summary>
        private LimitsWatcher _currentMeasureWatcher;
        /// <summary>
        /// Null until SetMeasurementLimits finds measurement location 3; while it is null the
        /// callback skips the voltage range check.
        /// </summary>
        private LimitsWatcher _voltageMeasureWatcher;
        /// <summary>
        /// A single instance is reused for every reading, so handlers receive the same object each
        /// time and it is overwritten by the next callback. MeasureOutOfRange keeps its previous
        /// value when the matching watcher is null.
        /// </summary>
        private readonly IntellicalMeasurementEventArgs _measArgs = new IntellicalMeasurementEventArgs();
        #endregion

        protected override void SetMeasurementLimits()
        {
            // Only the first parameter's measurements are used, because the break after the inner
            // loop leaves the outer loop after one pass. Locations 1, 2 and 3 map to the current,
            // temperature and voltage watchers, and a repeated location replaces the earlier
            // watcher.
            foreach (var param in ProbeDefinition.Parameters)
            {
                foreach (var measurement in param.Measurements)
                {
                    switch (measurement.MeasurementLocation)
                    {
                        case 1:
                            _currentMeasureWatcher = new LimitsWatcher(measurement.UnderRange, measurement.OverRange);
                            break;

                        case 2:
                            TemperatureWatcher = new LimitsWatcher(measurement.UnderRange, measurement.OverRange);
                            break;

                        case 3:
                            _voltageMeasureWatcher = new LimitsWatcher(measurement.UnderRange, measurement.OverRange);
                            break;

                        default:
                            Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.SetMeasurementLimits: Unknown location={1}", ClassName, measurement.MeasurementLocation);
                            break;
                    }
                }
                break;
            }
        }

        internal override bool Initialize()
        {
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.Initialize", ClassName);

            var result = base.Initialize();

            if (result)
            {
                Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.Initialize: Exit OK", ClassName);
                // Puts the probe into a known mode and clears _imposedCurrentMode; the result of
                // this register write does not affect the value returned.
                SetWorkingMode(PtPtWorkingMode.NoImposedSignal);
            }
            else
            {
                Logger.Log(LoggerSeverity.Error, "PROBE", "{0}.Initialize: Exit KO", ClassName);
            }

            return result;
        }

        public PtPtSpecificProbeDefinition SpecificProbeDefinition { get; set; }

        public override double CalculateDecompensatedMeasurement(double measurement, Celsius temperature)
        {
            return 0;
        }

        public override double CalculateCompensatedMeasurement(double measurement, Celsius temperature)
        {
            return 0;
        }

        #region Measurement API

        public override void StartMeasurement()
        {
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.StartMeasurement", ClassName);
            // Expects 12 registers starting at address 19. A missing answer or any other length
            // unregisters the poll and signals a disconnect.
            _measurementTransaction = new ReadHoldingRegistersTransaction(19, 12, answer =>
            {
                if (answer == null || answer.Length != 12)
                {
                    TransactionManager.RemoveBackgroundTransaction(_measurementTransaction);
                    OnDisconnected();
                    return;
                }

                // When a current is imposed, offset 8 holds the voltage in mV to one decimal.
                // Otherwise offset 0 holds the current in nA, and GetCurrent picks its unit and
                // resolution.
                if (_imposedCurrentMode)
                {
                    _measArgs.SecondaryMagnitude = new Voltage(DataConverter.ToFloatRegister(answer, 8), VoltageUnit.mV, Resolution.OneDecimal);
                    if (_voltageMeasureWatcher != null)
                    {
                        _measArgs.MeasureOutOfRange = _voltageMeasureWatcher.IsOutOfRange(((Magnitude)_measArgs.SecondaryMagnitude).Value);
                    }
                }
                else
                {
                    _measArgs.SecondaryMagnitude = GetCurrent(DataConverter.ToFloatRegister(answer, 0));
                    if (_currentMeasureWatcher != null)
                    {
                        _measArgs.MeasureOutOfRange = _currentMeasureWatcher.IsOutOfRange(((Magnitude)_measArgs.SecondaryMagnitude).Value);
                    }
                }

                // Offset 2 is a fraction of seconds, turned into milliseconds and truncated, so
                // 1.2345 gives 1234.
                float fracSeconds = DataConverter.ToFloatRegister(answer, 2);
                _measArgs.IntellicalClockTickCount = (int)(1000 * fracSeconds);

                _measArgs.Temperature = new Celsius(DataConverter.ToFloatRegister(answer, 4));
                if (TemperatureWatcher != null)
                {
                    _measArgs.TemperatureOutOfRange = TemperatureWatcher.IsOutOfRange(((Magnitude)_measArgs.Temperature).Value);
                }
                // The main magnitude is the same object as the secondary one.
                _measArgs.MainMagnitude = _measArgs.SecondaryMagnitude;

                OnMeasurementReceived(_measArgs);
            });
            TransactionManager.AddBackgroundTransaction(_measurementTransaction);
        }

        public override void StopMeasurement()
        {
            Logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.StopMeasurement", this);
            TransactionManager.RemoveBackgroundTransaction(_measurementTransaction);
        }
        #endregion

        #region File read / write

        protected override bool ReadSpecificProbeDefinitionFile()
        {
            var fileContent = CommunicationHelper.ReadIntellicalFile(TransactionManager, FileNumber.SpecificProbeDefinition);
            if (fileContent == null)
            {
                return false;
            }

            // Returns false when the file can't be read or when the converter yields null.
            SpecificProbeDefinition = PtPtResultConverter.ToPtPtSpecificProbeDefinition(fileContent);

            if (SpecificProbeDefinition == null)
            {
                return false;
            }

            return true;
        }

        public bool SetWorkingMode(PtPtWorkingMode mode)
        {
            ushort modeToWrite;
            // Each mode maps to a code from the probe's definition; ContinuousSwitchImposedVoltage
            // writes the same code as ContinuousImposedVoltage. An unknown value returns false
            // before anything is written and before the flag changes.
            switch (mode)
            {
                case PtPtWorkingMode.AlternatingImposedVoltage:
                    modeToWrite = SpecificProbeDefinition.AltImposedmVMode;
                    _imposedCurrentMode = false;
                    break;

                case PtPtWorkingMode.AlternatingImposedCurrent:
                    modeToWrite = SpecificProbeDefinition.AltImposeduAMode;
                    _imposedCurrentMode = true;
                    break;

                case PtPtWorkingMode.ContinuousImposedVoltage:
                case PtPtWorkingMode.ContinuousSwitchImposedVoltage:
                    modeToWrite = SpecificProbeDefinition.ContImposedmVMode;
                    _imposedCurrentMode = false;
                    break;

                case PtPtWorkingMode.ContinuousImposedCurrent:
                    modeToWrite = SpecificProbeDefinition.ContImposeduAMode;
                    _imposedCurrentMode = true;
                    break;

                case PtPtWorkingMode.NoImposedSignal:
                    modeToWrite = SpecificProbeDefinition.NoImposedSignalMode;
                    _imposedCurrentMode = false;
                    break;

                default:
                    return false;
            }

            // _imposedCurrentMode is already updated even if this write fails. Subtracting 40001
            // turns a Modbus 4xxxx holding-register number into a zero-based address, so 40020
            // gives 19.
            return CommunicationHelper.WriteOneRegister(TransactionManager, (ushort)(SpecificProbeDefinition.WModeRegAddress - 40001), modeToWrite);
        }

        public bool SetImposedCurrentValue(short current)
        {
            // Both limits are inclusive, and an out-of-range value returns false without writing.
            // The short is sent as its two's-complement bit pattern, so -5 becomes 65531.
            if (current > SpecificProbeDefinition.MaxImposeduA || current < SpecificProbeDefinition.MinImposeduA)
            {
                return false;
            }
            return CommunicationHelper.WriteOneRegister(TransactionManager, (ushort)(SpecificProbeDefinition.ImposedCurrentValueRegAddress - 40001), (ushort)current);
        }

        public bool SetImposedVoltageValue(short potential)
        {
            // Uses the same inclusive check and encoding as SetImposedCurrentValue, but against
            // the mV limits and the voltage register.
            if (potential > SpecificProbeDefinition.MaxImposedmV || potential < SpecificProbeDefinition.MinImposedmV)
            {
                return false;
            }
            return CommunicationHelper.WriteOneRegister(TransactionManager, (ushort)(SpecificProbeDefinition.ImposedVoltageValueRegAddress - 40001), (ushort)potential);
        }

        public bool SetHighSampleRateMode()
        {
            // Writes 1 to zero-based register 78 directly, not to an address taken from the probe
            // definition.
            var result = CommunicationHelper.WriteOneRegister(TransactionManager, 78, 1);
            return result;
        }

        private static Current GetCurrent(double nA)
        {
            return PtPtCurrentResolutionResolver.Resolve(nA);
        }

        public override void Disconnect()
        {
            // Stops polling before raising the disconnect event, the same steps the measurement
            // callback takes on a bad answer.
            TransactionManager.RemoveBackgroundTransaction(_measurementTransaction);
            OnDisconnected();
        }
        #endregion
    }
}
