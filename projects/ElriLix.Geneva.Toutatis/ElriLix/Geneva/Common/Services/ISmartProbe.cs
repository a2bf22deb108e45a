using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Intellical with services
    /// </summary>
    public interface ISmartProbe : IElectrodeDescription, IMeasureProvider, IMagnitudeConverter
    {
        #region Calibration
        /// <summary>
        /// Gets the information related to the current calibration set.
        /// </summary>
        /// <returns>Null if no Calibration Information is available.
        /// Otherwise the collection of Key Value pairs describing the calibration settings.</returns>
        IEnumerable<KeyValuePair<string, string>> CalibrationInformation { get; }

        IEnumerable<ElectrodeCalibrationHistory> CalibrationHistories { get; }
        #endregion Calibration

        #region Counter

        /// <summary>
        /// Gets or sets the reminder from Measure counter
        /// </summary>
        /// <value>The remenda.</value>
        int Reminder {get; set;}

        /// <summary>
        /// Gets whether calibration has expired or not.
        /// True if calibration has expired. Otherwise false.
        /// </summary>
        bool CalibrationExpired { get; }

        #endregion Counter


        #region SAIO/Legacy Extending services

        /// <summary>
        /// Sets the pt pt working mode.
        /// </summary>
        /// <param name="workingMode">The pt working mode.</param>
        /// <returns>True on success. Otherwise false.</returns>
        bool SetPtPtWorkingMode(PtPtWorkingMode workingMode);

        /// <summary>
        /// Sets the imposed current value.
        /// </summary>
        /// <param name="uA">The UA value.</param>
        /// <returns>True on success. Otherwise false.</returns>
        bool SetPtPtImposedCurrentValue(int uA);

        /// <summary>
        /// Sets the imposed voltage value.
        /// </summary>
        /// <param name="mV">The mV value.</param>
        /// <returns>True on success. Otherwise false.</returns>
        bool SetPtPtImposedVoltageValue(int mV);

        /// <summary>
        /// Sets the measurement rateas high sample rate.
        /// </summary>
        /// <returns>True on success. Otherwise false.</returns>
        bool SetPtPtHighSampleRateMode();

        /// <summary>
        /// Plugs Legacy Adapter into the current port
        /// </summary>
        /// <param name="legacyArguments"></param>
        void LegacyAdapterToStandardIntelliCal(ElriLix.Geneva.Toutatis.WinCE.Data.LegacyDataArguments legacyArguments);

        /// <summary>
        /// Disconnects a Legacy Electrode.
        /// </summary>
        void LegacyAdapterDisconnect();

        /// <summary>
        /// Resets the legacy adapter to working state.
        /// </summary>
        void LegacyAdapterReset();

        /// <summary>
        /// Gets the legacy parameters.
        /// </summary>
        /// <returns></returns>
        double GetLegacyParameters();

        /// <summary>
        /// Saves the legacy parameters.
        /// </summary>
        /// <param name="nameId">The nameId.</param>
        void SaveLegacyParameters(string nameId, double manualTemperature);

        void SaveLegacyParameters(string nameId, double manualTemperature, double pHiso);

        double MinimumTemperatureAllowed { get; }

        double LegacyMinimumTemperatureAllowed(ParameterId parameterId);

        double MaximumTemperatureAllowed { get; }

        double LegacyMaximumTemperatureAllowed(ParameterId parameterId);

        double ManualTemperature { get; }

        bool IsCalibrable { get; }

        #endregion SAIO/Legacy Extending services
    }
}
