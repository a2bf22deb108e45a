using System;
using System.Linq;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Provides services dedicated to Calibrable Intellical
    /// </summary>
    public interface ICalibrableSmartProbe : ISmartProbe
    {

        /// <summary>
        /// The last date of calibration
        /// </summary>
        DateTime CalibrationDateTime { get; }

        #region Calibrate With Result service

        /// <summary>
        /// Writes the specific values resulting from the calibration routine in electrode memory.
        /// </summary>
        /// <returns></returns>
        bool WriteCalibrationResult();

        /// <summary>
        /// Restores the current calibration result to stored result.
        /// </summary>
        void RestoreCurrentCalibrationResultToStoredResult();

        /// <summary>
        /// Used to use the Current Calibration Result.
        /// </summary>
        void UseCurrentCalibrationResult();

        /// <summary>
        /// Used to use the Factory Calibration Result.
        /// </summary>
        void UseFactoryCalibrationResult();

        #endregion Calibrate With Result service
    }
}
