/*
 * Runs the conductivity-specific steps of an electrode calibration on top of
 * SpecializedElectrodeCalibrationWorker. It reads the mode from the parameters, fills the
 * user-input field and the display texts, and turns each measurement into an operation result. It
 * then computes the cell constant, which is written back to the smart probe. Most methods start by
 * reading CalibrationMode to choose between a manually entered standard and a fixed standard whose
 * value depends on temperature. State is shared through the base class's CalibrationData,
 * CalibrationParameters and SolutionUserEnteredValue, so the value the user enters in manual mode
 * is read again when the result is computed.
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

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes {
    internal class ConductivityCalibrationWorker : SpecializedElectrodeCalibrationWorker {
        private const string ClassName = "ConductivityCalibrationWorker";

        private readonly ConductivityCalibrationParameters _calibrationParameters;
        private readonly IConductivityCalibrableSmartProbe _smartProbe;


        internal ConductivityCalibrationWorker(ILogger logger, IConductivityCalibrableSmartProbe smartProbe,
            ElectrodeCalibrationData calibrationData, ElectrodeCalibrationParameters calibrationParameters,
            NumericInput<double> solutionUserEnteredValue, TemperatureUnit temperatureUnit)
            : base(logger, calibrationData, calibrationParameters, solutionUserEnteredValue, temperatureUnit) {
            Logger.Log(LoggerSeverity.Verbose, ClassName, "CTOR");

            // The cast runs before the probe null check, so parameters of any other type throw
            // InvalidCastException even when smartProbe is valid.
            _calibrationParameters = (ConductivityCalibrationParameters) calibrationParameters;

            if (smartProbe == null) {
                throw new ArgumentNullException("smartProbe");
            }
            _smartProbe = smartProbe;
        }


        /// <summary>
        /// Maps the parameter's calibration type onto the shared CalibrationMode. Any other type is
        /// logged as an error and yields None. The methods below then handle None like the fixed
        /// mode wherever they use an if/else.
        /// </summary>
        internal override CalibrationMode CalibrationMode {
            get {
                ConductivityCalibrationType currentCalibrationMode = ((ConductivityCalibrationParameters) CalibrationParameters).CalibrationType;
                switch (currentCalibrationMode) {
                    case ConductivityCalibrationType.Fixed:
                        return CalibrationMode.Fixed;

                    case ConductivityCalibrationType.Manual:
                        return CalibrationMode.ConductivityManual;

                    default:
                        Logger.Log(LoggerSeverity.Error, "RUN", "{0}.GetCalibrationMode: Unknown calibration type={1}", ClassName, currentCalibrationMode);
                        return CalibrationMode.None;
                }
            }
        }


        internal override void SetCalibrationSolutionModeData() {
            // The current solution's measured result must be a Conductivity, otherwise the cast
            // throws.
            var conductivity = (Conductivity) CalibrationData.CurrentCalibrationSolution.MeasurementResult.Result;

            SolutionUserEnteredValue.Value = conductivity.Value;
            SolutionUserEnteredValue.Resolution = conductivity.Resolution;
            SolutionUserEnteredValue.Unit = conductivity.Unit.GetDescription();
            // The user may enter a value from half to one and a half times the measured one. For
            // example, a reading of 1413 allows 706.5 to 2119.5.
            SolutionUserEnteredValue.Minimum = conductivity.Value * 0.5;
            SolutionUserEnteredValue.Maximum = conductivity.Value * 1.5;
            SolutionUserEnteredValue.InformationMessage = string.Format(CultureInfo.CurrentCulture, Resources.CalibrationSolutionEnteringAdvice,
                Resources.CalibrationStandard,
                CalibrationData.CurrentCalibrationSolution.MeasurementResult.Temperature.ToString(_temperatureUnit));
            SolutionUserEnteredValue.Description = Resources.Conductivity;
            // The select handler of the input is wired to the base class's user-choice callback.
            SolutionUserEnteredValue.ActionOnSelect = OnSelectUserChoiceEvent;
        }

        /// <summary>
        /// Fills the texts the calibration screens show. The solution names come first because the
        /// advices and set description below are built from them.
        /// </summary>
        internal override void SetCalibrationSolutionsInformation() {
            if (CalibrationMode == CalibrationMode.ConductivityManual) {
                List<string> calibrationSolutionsNames = new List<string> {
                    string.Format(CultureInfo.CurrentCulture, Resources.CalibrationManualModeStandardNameDescription)
                };
                CalibrationData.CalibrationSolutionsNames = calibrationSolutionsNames;
                CalibrationData.CalibrationSolutionSetName = string.Format(CultureInfo.CurrentCulture, Resources.CalibrationManualModeSolutionName);
                // In manual mode the solution name is the next ordinal: with 0 solutions
                // recognized it becomes "1", with 1 it becomes "2".
                CalibrationData.CalibrationSolutionName = (CalibrationData.NumberOfCalibrationSolutionsRecognized + 1).ToString(CultureInfo.InvariantCulture);
            } else if (CalibrationMode == CalibrationMode.Fixed) {
                List<string> calibrationSolutionsNames = new List<string> {
                    _calibrationParameters.FixedStandardType.GetDescription()
                };
                CalibrationData.CalibrationSolutionsNames = calibrationSolutionsNames;
                CalibrationData.CalibrationSolutionSetName = Resources.SolutionSetFixedMode;
                CalibrationData.CalibrationSolutionName = _calibrationParameters.FixedStandardType.GetDescription();
            }
            // If CalibrationMode is None, neither branch runs and these texts use whatever
            // solution names CalibrationData already held.
            CalibrationData.StartAdvices = new List<string> {
                string.Format(CultureInfo.CurrentCulture, Resources.StandardRinse, CalibrationData.CalibrationSolutionName),
                string.Format(CultureInfo.CurrentCulture, Resources.StandardDip, CalibrationData.CalibrationSolutionName)
            };
            CalibrationData.BuffersType = string.Format(CultureInfo.CurrentCulture, Resources.StandardSet, CalibrationData.CalibrationSolutionSetName);
            CalibrationData.BufferOrStandard = Resources.Standard;
            CalibrationData.BufferOrStandardText = Resources.StandardText;
            CalibrationData.BufferOrStandardInProgress = Resources.StandardInProgress;
            CalibrationData.BufferOrStandardStable = Resources.StandardStable;
            CalibrationData.BufferOrStandardUnstable = Resources.StandardUnstable;
            CalibrationData.BufferOrStandardNotRecognized = string.Format(CultureInfo.CurrentCulture, Resources.StandardNotRecognized, Resources.Standard);
            CalibrationData.RecognizedBuffersOrStandards = Resources.RecognizedStandards + ":";
            CalibrationData.BufferTypeOrStandardTypeHeader = string.Format(CultureInfo.CurrentCulture, Resources.StandardType, Resources.Standard);
            CalibrationData.BufferValueOrStandardValueHeader = string.Format(CultureInfo.CurrentCulture, Resources.StandardValue, Resources.Standard);
            CalibrationData.ContinueWithNextBufferOrStandard = string.Format(CultureInfo.CurrentCulture, Resources.ContinueWithNextStandard, Resources.Standard);
        }

        /// <summary>
        /// Publishes the probe's stored cell constant and last calibration date as label/value
        /// pairs for display.
        /// </summary>
        internal override void SetElectrodeCalibrationDescription() {
            CellConstant currentCellConstant = _smartProbe.ConductivityCurrentCellConstant;
            DateTime calibrationDateTime = _smartProbe.CalibrationDateTime;
            var electrodeCalibrationDescription = new List<KeyValuePair<string, string>> {
                new KeyValuePair<string, string>(Resources.CellConstant, currentCellConstant.ToString()),
                new KeyValuePair<string, string>(Resources.ElectrodeCalibrationDate, calibrationDateTime.ToString(CultureInfo.CurrentCulture))
            };
            CalibrationData.ElectrodeCalibrationDescription = electrodeCalibrationDescription;
        }

        /// <summary>
        /// Turns the current measurement into an operation result and marks the current solution as
        /// recognized. It adds the result to the caller's list and updates the recognized count.
        /// </summary>
        internal override void ProcessCalibrationMeasurementResult(List<ElectrodeOperationResult> operationResults) {
            CalibrationSolutionData currentCalibrationSolution = CalibrationData.CurrentCalibrationSolution;
            MeasurementResult measurementResult = currentCalibrationSolution.MeasurementResult;

            Conductivity currentSolutionValue;
            string currentCalibrationSolutionName;
            if (CalibrationMode == CalibrationMode.ConductivityManual) {
                // Maps the unit text shown to the user, which was produced by GetDescription
                // during input setup, back to a ConductivityUnit.
                var conductivityUnit = (ConductivityUnit) EnumHelper.ParseDescription(ConductivityUnit.uSPerCm,
                    SolutionUserEnteredValue.Unit);
                currentSolutionValue = new Conductivity(SolutionUserEnteredValue.Value, conductivityUnit, SolutionUserEnteredValue.Resolution);
                currentCalibrationSolutionName = string.Format(CultureInfo.CurrentCulture, Resources.CalibrationManualStandardName);
                // In manual mode the solution is named after the value it holds, while the
                // operation result keeps the generic manual-standard name.
                currentCalibrationSolution.Name = currentSolutionValue.CompleteRepresentation;
            } else {
                ConductivityStandardType currentFixedStandardType = ((ConductivityCalibrationParameters) CalibrationParameters).FixedStandardType;
                ConductivityStandard conductivityStandard = ConductivityStandard.GetStandard(currentFixedStandardType);
                // In fixed mode the reference value is the standard's conductivity at the
                // temperature measured with the solution.
                currentSolutionValue = conductivityStandard.CalculateConductivity(measurementResult.Temperature);
                currentCalibrationSolutionName = currentFixedStandardType.GetDescription();
                currentCalibrationSolution.Name = currentCalibrationSolutionName;
            }

            var operationResult = new ElectrodeOperationResult(measurementResult, DateTime.Now) {
                SolutionName = currentCalibrationSolutionName,
                SolutionValue = currentSolutionValue,
                Alarms = measurementResult.Alarms
            };
            currentCalibrationSolution.SolutionValue = operationResult.SolutionValue;
            // The solution is set as recognized just above, so each call adds one to the
            // recognized count.
            currentCalibrationSolution.IsRecognized = true;
            currentCalibrationSolution.AddAlarm(operationResult.Alarms);

            operationResults.Add(operationResult);

            if (currentCalibrationSolution.IsRecognized) {
                CalibrationData.NumberOfCalibrationSolutionsRecognized += 1;
            }
            // One recognized solution is enough to reach the maximum, so this calibration uses a
            // single point.
            CalibrationData.IsMaxCalibrationSolutionsReached = CalibrationData.NumberOfCalibrationSolutionsRecognized > 0;
        }

        /// <summary>
        /// Computes the cell constant from the first operation result only. An empty sequence makes
        /// First throw, so at least one result is a precondition.
        /// </summary>
        protected override ElectrodeCalibrationResult<SpecificElectrodeCalibrationResult> CalculateSpecificCalibrationResult(
            IEnumerable<ElectrodeOperationResult> operationResults) {
            double cellConstantValue = double.NaN;
            var firstOperationResult = operationResults.First();
            // The temperature check applies only to fixed standards; in manual mode this flag
            // stays true.
            bool isTemperatureInRange = true;

            try {
                Conductivity conductivity;
                if (CalibrationMode == CalibrationMode.ConductivityManual) {
                    var conductivityUnit = (ConductivityUnit) EnumHelper.ParseDescription(ConductivityUnit.uSPerCm,
                        SolutionUserEnteredValue.Unit);
                    conductivity = new Conductivity(SolutionUserEnteredValue.Value, conductivityUnit,
                        SolutionUserEnteredValue.Resolution);
                } else {
                    ConductivityStandard currentConductivityStandard =
                        ConductivityStandard.GetStandard(((ConductivityCalibrationParameters) CalibrationParameters).FixedStandardType);
                    isTemperatureInRange = currentConductivityStandard.IsTemperatureInRange(firstOperationResult.MeasurementResult.Temperature);
                    conductivity = currentConductivityStandard.CalculateConductivity(firstOperationResult.MeasurementResult.Temperature);
                }
                // The measurement's secondary result must be a Conductance, otherwise the cast
                // throws.
                var conductance = (Conductance) firstOperationResult.MeasurementResult.SecondaryResult;
                // Conductivity in S/m divided by conductance in S gives the constant in 1/m, and
                // dividing by 100 gives 1/cm. For example, 1413 µS/cm is 0.1413 S/m. With 0.0002 S
                // this gives 706.5 1/m, which becomes 7.065 1/cm.
                cellConstantValue = conductivity.ConvertTo(ConductivityUnit.SPerM)/conductance.Siemens;
                cellConstantValue /= 100.0;
            } catch (ArithmeticException) {
                Logger.Log(LoggerSeverity.Error, "RUN", "{0}.ElectrodeCalibrationResult: ArithmeticException", ClassName);
            }

            var calibrationResult = new ConductivityElectrodeCalibrationResult(cellConstantValue, DateTime.Now);
            var electrodeCalibrationResult = new ElectrodeCalibrationResult<SpecificElectrodeCalibrationResult>(calibrationResult);

            ConductivityCalibrationParameters conductivityCalibrationParameters = (ConductivityCalibrationParameters) CalibrationParameters;
            // An out-of-limit constant is reported as an alarm on the result rather than stopping
            // the calibration.
            if (!conductivityCalibrationParameters.CellConstantLimit.Include(cellConstantValue)) {
                electrodeCalibrationResult.AddAlarm(ResultAlarms.CalibrationCellConstantOutOfRange);
            }
            if (!isTemperatureInRange) {
                electrodeCalibrationResult.AddAlarm(ResultAlarms.CalibrationSolutionTemperatureOutOfRange);
            }

            return electrodeCalibrationResult;
        }

        protected override void SetCalibrationResultIntoSmartProbe(ElectrodeCalibrationResult<SpecificElectrodeCalibrationResult> calibrationResult,
            User currentUser) {
            // Results of any other type are ignored, so nothing is written to the probe.
            var calibrationResultContent = calibrationResult.SpecificCalibrationResult as ConductivityElectrodeCalibrationResult;
            if (calibrationResultContent == null) {
                return;
            }

            // The cell constant is narrowed to float when stored on the probe, together with the
            // result date and the user's name.
            _smartProbe.SetConductivityCalibrationResult(calibrationResultContent.Date, (float) calibrationResultContent.CellConstant.Value,
                currentUser.Name);
        }
    }
}
