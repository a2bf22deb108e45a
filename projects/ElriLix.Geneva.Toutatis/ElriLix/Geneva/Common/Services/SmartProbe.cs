/*
 * Adapts an Intellical device object to the smart probe interfaces: identification, temperature
 * limits, pH and conductivity calibration, PtPt settings, legacy adapter handling and a
 * measurement event. The constructor announces the probe on Messenger.Default with Install and
 * then Connected messages, and subscribes to the device's MeasurementReceived event. Disconnect
 * undoes the subscription and sends Remove. Each device measurement is copied into one reused
 * event-args object and raised again as MeasureReceived. Type-specific members cast the device to
 * a subclass; on a mismatch, depending on the member, they throw InvalidOperationException, return
 * false or NaN, or do nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services.Properties;
using ElriLix.Geneva.Measurement;
using ElriLix.Geneva.Modbus;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Smart Probe belongs to Geneva but not to the Sensors (can be connected or not).
    /// </summary>
    class SmartProbe : IpHCalibrableSmartProbe, IConductivityCalibrableSmartProbe
    {
        /// <summary>
        /// Device id in the serial number that marks a legacy adapter; whether ParameterId is
        /// Generic then decides between IsLegacyAdapter and IsLegacyAdapterAsIntelliCAL.
        /// </summary>
        private const int LegacyAdapterDeviceId = 262;

        /// <summary>
        /// Cached type name used by ToString, which appears in the log lines.
        /// </summary>
        private readonly string _className;
        /// <summary>
        /// A single instance is filled and raised for every measurement, so handlers always receive
        /// the same object and its values are overwritten by the next measurement; keep copies if
        /// values must outlive the handler call. The NaN pH main value stays only until the first
        /// measurement arrives.
        /// </summary>
        private readonly MeasureReceivedEventArgs _measureArgs;
        /// <summary>
        /// Set by SetPtPtWorkingMode; it also gates whether SetPtPtImposedVoltageValue records the
        /// voltage sign.
        /// </summary>
        private bool _ptPtWorkingModeIsSwitchVoltage = false;
        /// <summary>
        /// Only updated while the switch-voltage mode flag is set; with that flag it makes
        /// IntellicalMeasureHandler invert the main value.
        /// </summary>
        private bool _ptPtNegativeVoltageImposed = false;
        private readonly Intellical _intellical;
        private readonly ILogger _logger;

        /// <summary>
        /// create an instance of a smart probe
        /// </summary>
        /// <param name="intellical"> IntelliCal to adapt.</param>
        /// <param name="logger">Logger (singleton instance)</param>
        internal SmartProbe(Intellical intellical, ILogger logger)
        {
            // The same message object is sent as Install here and again below as Connected, so
            // listeners see Install then Connected for this port, with the event subscription made
            // in between.
            var connectionStart = new ProbeMessage(ProbeStateMessage.Install, intellical.PortComId);
            Messenger.Default.Send(connectionStart);
            if (logger == null)
            {
                throw new ArgumentNullException("logger");
            }
            if (intellical == null)
            {
                throw new ArgumentNullException("intellical");
            }
            _className = GetType().Name;
            _logger = logger;
            _intellical = intellical;
            logger.Log(LoggerSeverity.Debug, "CTOR", "{0}", this);
            // NaN placeholder; OnMeasureReceived is only called from IntellicalMeasureHandler,
            // which overwrites it first.
            _measureArgs = new MeasureReceivedEventArgs{MainMagnitude = new pH(double.NaN)};
            // add the receive intellical data event handler
            // in order to convert it to smart probe event
            _intellical.MeasurementReceived += IntellicalMeasureHandler;
            connectionStart.Operation = ProbeStateMessage.Connected;
            Messenger.Default.Send(connectionStart);
            // Cleared on connection; Disconnect sets it back to true.
            ElectrodeHasBeenDisconnected = false;
        }

        /// <summary>
        /// disconnecting a sensor
        /// must be called by the session when user requests 
        /// close of session or inserting of another sensor
        /// </summary>
        internal void Disconnect()
        {
            _logger.Log(LoggerSeverity.Debug, "MEAS", "{0}.Disconnect", this);
            // After unsubscribing, device measurements are no longer forwarded, so MeasureReceived
            // stops firing for this probe.
            _intellical.MeasurementReceived -= IntellicalMeasureHandler;
            ElectrodeHasBeenDisconnected = true;
            var disconnect = new ProbeMessage(ProbeStateMessage.Remove, _intellical.PortComId);
            Messenger.Default.Send(disconnect);
        }

        #region IIdentification
        /// <summary>
        /// return the name of the sensor
        /// </summary>
        public string Name { get { return _intellical.ProbeDefinition.ProbeName; } }

        /// <summary>
        /// return the identification of the associated communication port
        /// </summary>
        public string ComName { get { return _intellical.PortComId; } }

        /// <summary>
        /// return the parameter id managed by the sensor
        /// </summary>
        public ParameterId ParameterId { get { return (ParameterId)_intellical.ProbeDefinition.Parameters[0].ParameterId; } }

        /// <summary>
        /// return the serial number
        /// </summary>
        public string SerialNumber { get { return _intellical.SerialNumber.ToString(); } }
        /// <summary>
        /// return the firmware version
        /// </summary>
        public string SoftwareVersion { get { return _intellical.ApplicationVersion + " (Boot= " + _intellical.BootVersion + ")"; } }

        /// <summary>
        /// day of first connection (if has been already connected)
        /// </summary>
        public DateTime? FirstUsedDate { get { return _intellical.FirstUsedDate; } }
        #endregion

        #region ITemperatureRange
        /// <summary>
        /// return the lower limit of the operating temperature
        /// </summary>
        public double MinimumTemperatureAllowed { get { return _intellical.MinimumTemperatureAllowed; } }
        /// <summary>
        /// For a LegacyIntellical the limit comes from the static GetUnderRangeTemperature table
        /// keyed by the parameterId argument; any other device returns its own
        /// MinimumTemperatureAllowed and ignores parameterId.
        /// </summary>
        public double LegacyMinimumTemperatureAllowed(ParameterId parameterId)
        {
            // The cast result is used only as a type test; the legacy lookup is static.
            var oldAndNotSupported = _intellical as LegacyIntellical;

            return oldAndNotSupported == null ? MinimumTemperatureAllowed : LegacyIntellical.GetUnderRangeTemperature(parameterId);
        }

        /// <summary>
        /// return the upper limit of the operating temperature
        /// </summary>
        public double MaximumTemperatureAllowed { get { return _intellical.MaximumTemperatureAllowed; } }
        /// <summary>
        /// Same selection as LegacyMinimumTemperatureAllowed, using GetOverRangeTemperature for
        /// legacy devices.
        /// </summary>
        public double LegacyMaximumTemperatureAllowed(ParameterId parameterId)
        {
            var oldAndNotSupported = _intellical as LegacyIntellical;

            return oldAndNotSupported == null ? MaximumTemperatureAllowed : LegacyIntellical.GetOverRangeTemperature(parameterId);
        }

        #endregion

        #region Data recording

        #region PtPtIntertecting properties

        public bool SetPtPtWorkingMode(PtPtWorkingMode workingMode)
        {
            // The flag is recorded before the type check, so it changes even when the device is
            // not PtPt and the method returns false.
            _ptPtWorkingModeIsSwitchVoltage = workingMode == PtPtWorkingMode.ContinuousSwitchImposedVoltage;

            var iosAdapter = _intellical as PtPtIntelliCal;
            
            // False when the device is not a PtPtIntelliCal; otherwise the device's own result.
            return iosAdapter != null && iosAdapter.SetWorkingMode(workingMode);
        }

        public bool SetPtPtImposedCurrentValue(int uA)
        {
            var iosAdapter = _intellical as PtPtIntelliCal;
            // Narrowed to short; in the default unchecked context values outside -32768..32767
            // keep only their low 16 bits, e.g. 40000 becomes -25536.
            return iosAdapter != null && iosAdapter.SetImposedCurrentValue((short)uA);
        }

        public bool SetPtPtImposedVoltageValue(int mV)
        {
            // The sign is only remembered in switch-voltage mode. Example: after
            // SetPtPtWorkingMode(ContinuousSwitchImposedVoltage), mV = -200 sets the flag, and
            // later measurements are inverted. In other modes the earlier flag is left as it was,
            // so set the working mode before the voltage.
            if (_ptPtWorkingModeIsSwitchVoltage)
            {
                _ptPtNegativeVoltageImposed = mV < 0;
            }

            var iosAdapter = _intellical as PtPtIntelliCal;
            // Same short narrowing as the current value; false when the device is not PtPt.
            return iosAdapter != null && iosAdapter.SetImposedVoltageValue((short)mV);
        }

        public bool SetPtPtHighSampleRateMode()
        {
            var iosAdapter = _intellical as PtPtIntelliCal;

            // False when the device is not PtPt.
            return iosAdapter != null && iosAdapter.SetHighSampleRateMode();
        }
        #endregion

        #region pH specific calibration
        /// <summary>
        /// return the current calibration's isopotential point.
        /// </summary>
        /// <exception cref="InvalidOperationException">if IntelliCAL is not a pH type</exception>
        public double pHIso
        {
            get
            {
                // The subtype test only guards the call; the value is read through a cast of the
                // current calibration result to pHIntellicalCalibrationResult.
                var pHAdapter = _intellical as pHIntellical;
                if (pHAdapter == null)
                {
                    throw new InvalidOperationException("IntelliCAL is not a pH type");
                }
                return ((pHIntellicalCalibrationResult)_intellical.CurrentCalibrationResult).pHIso;
            }
        }

        /// <summary>
        /// get the lower/upper limits of the pH range
        /// </summary>
        public double pHLimitLow 
        { 
            get
            {
                var pHAdapter = _intellical as pHIntellical;
                if (pHAdapter == null)
                {
                    throw new InvalidOperationException("IntelliCAL is not a pH type");
                }
                // Both pH limits come from the first form of the first parameter in the probe
                // definition: UnderRange here, OverRange in pHLimitHigh.
                return _intellical.ProbeDefinition.Parameters[0].Forms[0].UnderRange;
            }
        }
        public double pHLimitHigh
        {
            get
            {
                var pHAdapter = _intellical as pHIntellical;
                if (pHAdapter == null)
                {
                    throw new InvalidOperationException("IntelliCAL is not a pH type");
                }
                return _intellical.ProbeDefinition.Parameters[0].Forms[0].OverRange;
            }
        }

        /// <summary>
        /// Calibration interval in days read by CalibrationExpired; zero or a negative value
        /// disables expiry.
        /// </summary>
        public int Reminder { get; set; }

        /// <summary>
        /// return the current calibration date of the IntelliCAL
        /// </summary>
        public DateTime CalibrationDateTime {get { return _intellical.CurrentCalibrationResult.Date;}}

        /// <summary>
        /// return the current slope and offset of a pH IntelliCAL
        /// </summary>
        /// <exception cref="InvalidOperationException">if IntelliCAL is not a pH type</exception>
        public SlopeOffset pHCurrentSlopeOffset
        {
            get
            {
                // The NaN defaults never reach a caller: a non-pH device throws, and a pH device
                // overwrites both fields.
                var slopeOffset = new SlopeOffset{Slope = double.NaN, Offset= double.NaN};
                
                var pHAdapter = _intellical as pHIntellical;
                if (pHAdapter == null)
                {
                    throw new InvalidOperationException("IntelliCAL is not a pH type");
                }
                // The current result is cast down twice, to the light result type that holds Slope
                // and Offset.
                var calibrationResult = (pHIntellicalLightCalibrationResult)((pHIntellicalCalibrationResult)pHAdapter.CurrentCalibrationResult);
                slopeOffset.Slope = calibrationResult.Slope;
                slopeOffset.Offset = calibrationResult.Offset;

                return slopeOffset;
            }
        } 
        #endregion

        /// <summary>
        /// Write current calibration result to the IntelliCAL
        /// </summary>
        /// <returns>true if suceeded</returns>
        public bool WriteCalibrationResult()
        {
            // The Set...CalibrationResult methods only hand a new current result to the adapter;
            // this call writes the current result to the IntelliCAL.
            return _intellical.SaveCurrentCalibrationResult(true);
        }

        public void RestoreCurrentCalibrationResultToStoredResult()
        {
            // Delegates directly, with no type check, so it applies to every device kind.
            _intellical.RestoreCurrentCalibrationResult();
        }

        /// <exception cref="InvalidOperationException">if IntelliCAL is not a pH type, or if there is no calibration results</exception>
        public void SetpHCalibrationResult(DateTime date, float finalSlope,  float finalOffset, string operatorId)
        {
            // Logged before the type checks, so rejected calls still appear in the log.
            _logger.Log(LoggerSeverity.Debug, "PROBE", "{0}.SetpHCalibrationResult slope={1}, offset={2}", this, finalSlope, finalOffset);

            var pHAdapter = _intellical as pHIntellical;
            if (pHAdapter == null)
            {
                throw new InvalidOperationException("IntelliCAL is not a pH type");
            }

            // The as-cast gives null both when there is no current result and when it has another
            // type; either case throws below.
            var currentCalibrationResult = pHAdapter.CurrentCalibrationResult as pHIntellicalCalibrationResult;
            if (currentCalibrationResult == null)
            {
                throw new InvalidOperationException("IntelliCAL has no current calibration result");
            }

            var newCalibrationResult = (pHIntellicalCalibrationResult)currentCalibrationResult.Clone(); // !!! don't change current calibration result without saving it in IntelliCAL
            // The clone keeps every other field of the current result; only date, slope, offset
            // and user are replaced.
            newCalibrationResult.Date = date;
            newCalibrationResult.Slope = finalSlope;
            newCalibrationResult.Offset = finalOffset;
            newCalibrationResult.UserId = operatorId;
            // The new result carries no buffer entries, since it is built from the final slope and
            // offset alone.
            newCalibrationResult.Buffers.Clear();
            pHAdapter.SetCurrentCalibrationResult(newCalibrationResult);
        }

        public void SetConductivityCalibrationResult(DateTime date,  float cellConstant, string operatorId)
        {
            var conductivityAdapter = _intellical as ConductivityIntellical;
            if (conductivityAdapter == null)
            {
                throw new InvalidOperationException("IntelliCAL is not a conductivity type");
            }

            // Reads through _intellical, which is the same object as conductivityAdapter.
            var currentCalibrationResult = _intellical.CurrentCalibrationResult as ConductivityIntellicalCalibrationResult;
            if (currentCalibrationResult == null)
            {
                throw new InvalidOperationException("IntelliCAL has no current calibration result");
            }

            var newCalibrationResult = (ConductivityIntellicalCalibrationResult)currentCalibrationResult.Clone(); // !!! don't change current calibration result without saving it in IntelliCAL
            // Only date, cell constant and operator come from the arguments. Version becomes 1,
            // Poor false, type, standard, value and decimals 0, unit empty and temperature 0 °C,
            // whatever the previous result held.
            newCalibrationResult.Date = date;
            newCalibrationResult.CellConstant = cellConstant;
            newCalibrationResult.UserId = operatorId;
            newCalibrationResult.Version = 1;
            newCalibrationResult.Poor = false;
            newCalibrationResult.CalibrationType = 0;
            newCalibrationResult.CalibrationStandard = 0;
            newCalibrationResult.StandardValue = 0;
            newCalibrationResult.StandardUnit = string.Empty;
            newCalibrationResult.Decimal = 0;
            newCalibrationResult.Temperature = new Celsius(0);

            conductivityAdapter.SetCurrentCalibrationResult(newCalibrationResult);
        }

        public void SetConductivityTemperatureCompensation(ConductivityTemperatureCompensationType type, double temperatureCoefficient, Celsius referenceTemperature)
        {
            // Throws for non-conductivity devices, unlike ResetTemperatureCompensation, which
            // skips them.
            var conductivityAdapter = _intellical as ConductivityIntellical;
            if (conductivityAdapter == null)
            {
                throw new InvalidOperationException("IntelliCAL is not a conductivity type");
            }
            conductivityAdapter.SetTemperatureCompensation(type, temperatureCoefficient, referenceTemperature);
        }

        public void ResetTemperatureCompensation()
        {
            // Non-conductivity devices are skipped silently. Conductivity devices get linear
            // compensation with coefficient 0 and reference 0 °C.
            if (_intellical is ConductivityIntellical)
            {
                SetConductivityTemperatureCompensation(ConductivityTemperatureCompensationType.Linear,0,new Celsius(0));
            }
        }

        /// <summary>
        /// return the current cell constant of a conductivity IntelliCAL
        /// </summary>
        /// <exception cref="InvalidOperationException">if IntelliCAL is not a conductivity type</exception>
        public CellConstant ConductivityCurrentCellConstant
        {
            get
            {
                // NaN default, overwritten before return; a non-conductivity device throws first.
                var cellConstant = new CellConstant{Value = double.NaN};
                var conductivityAdapter = _intellical as ConductivityIntellical;
                if (conductivityAdapter == null)
                {
                    throw new InvalidOperationException("IntelliCAL is not a conductivity type");
                }
                // Double cast to the light result type that exposes CellConstant.
                var calibrationResult = ((ConductivityIntellicalLightCalibrationResult)((ConductivityIntellicalCalibrationResult)_intellical.CurrentCalibrationResult));
                cellConstant.Value = calibrationResult.CellConstant;

                return cellConstant;
            }
        }

        public void UseCurrentCalibrationResult()
        {
            // Delegates with no type check; UseFactoryCalibrationResult works the same way.
            _intellical.UseCurrentCalibrationResult();
        }

        public void UseFactoryCalibrationResult()
        {
            _intellical.UseFactoryCalibrationResult();
        }

        public bool IsCalibrable
        {
            get
            {
                // A legacy adapter seen as an IntelliCAL is calibrable only for pH. Example: a
                // legacy adapter conductivity probe returns false here, although a normal
                // conductivity probe returns true below.
                if (IsLegacyAdapterAsIntelliCAL)
                {
                    return ParameterId == ParameterId.pH;
                }
                // pH, Conductivity, LDO and BOD are calibrable; ORP, ISE and every other parameter
                // are not.
                switch (ParameterId)
                {
                    case ParameterId.pH:
                    case ParameterId.Conductivity:
                    case ParameterId.LDO:
                    case ParameterId.BOD:
                        return true;
                    case ParameterId.ORP:
                    case ParameterId.ISE:
                        return false;
                    default:
                        return false;
                }
            }
        }

        public IEnumerable<ElectrodeCalibrationHistory> CalibrationHistories
        {
            get
            {
                // Iterator body: nothing here runs until enumeration starts, so the Install
                // message is sent on the first MoveNext. The Connected message and the completion
                // log only run once the enumeration reaches the end, so callers must enumerate
                // fully for listeners to see Connected again.
                _logger.Log(LoggerSeverity.Debug, "Probe", "SmartProbe load histories");
                var sendConnectionStart = new ProbeMessage(ProbeStateMessage.Install, _intellical.PortComId);
                Messenger.Default.Send(sendConnectionStart);

                var pHAdapter = _intellical as pHIntellical;
                // The branch is chosen by ParameterId and then the device type is checked. Other
                // parameters yield no items but still send both messages.
                if (ParameterId == ParameterId.pH)
                {
                    if (pHAdapter == null)
                    {
                        throw new InvalidOperationException("IntelliCAL is not a pH type");
                    }
                    var history = pHAdapter.CalibrationHistory;
                    // The typed foreach casts each element, so an element of another result type
                    // throws InvalidCastException mid-enumeration.
                    foreach (pHIntellicalLightCalibrationResult result in history.CalibrationResults)
                    {
                        var pHHistory = new pHHistory();
                        pHHistory.CalibrationDate = result.Date;
                        pHHistory.Slope = new pHSlope(result.Slope);
                        // Offsets are reported in mV.
                        pHHistory.Offset = new Voltage(result.Offset, VoltageUnit.mV);
                        yield return pHHistory;
                    }
                }
                else if (ParameterId == ParameterId.Conductivity)
                {
                    var conductivityAdapter = _intellical as ConductivityIntellical;
                    if (conductivityAdapter == null)
                    {
                        throw new InvalidOperationException("IntelliCAL is not a conductivity type");
                    }
                    var history = conductivityAdapter.CalibrationHistory;
                    foreach (ConductivityIntellicalLightCalibrationResult result in history.CalibrationResults)
                    {
                        // Cell constants are reported per cm.
                        var conductivityHistory = new ConductivityHistory{CalibrationDate = result.Date, CellConstant = new CellConstant(result.CellConstant, CellConstantUnit.PerCm)};
                        yield return conductivityHistory;
                    }
                }
                
                // The Install message object is reused and re-sent as Connected.
                sendConnectionStart.Operation = ProbeStateMessage.Connected;
                sendConnectionStart.PortComId = _intellical.PortComId;
                Messenger.Default.Send(sendConnectionStart);
                _logger.Log(LoggerSeverity.Debug, "Probe", "SmartProbe load histories complete");
            }
        }

        public bool CalibrationExpired
        {
            get
            {
                var interval = Reminder;

                // With no positive reminder interval, calibration never expires.
                if (interval <= 0)
                {
                    return false;
                }

                var calibrationDateTime = CalibrationDateTime;
                // TimeSpan.Days counts whole days and truncates toward zero. Example: with
                // Reminder 7, a calibration 7 days 2 hours ago gives 7 and is expired, while 6
                // days 23 hours gives 6 and is not.
                var span = DateTime.Now - calibrationDateTime;
                // A date in the future counts as expired once it is a full day ahead (Days -1). A
                // date only hours ahead gives 0 and is not expired.
                return span.Days < 0 || span.Days >= interval;
            }
        }


        public IEnumerable<KeyValuePair<string, string>> CalibrationInformation
        {
            get
            {
                // Iterator of label/value pairs: slope, offset and date for pH, cell constant and
                // date for conductivity, and nothing for other parameters. Type mismatches throw
                // when enumerated, through pHCurrentSlopeOffset or
                // ConductivityCurrentCellConstant.
                if (ParameterId == ParameterId.pH)
                {
                    var result = pHCurrentSlopeOffset;
                    var slope = new pHSlope(result.Slope);
                    // Shows the sensibility first and the raw slope in parentheses, in the current
                    // culture.
                    var formattedSlope = string.Format(CultureInfo.CurrentCulture, "{0} ({1})", new pHSensibility(slope), slope);
                    yield return new KeyValuePair<string, string>(Resources.ElectrodeSlope, formattedSlope);
                    // Reads pHCurrentSlopeOffset a second time rather than reusing result.
                    yield return new KeyValuePair<string, string>(Resources.ElectrodeOffset, new Voltage(pHCurrentSlopeOffset.Offset).ToString());
                    // The pH date uses ToStringChecked, while the conductivity date below uses
                    // ToString with the current culture.
                    yield return new KeyValuePair<string, string>(Resources.ElectrodeCalibrationDate, CalibrationDateTime.ToStringChecked()); 
                }
                else if (ParameterId == ParameterId.Conductivity)
                {
                    var cellConstant = ConductivityCurrentCellConstant;
                    yield return new KeyValuePair<string, string>(Resources.CellConstant, cellConstant.ToString()); 
                    yield return new KeyValuePair<string, string>(Resources.ElectrodeCalibrationDate, CalibrationDateTime.ToString(CultureInfo.CurrentCulture));    
                }
            }
        }
        #endregion

        #region legacy adapter properties

        /// <summary>
        /// Determine if this sensor is a Legacy adapter : 
        /// a legacy adapter is a legacy sensor connected to the Geneva 
        /// with an adapter providing an identification ID
        /// </summary>
        public bool IsLegacyAdapter
        {
            // With the legacy device id, exactly one of IsLegacyAdapter (Generic parameter) and
            // IsLegacyAdapterAsIntelliCAL (any other parameter) is true; with any other id both
            // are false.
            get { return _intellical.SerialNumber.DeviceId == LegacyAdapterDeviceId &&
                        ParameterId == ParameterId.Generic; }
        }
        
        /// <summary>
        /// Determine if this sensor is a standard IntelliCAL but belongs to the Legacy adapter
        /// a legacy adapter is a legacy sensor connected to the Geneva 
        /// with an adapter providing an identification ID
        /// </summary>
        public bool IsLegacyAdapterAsIntelliCAL
        {
            get { return _intellical.SerialNumber.DeviceId == LegacyAdapterDeviceId &&
                        ParameterId != ParameterId.Generic; }
        }

        public void LegacyAdapterReset()
        {
            // Acts only for a legacy adapter seen as an IntelliCAL: it resets and then disconnects
            // the device. It does not call Disconnect, so the measurement subscription and probe
            // messages are unchanged.
            if (IsLegacyAdapterAsIntelliCAL)
            {
                _intellical.ResetLegacyAdapter();
                _intellical.Disconnect();
            }
        }

        public void LegacyAdapterToStandardIntelliCal( LegacyDataArguments legacyArguments)
        {
            // Returns silently unless this is a Generic legacy adapter; the device must then be a
            // LegacyIntellical or the call throws.
            if (!IsLegacyAdapter)
            {
                return;
            }
            var legacyIntellical = _intellical as LegacyIntellical;
            if (legacyIntellical == null)
            {
                throw new InvalidOperationException("IntelliCAL is not a Legacy type");
            }
            legacyIntellical.SetToStandardIntellical(legacyArguments);
        }

        public void LegacyAdapterDisconnect()
        {
            // Disconnects the device only; unlike Disconnect, it keeps the measurement
            // subscription and sends no Remove message.
            _intellical.Disconnect();
        }

        public double GetLegacyParameters()
        {
            const double nan = double.NaN;
            var pHAdapter = _intellical as pHIntellical;
            // Only pH devices provide legacy parameters; every other type returns NaN.
            if (pHAdapter != null)
            {
                return pHAdapter.GetLegacyParameters();
            }
            return nan;
        }

        public void SaveLegacyParameters(String nameId, double manualTemperature)
        {
            // ORP saves through OrpIntellical. Any other parameter id is tried as ISEIntellical,
            // and a type mismatch in either branch returns without doing anything.
            if (ParameterId == ParameterId.ORP)
            {
                var orpAdapter = _intellical as OrpIntellical;
                if (orpAdapter == null)
                {
                    return;
                }
                orpAdapter.SaveLegacyParameters(nameId, manualTemperature);
            }
            else
            {
                var iseAdapter = _intellical as ISEIntellical;
                if (iseAdapter == null)
                {
                    return;
                }
                iseAdapter.SaveLegacyParameters(nameId, manualTemperature);
            }
        }

        public void SaveLegacyParameters(String nameId, double manualTemperature, double pHiso)
        {
            // Non-pH devices are ignored silently.
            var pHAdapter = _intellical as pHIntellical;
            if (pHAdapter == null)
            {
                return;
            }
            pHAdapter.SaveLegacyParameters(nameId, manualTemperature, pHiso);
        }

        public double ManualTemperature
        {
            get { return _intellical.LegacyManualTemperature; }
        }
        #endregion

        /// <summary>
        /// event related to IMeasureProvider
        /// </summary>
        public event EventHandler<MeasureReceivedEventArgs> MeasureReceived;

        /// <summary>
        /// triggers the event when needeed
        /// </summary>
        protected void OnMeasureReceived()
        {
            // Copying the delegate to a local keeps it from becoming null between the check and
            // the call if the last handler unsubscribes.
            var handler = MeasureReceived;
            if (handler != null)
            {
                // Always passes the shared _measureArgs instance.
                handler(this, _measureArgs);
            }
        }

        public void UseNextSimulationData()
        {
            _intellical.UseNextSimulationData();
        }

        #region IMagnitudeConverter
        /// <summary>
        /// To compute the compensated value from a not compensated one, at the temperature requested.
        /// </summary>
        public double CalculateCompensatedMeasurement(double measurement, Celsius temperature)
        {
            // Temperature compensation is computed by the device object;
            // CalculateDecompensatedMeasurement delegates the reverse conversion the same way.
            return _intellical.CalculateCompensatedMeasurement(measurement, temperature);
        }

        /// <summary>
        /// To compute the not compensated value from a compensated one, at the temperature requested.
        /// </summary>
        public double CalculateDecompensatedMeasurement(double measurement, Celsius temperature)
        {
            return _intellical.CalculateDecompensatedMeasurement(measurement, temperature);
        }
        #endregion

        /// <summary>
        /// False after construction and true after Disconnect; the public setter lets other code
        /// change it too.
        /// </summary>
        public bool ElectrodeHasBeenDisconnected { get; set; }

        public override string ToString()
        {
            // Invariant culture keeps log text stable, e.g. "SmartProbe[pH,<probe name>]".
            return string.Format(CultureInfo.InvariantCulture, "{0}[{1},{2}]", _className, ParameterId, Name);
        }

        #region private helpers
        private void IntellicalMeasureHandler(object sender, IntellicalMeasurementEventArgs e)
        {
            _measureArgs.MainMagnitude = e.MainMagnitude;
            // Fields are copied one by one into the shared args object rather than forwarding e.
            _measureArgs.SecondaryMagnitude = e.SecondaryMagnitude;
            //specific case for memotest : need to inverse memotest polarity if needed
            if (_ptPtWorkingModeIsSwitchVoltage && _ptPtNegativeVoltageImposed)
            {
                // The sign flip is applied after the copy. Example: in switch-voltage mode with a
                // negative imposed voltage, a main value of 150 is reported as -150.
                _measureArgs.MainMagnitude.Value = -e.MainMagnitude.Value;
            }
            _measureArgs.Temperature = e.Temperature;
            _measureArgs.TickCount = e.TickCount;
            _measureArgs.MeasureOutOfRange = e.MeasureOutOfRange;
            _measureArgs.TemperatureOutOfRange = e.TemperatureOutOfRange;
            _measureArgs.Period = e.Period; 
            // Raised only after every field is updated, so handlers see one complete measurement.
            OnMeasureReceived();
        }
        #endregion
    }
}
