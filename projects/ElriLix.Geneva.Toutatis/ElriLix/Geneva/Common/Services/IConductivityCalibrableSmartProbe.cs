using System;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Provides services dedicated to Calibrable Intellical Conductivity
    /// </summary>
    public interface IConductivityCalibrableSmartProbe : ICalibrableSmartProbe
    {
        #region Calibrate With Result information

        /// <summary>
        /// Sets the Calibration result
        /// </summary>
        /// <param name="date">The <see cref="DateTime"/> when the calibration was done.</param>
        /// <param name="cellConstant">The cellConstant calculated during the calibration process <see cref="CellConstantResult"/>.Value.</param>
        /// <param name="operatorId"> The Operator Id <see cref="ElectrodeCalibrationHistory"/></param>
        void SetConductivityCalibrationResult(DateTime date, float cellConstant, string operatorId);

        /// <summary>
        /// gets the current cell constant
        /// </summary>
        CellConstant ConductivityCurrentCellConstant { get; }
        #endregion Calibrate With Result service
    }
}
