using System;
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Abstract class that is a base for specialized electrode calibration worker class.
    /// </summary>
    internal abstract class SpecializedElectrodeCalibrationWorker
    {
        #region Constants

        /// <summary>
        /// Default maximum number of buffers.
        /// </summary>
        protected const int DefaultMaximumNumberOfBuffers = 5;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when [select user choice event].
        /// </summary>
        public event EventHandler<EventArgs> SelectUserChoiceEvent;

        #endregion

        #region Attributes

        private readonly ILogger _logger;

        private readonly ElectrodeCalibrationData _calibrationData;

        private readonly ElectrodeCalibrationParameters _calibrationParameters;

        internal TemperatureUnit _temperatureUnit;

        #endregion

        #region Abstract members

        internal abstract CalibrationMode CalibrationMode { get; }

        internal abstract void SetCalibrationSolutionsInformation();

        internal abstract void SetElectrodeCalibrationDescription();

        internal abstract void SetCalibrationSolutionModeData();

        internal abstract void ProcessCalibrationMeasurementResult(List<ElectrodeOperationResult> operationResults);

        protected abstract void SetCalibrationResultIntoSmartProbe(
            ElectrodeCalibrationResult<SpecificElectrodeCalibrationResult> calibrationResult,
            User currentUser);

        protected abstract
            ElectrodeCalibrationResult
            <SpecificElectrodeCalibrationResult> CalculateSpecificCalibrationResult(
            IEnumerable<ElectrodeOperationResult> operationResults);

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SpecializedElectrodeCalibrationWorker" /> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="calibrationData">The electrode calibration data.</param>
        /// <param name="calibrationParameters">The electrode calibration parameters.</param>
        /// <param name="solutionUserEnteredValue">The user entered value.</param>
        /// <param name="temperatureUnit">The temperature unit.</param>
        protected SpecializedElectrodeCalibrationWorker(
            ILogger logger,
            ElectrodeCalibrationData calibrationData,
            ElectrodeCalibrationParameters calibrationParameters,
            NumericInput<double> solutionUserEnteredValue,
            TemperatureUnit temperatureUnit)
        {
            if (logger == null)
            {
                throw new ArgumentNullException("logger");
            }

            _logger = logger;
            if (calibrationData == null)
            {
                throw new ArgumentNullException("calibrationData");
            }

            _calibrationData = calibrationData;
            if (calibrationParameters == null)
            {
                throw new ArgumentNullException("calibrationParameters");
            }

            _calibrationParameters = calibrationParameters;
            if (solutionUserEnteredValue == null)
            {
                throw new ArgumentNullException("solutionUserEnteredValue");
            }

            SolutionUserEnteredValue = solutionUserEnteredValue;
            _temperatureUnit = temperatureUnit;
        }

        #endregion

        /// <summary>
        /// Initializes the specified electrode calibration worker.
        /// </summary>
        /// <param name="measureProvider">The measure provider.</param>
        public void Initialize(ISmartProbe measureProvider)
        {
            measureProvider.ResetTemperatureCompensation();
        }

        /// <summary>
        /// Terminates the specified measure provider.
        /// </summary>
        public virtual void Terminate()
        {
            // Nothing by default
        }

        /// <summary>
        /// Calculates the electrode result.
        /// </summary>
        /// <param name="operationResults">Operations result.</param>
        internal void CalculateCalibrationResult(List<ElectrodeOperationResult> operationResults)
        {
            // Store the values
            CalibrationData.CalibrationResult = CalculateSpecificCalibrationResult(operationResults);

            double minTemp = double.MaxValue;
            double maxTemp = double.MinValue;
            foreach (ElectrodeOperationResult result in operationResults)
            {
                CalibrationData.CalibrationResult.OperationResults.Add(result);
                CalibrationData.CalibrationResult.AddAlarm(result.Alarms);
                CalibrationData.CalibrationResult.AddAlarm(result.MeasurementResult.Alarms);

                Celsius celsius = result.MeasurementResult.Temperature;
                minTemp = Math.Min(minTemp, celsius.Value);
                maxTemp = Math.Max(maxTemp, celsius.Value);
            }

            // If different between max and min is too big, → Error
            if (maxTemp - minTemp > CalibrationParameters.MaximumTemperatureVariationInDegreeC)
            {
                CalibrationData.CalibrationResult.AddAlarm(ResultAlarms.CalibrationTemperatureVariationTooHigh);
            }
        }

        #region Properties

        /// <summary>
        /// Electrode calibration user entered value
        /// </summary>
        protected NumericInput<double> SolutionUserEnteredValue { get; private set; }

        /// <summary>
        /// Logger for the smart probe.
        /// </summary>
        protected ILogger Logger
        {
            get
            {
                return _logger;
            }
        }

        /// <summary>
        /// Calibration data.
        /// </summary>
        protected ElectrodeCalibrationData CalibrationData
        {
            get
            {
                return _calibrationData;
            }
        }

        /// <summary>
        /// Calibration parameters.
        /// </summary>
        internal ElectrodeCalibrationParameters CalibrationParameters
        {
            get
            {
                return _calibrationParameters;
            }
        }

        #endregion

        internal void SetCalibrationResultIntoSmartProbe(User currentUser)
        {
            this.SetCalibrationResultIntoSmartProbe(CalibrationData.CalibrationResult, currentUser);
        }

        /// <summary>
        /// Raises the <see cref="SelectUserChoiceEvent" /> event.
        /// </summary>
        protected void OnSelectUserChoiceEvent()
        {
            var selectUserChoiceEvent = SelectUserChoiceEvent;
            if (selectUserChoiceEvent == null)
            {
                return;
            }

            selectUserChoiceEvent(this, null);
        }
    }
}
