using System;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Provides services dedicated to Calibrable Intellical pH
    /// </summary>
    public interface IpHCalibrableSmartProbe : ICalibrableSmartProbe
    {
        /// <summary>
        /// pH Isopotential (pH0)
        /// </summary>
        double pHIso { get; }

        /// <summary>
        /// Pairwise pH point lower limit (good calibration below given pH)
        /// </summary>
        double pHLimitLow { get; }

        /// <summary>
        /// Pairwise pH point upper limit (good calibration above given pH)
        /// </summary>
        double pHLimitHigh { get; }

        /// <summary>
        /// Currently active (calibration) slope and offset.
        /// Will either refer to Factory Calibration or User Calibration depending on the SlopeOffsetSettings property.
        /// </summary>
        SlopeOffset pHCurrentSlopeOffset { get; }

        #region Calibrate With Result service

        /// <summary>
        /// Sets the Calibration result
        /// </summary>
        /// <param name="date">The <see cref="DateTime"/> when the calibration was done.</param>
        /// <param name="finalSlope">The slope calculated during the calibration process <see cref="SlopeResult"/>.slope.</param>
        /// <param name="finalOffset">The offset calculated during the calibration process <see cref="SlopeResult"/>.offset.</param>
        /// <param name="operatorId"> The Operator Id <see cref="ElectrodeCalibrationHistory"/></param>
        void SetpHCalibrationResult(DateTime date, float finalSlope, float finalOffset, string operatorId);
        #endregion Calibrate With Result service
    }

}
