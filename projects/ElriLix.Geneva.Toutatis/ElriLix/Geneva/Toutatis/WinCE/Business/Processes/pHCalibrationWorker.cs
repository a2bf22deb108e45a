/*
 * Runs a pH electrode calibration over the shared calibration data, in one of three modes read
 * from the calibration parameters: fixed buffer sequence, manual user-entered pH, or automatic
 * buffer recognition. It fills the screen texts and solution names for the current mode and takes
 * a copy of the probe's current slope and offset. Each stable measurement becomes an operation
 * result with alarms, or is rejected as unrecognized or already used. From those results it
 * computes a new slope and offset with one or several buffers, checks them against limits and
 * writes them to the probe. CalibrationData.NumberOfCalibrationSolutionsRecognized is the shared
 * counter that drives naming, fixed-buffer indexing and the end of calibration.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// pH version of the electrode calibration worker: the base class supplies the logger,
    /// calibration data, parameters, user entry and temperature unit, and this class fills in the
    /// pH-specific steps.
    /// </summary>
    internal class pHCalibrationWorker : SpecializedElectrodeCalibrationWorker
    {
        #region constant(s) & readonly field(s)

        /// <summary>
        /// Used as the prefix in every log message of this class.
        /// </summary>
        private const string ClassName = "pHCalibrationWorker";

        #endregion

        #region field(s)

        /// <summary>
        /// Assigned only in SetElectrodeCalibrationDescription. The one-buffer calculation reads
        /// it, so that method has to run before a single-buffer result is calculated; otherwise the
        /// field is still at its default.
        /// </summary>
        private SlopeOffset _originalSlopeOffset;
        /// <summary>
        /// Built once in the constructor from the buffer set and the probe's low pH limit.
        /// Automatic mode uses it for the list of buffer names and for recognizing buffers from
        /// measurements.
        /// </summary>
        private readonly pHBufferRecognition _recognizer;
        private readonly pHCalibrationParameters _calibrationParameters;
        private readonly IpHCalibrableSmartProbe _smartProbe;

        #endregion

        #region constructor

        /// <summary>
        /// <see cref="pHCalibrationWorker"/> constructor.
        /// </summary>
        /// <param name="logger">Logger to use for diagnostic contextual informations</param>
        /// <param name="smartProbe">Concerned <see cref="IpHCalibrableSmartProbe"/>.</param>
        /// <param name="calibrationData">Calibration data</param>
        /// <param name="calibrationParameters">Used calibration parameters by calibration process object</param>
        /// <param name="solutionUserEnteredValue">User entry meta data</param>
        /// <param name="temperatureUnit">Concerned temperature unit.</param>
        internal pHCalibrationWorker(
            ILogger logger,
            IpHCalibrableSmartProbe smartProbe,
            ElectrodeCalibrationData calibrationData,
            ElectrodeCalibrationParameters calibrationParameters,
            NumericInput<double> solutionUserEnteredValue,
            TemperatureUnit temperatureUnit)
            : base(logger, calibrationData, calibrationParameters, solutionUserEnteredValue, temperatureUnit)
        {
            // Logged before any check, so a failing construction still leaves this trace.
            Logger.Log(LoggerSeverity.Information, ClassName, "CTOR");

            // This cast runs before the smartProbe null check. Parameters of any other type throw
            // InvalidCastException even when smartProbe is valid.
            _calibrationParameters = (pHCalibrationParameters)calibrationParameters;

            if (smartProbe == null)
            {
                throw new ArgumentNullException("smartProbe");
            }

            _smartProbe = smartProbe;
            // The probe's low pH limit is read only here, so the recognizer keeps the limit the
            // probe had at construction.
            _recognizer = _calibrationParameters.BufferSet.GetBufferRecognizer(_smartProbe.pHLimitLow);
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets calibration mode.
        /// </summary>
        internal override CalibrationMode CalibrationMode
        {
            get
            {
                // The mode is worked out again from the parameters on every read. Callers that
                // test it several times, such as SetCalibrationSolutionsInformation, evaluate this
                // switch each time.
                pHCalibrationType calibrationType = ((pHCalibrationParameters)CalibrationParameters).CalibrationType;

                switch (calibrationType)
                {
                    case pHCalibrationType.Fixed:
                        return CalibrationMode.Fixed;
                    case pHCalibrationType.Manual:
                        return CalibrationMode.pHManual;
                    case pHCalibrationType.Auto:
                        return CalibrationMode.Automatic;
                    default:
                        // An unknown type gives None, which the mode tests elsewhere in this class
                        // handle like automatic mode, because they only single out pHManual and
                        // Fixed.
                        Logger.Log(LoggerSeverity.Error, "RUN", "{0}.GetCalibrationMode: Unknown calibration type={1}", ClassName, calibrationType);
                        return CalibrationMode.None;
                }
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Add data specific mode to calibration Solution mode.
        /// </summary>
        internal override void SetCalibrationSolutionModeData()
        {
            // The primary result is cast to pH. A result of another type throws
            // InvalidCastException here.
            var result = (pH)CalibrationData.CurrentCalibrationSolution.MeasurementResult.Result;

            // The entry starts from the measured pH and its resolution, so the user edits the
            // measured value instead of typing one from nothing.
            SolutionUserEnteredValue.Value = result.Value;
            SolutionUserEnteredValue.Resolution = result.Resolution;
            SolutionUserEnteredValue.Unit = "pH";
            // The entry is bounded by the probe's own pH limits.
            // ProcessCalibrationMeasurementResult still checks the low limit and raises an offset
            // alarm.
            SolutionUserEnteredValue.Minimum = _smartProbe.pHLimitLow;
            SolutionUserEnteredValue.Maximum = _smartProbe.pHLimitHigh;
            // The advice text gets the buffer word and the measured temperature, formatted in the
            // temperature unit chosen for this worker.
            SolutionUserEnteredValue.InformationMessage = string.Format(
                CultureInfo.CurrentCulture,
                Resources.CalibrationSolutionEnteringAdvice,
                Resources.CalibrationBuffer,
                CalibrationData.CurrentCalibrationSolution.MeasurementResult.Temperature.ToString(_temperatureUnit));
            SolutionUserEnteredValue.Description = Resources.Concentration;
            SolutionUserEnteredValue.ActionOnSelect = OnSelectUserChoiceEvent;
        }

        /// <summary>
        /// Gets calibration solutions informations.
        /// </summary>
        internal override void SetCalibrationSolutionsInformation()
        {
            // Calibration solution names and if is buffers.
            if (CalibrationMode == CalibrationMode.pHManual)
            {
                // Manual mode has a single generic buffer name. The current solution name is the
                // next ordinal: with 2 solutions already recognized it becomes "3".
                var calibrationSolutionsNames = new List<string>
                {
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Resources.CalibrationManualModeBufferNameDescription)
                };

                CalibrationData.CalibrationSolutionsNames = calibrationSolutionsNames;
                CalibrationData.CalibrationSolutionSetName = string.Format(CultureInfo.CurrentCulture, Resources.CalibrationManualModeSolutionName);
                CalibrationData.CalibrationSolutionName = (CalibrationData.NumberOfCalibrationSolutionsRecognized + 1)
                    .ToString(CultureInfo.CurrentCulture);
            }
            else if (CalibrationMode == CalibrationMode.Fixed)
            {
                var calibrationSolutionsNames = new List<string>();
                // Fixed mode lists the descriptions of the configured buffer types in their
                // configured order. That is also the order in which they are expected.
                foreach (pHBufferType pHBufferType in _calibrationParameters.FixedBufferTypes)
                {
                    calibrationSolutionsNames.Add(pHBufferType.GetDescription());
                }

                CalibrationData.CalibrationSolutionsNames = calibrationSolutionsNames;
                CalibrationData.CalibrationSolutionSetName = Resources.SolutionSetFixedMode;
                // Once every fixed buffer is recognized (for example 3 of 3), indexing would run
                // past the end, so the previous solution name is left unchanged.
                if (CalibrationData.NumberOfCalibrationSolutionsRecognized < _calibrationParameters.FixedBufferTypes.Count)
                {
                    CalibrationData.CalibrationSolutionName =
                        _calibrationParameters.FixedBufferTypes[
                            CalibrationData.NumberOfCalibrationSolutionsRecognized].GetDescription();
                }
            }
            else
            {
                // Any other mode, None included, shows the recognizer's buffer names and the
                // buffer set description, and numbers the solution like manual mode.
                CalibrationData.CalibrationSolutionsNames = _recognizer.BuffersNames;
                CalibrationData.CalibrationSolutionSetName = _calibrationParameters.BufferSet.GetDescription();
                CalibrationData.CalibrationSolutionName = string.Format(
                    CultureInfo.CurrentCulture,
                    "{0}",
                    CalibrationData.NumberOfCalibrationSolutionsRecognized + 1);
            }

            // Advices
            CalibrationData.StartAdvices = new List<string>
            {
                string.Format(CultureInfo.CurrentCulture, Resources.BufferRinse, CalibrationData.CalibrationSolutionName),
                string.Format(
                    CultureInfo.CurrentCulture,
                    Resources.BufferDip,
                    CalibrationData.CalibrationSolutionName)
            };
            // Shows the solution set name chosen above in the buffer-set header text.
            CalibrationData.BuffersType = string.Format(
                CultureInfo.CurrentCulture,
                Resources.BufferSet,
                CalibrationData.CalibrationSolutionSetName);

            // Common calibration informations
            CalibrationData.BufferOrStandard = Resources.Buffer;
            // The texts below use the buffer wording for the shared labels that a standard-based
            // worker would fill with its own terms.
            CalibrationData.BufferOrStandardText = Resources.BufferText;
            CalibrationData.BufferOrStandardInProgress = Resources.BufferInProgress;
            CalibrationData.BufferOrStandardStable = Resources.BufferStable;
            CalibrationData.BufferOrStandardUnstable = Resources.BufferUnstable;
            CalibrationData.BufferOrStandardNotRecognized = string.Format(CultureInfo.CurrentCulture, Resources.BufferNotRecognized, Resources.Buffer);
            CalibrationData.RecognizedBuffersOrStandards = Resources.RecognizedBuffers + ":";
            CalibrationData.BufferTypeOrStandardTypeHeader = string.Format(CultureInfo.CurrentCulture, Resources.BufferType, Resources.Buffer);
            CalibrationData.BufferValueOrStandardValueHeader = string.Format(CultureInfo.CurrentCulture, Resources.BufferValue, Resources.Buffer);
            CalibrationData.ContinueWithNextBufferOrStandard = string.Format(CultureInfo.CurrentCulture, Resources.ContinueWithNextBuffer, Resources.Buffer);
        }

        /// <summary>
        /// Gets electrode calibration description.
        /// </summary>
        internal override void SetElectrodeCalibrationDescription()
        {
            // The probe's current values are read field by field into a new SlopeOffset.
            // Calibration starts from this object, not from the probe's own instance.
            SlopeOffset currentSlopeOffset = _smartProbe.pHCurrentSlopeOffset;
            _originalSlopeOffset = new SlopeOffset
            {
                Offset = currentSlopeOffset.Offset,
                Slope = currentSlopeOffset.Slope
            };

            DateTime calibrationDate = _smartProbe.CalibrationDateTime;

            // The slope is shown as its sensibility followed by the raw slope in parentheses.
            var slope = new pHSlope(_originalSlopeOffset.Slope);
            var electrodeZeroSlope = string.Format(CultureInfo.CurrentCulture, "{0} ({1})", new pHSensibility(slope), slope);

            // Three entries: slope, offset as a voltage, and the last calibration date from the
            // probe.
            var electrodeCalibrationDescription = new List<KeyValuePair<string, string>>(3)
            {
                new KeyValuePair<string, string>(Resources.ElectrodeSlope, electrodeZeroSlope),
                new KeyValuePair<string, string>(Resources.ElectrodeOffset, new Voltage(_originalSlopeOffset.Offset).ToString()),
                new KeyValuePair<string, string>(Resources.ElectrodeCalibrationDate, calibrationDate.ToString(CultureInfo.CurrentCulture))
            };

            CalibrationData.ElectrodeCalibrationDescription = electrodeCalibrationDescription;
        }

        /// <summary>
        /// Process calibration measurement result.
        /// </summary>
        /// <param name="operationResults">List of saved result.</param>
        internal override void ProcessCalibrationMeasurementResult(List<ElectrodeOperationResult> operationResults)
        {
            // Stable buffer.
            CalibrationSolutionData currentCalibrationSolution = CalibrationData.CurrentCalibrationSolution;
            MeasurementResult measurementResult = currentCalibrationSolution.MeasurementResult;
            // The electrode voltage is taken from the primary result if it is a Voltage, otherwise
            // from the secondary result. If neither is a Voltage it stays null, is logged as "NaN"
            // and is still passed to the recognizer in automatic mode.
            Voltage measure = null;

            if (measurementResult.Result is Voltage)
            {
                measure = (Voltage)measurementResult.Result;
            }
            else if (measurementResult.SecondaryResult is Voltage)
            {
                measure = (Voltage)measurementResult.SecondaryResult;
            }
            
            var measureString = measure == null ? "NaN" : measure.ToString();
            var temperature = measurementResult.Temperature;
            // Fixed mode ends after its configured buffer count, for example 3. Every other mode
            // allows at most 5 solutions.
            int numberOfCalibrationSolutions = CalibrationMode == CalibrationMode.Fixed ? _calibrationParameters.FixedBufferTypes.Count : 5;
            Logger.Log(LoggerSeverity.Debug, "RUN", "{0}.ProcessCalibrationMeasurementResult: Buffer meas. res.= {1} @ {2}", ClassName, measureString, temperature);
            if (CalibrationMode == CalibrationMode.pHManual)
            {
                // Create solution and add to calibration solutions collection
                var solutionValue = new pH(SolutionUserEnteredValue.Value);
                // In manual mode the pH comes from the user entry, not from a buffer table, and
                // the measurement's alarms are carried over.
                var result = new ElectrodeOperationResult(measurementResult, DateTime.Now, null)
                {
                    SolutionName = string.Format(CultureInfo.CurrentCulture, Resources.CalibrationManualBufferName),
                    SolutionValue = solutionValue,
                    Alarms = measurementResult.Alarms
                };

                // if pH < pHLimitLow then pH Offset Failure.
                if (result.SolutionValue.Value < _smartProbe.pHLimitLow)
                {
                    // A pH below the probe's low limit is kept but flagged as an offset
                    // out-of-range alarm.
                    result.AddAlarm(ResultAlarms.CalibrationOffsetOutOfRange);
                }

                // The current solution is marked recognized and gets the result's alarms before
                // the duplicate check, so a rejected duplicate still shows these values.
                currentCalibrationSolution.SolutionValue = result.SolutionValue;
                currentCalibrationSolution.Name = solutionValue.CompleteRepresentation;
                currentCalibrationSolution.IsRecognized = true;
                currentCalibrationSolution.AddAlarm(result.Alarms);
                // A duplicate means a pH equal to one already saved. In that case the method
                // returns before the counter moves and before the result is added, so a repeated
                // buffer never counts twice.
                currentCalibrationSolution.IsAlreadyUsed = operationResults.Exists(result1 => Equals(result1.SolutionValue, new pH(SolutionUserEnteredValue.Value)));
                if (currentCalibrationSolution.IsAlreadyUsed)
                {
                    currentCalibrationSolution.AddAlarm(ResultAlarms.CalibrationSolutionAlreadyUsed);
                    Logger.Log(LoggerSeverity.Information, "RUN", "{0}.ProcessCalibrationMeasurementResult: Buffer already used!", ClassName);
                    return;
                }

                // Example: with 5 allowed solutions, the fifth accepted one sets
                // IsMaxCalibrationSolutionsReached.
                CalibrationData.NumberOfCalibrationSolutionsRecognized++;
                CalibrationData.IsMaxCalibrationSolutionsReached = (CalibrationData.NumberOfCalibrationSolutionsRecognized >= numberOfCalibrationSolutions);

                // Save calculated result
                operationResults.Add(result);
            }
            else
            {
                // Recognize bulb
                pHBuffer buffer;
                if (CalibrationMode == CalibrationMode.Fixed)
                {
                    // Fixed mode does not look at the measurement to pick the buffer. It takes the
                    // configured type at the position given by the number already recognized, so
                    // the count must be below the number of fixed types.
                    buffer = pHBuffer.GetBuffer(_calibrationParameters.FixedBufferTypes[CalibrationData.NumberOfCalibrationSolutionsRecognized]);
                }
                else
                {
                    // Automatic mode identifies the buffer from the voltage, temperature and
                    // probe. Null means no buffer matched.
                    buffer = _recognizer.RecognizeBuffer(measure, temperature, _smartProbe);
                }

                if (buffer != null)
                {
                    currentCalibrationSolution.IsRecognized = true;

                    // Check temperature
                    bool isTemperatureValid = buffer.IsTemperatureInRange(temperature);
                    if (!isTemperatureValid)
                    {
                        Logger.Log(LoggerSeverity.Information, "RUN", "{0}.ProcessCalibrationMeasurementResult: Buffer temperature out of range= {1}", ClassName, temperature);
                    }

                    // Update the data
                    var bufferName = buffer.BufferType.GetDescription();
                    currentCalibrationSolution.Name = bufferName;
                    Logger.Log(LoggerSeverity.Debug, "RUN", "{0}.ProcessCalibrationMeasurementResult: Buffer recognized= {1}", ClassName, bufferName);

                    // Unlike manual mode, duplicates are found by buffer name. Returning here
                    // leaves the counter and the results list unchanged.
                    currentCalibrationSolution.IsAlreadyUsed = operationResults.Exists(result => result.SolutionName == bufferName);
                    if (currentCalibrationSolution.IsAlreadyUsed)
                    {
                        currentCalibrationSolution.AddAlarm(ResultAlarms.CalibrationSolutionAlreadyUsed);
                        Logger.Log(LoggerSeverity.Information, "RUN", "{0}.ProcessCalibrationMeasurementResult: Buffer already used!", ClassName);
                        return;
                    }

                    CalibrationData.NumberOfCalibrationSolutionsRecognized++;
                    CalibrationData.IsMaxCalibrationSolutionsReached = (CalibrationData.NumberOfCalibrationSolutionsRecognized >= numberOfCalibrationSolutions);

                    // Create result data
                    var pH = new pH(buffer.CalculatePH(temperature));
                    var result = new ElectrodeOperationResult(measurementResult, DateTime.Now, null)
                    {
                        SolutionName = bufferName,
                        SolutionValue = pH,
                        Alarms = measurementResult.Alarms
                    };

                    // out of range
                    if (!isTemperatureValid)
                    {
                        result.AddAlarm(ResultAlarms.MeasureTemperatureOutOfRange);
                    }

                    // Same low-limit offset check as in manual mode, applied to the
                    // temperature-corrected buffer pH.
                    if (result.SolutionValue.Value < _smartProbe.pHLimitLow)
                    {
                        result.AddAlarm(ResultAlarms.CalibrationOffsetOutOfRange);
                    }

                    // The result is added only after the counter was incremented above, so the
                    // counter stays equal to the number of accepted results.
                    currentCalibrationSolution.SolutionValue = result.SolutionValue;
                    currentCalibrationSolution.AddAlarm(result.Alarms);
                    operationResults.Add(result);
                }
                else
                {
                    // An unrecognized buffer changes neither the counter nor the results, so the
                    // user can measure again.
                    currentCalibrationSolution.IsRecognized = false;
                    Logger.Log(LoggerSeverity.Information, "RUN", "{0}ProcessCalibrationMeasurementResult: Buffer not recognized. Meas.={1}", ClassName, measureString);
                }
            }
        }

        /// <summary>
        /// Calculates specific calibration result.
        /// </summary>
        /// <param name="operationResults">Electrode operation results.</param>
        /// <returns>Calibration result.</returns>
        protected override ElectrodeCalibrationResult<SpecificElectrodeCalibrationResult> CalculateSpecificCalibrationResult(
            IEnumerable<ElectrodeOperationResult> operationResults)
        {
            SlopeOffset slopeOffset;
            // The single-buffer path uses only the first result and adjusts the original
            // slope/offset saved in SetElectrodeCalibrationDescription, together with
            // _smartProbe.pHIso.
            if (CalibrationData.NumberOfCalibrationSolutionsRecognized == 1)
            {
                var operationResult = operationResults.First();
                // Call One Buffer Calibration method
                var standardBuffer = new pHStandardBuffer
                {
                    Index = 1,
                    pHAtStandardTemperature = operationResult.SolutionValue.Value,
                    Measure = (Voltage)operationResult.MeasurementResult.SecondaryResult,
                    Temperature = operationResult.MeasurementResult.Temperature
                };
                slopeOffset = CalculationpHCalibration.CalculateCalibrationOneBuffer(standardBuffer, _originalSlopeOffset, _smartProbe.pHIso);
            }
            else
            {
                // Call Multi Buffers calibration method
                var index = 1;
                var standardBuffers = new List<pHStandardBuffer>();
                Celsius temperature;
                foreach (var operationResult in operationResults)
                {
                    temperature = operationResult.MeasurementResult.Temperature;
                    standardBuffers.Add(new pHStandardBuffer
                    {
                        Index = index++,
                        pHAtStandardTemperature = operationResult.SolutionValue.Value,
                        Measure = (Voltage)operationResult.MeasurementResult.SecondaryResult,
                        Temperature = temperature
                    });
                }

                // Call multi buffer calibration
                slopeOffset = CalculationpHCalibration.CalculateCalibrationMultiBuffers(standardBuffers, _smartProbe.pHIso);
            }

            Logger.Log(LoggerSeverity.Debug, "RUN", "{0}.ElectrodeCalibrationResult: Electrode calibration result= {1}", ClassName, slopeOffset);

            // Create electrode calibration result and add it to collection
            var specificCalibrationResult = new pHElectrodeCalibrationResult(
                new pHSlope(slopeOffset.Slope),
                slopeOffset.Offset,
                DateTime.Now);

            // The result is returned even when out of limits. Offset and slope alarms are
            // independent, so both can be present.
            var electrodeCalibrationResult = new ElectrodeCalibrationResult<SpecificElectrodeCalibrationResult>(specificCalibrationResult);
            var myParameters = (pHCalibrationParameters)CalibrationParameters;
            // The offset is checked in its raw form against OffsetLimit.
            if (!myParameters.OffsetLimit.Include(slopeOffset.Offset))
            {
                electrodeCalibrationResult.AddAlarm(ResultAlarms.CalibrationOffsetOutOfRange);
            }

            // The slope is checked as its sensibility, not its raw value, against SlopeLimit.
            double sensibility = specificCalibrationResult.Slope.Sensibility;
            if (!myParameters.SlopeLimit.Include(sensibility))
            {
                electrodeCalibrationResult.AddAlarm(ResultAlarms.CalibrationSlopeOutOfRange);
            }

            return electrodeCalibrationResult;
        }

        /// <summary>
        /// Sets calibration result into smart probe.
        /// </summary>
        /// <param name="calibrationResult">Calibration result.</param>
        /// <param name="currentUser">Current user.</param>
        protected override void SetCalibrationResultIntoSmartProbe(
            ElectrodeCalibrationResult<SpecificElectrodeCalibrationResult> calibrationResult,
            User currentUser)
        {
            // Any other result type is ignored and the probe stays unchanged.
            var result = calibrationResult.SpecificCalibrationResult as pHElectrodeCalibrationResult;

            if (result == null)
            {
                return;
            }

            // Slope and offset are narrowed to float for the probe. currentUser is dereferenced,
            // so a null user throws NullReferenceException.
            _smartProbe.SetpHCalibrationResult(
                result.Date,
                (float)result.Slope.Value,
                (float)result.Offset,
                currentUser.Name);
        }
        #endregion
    }
}
