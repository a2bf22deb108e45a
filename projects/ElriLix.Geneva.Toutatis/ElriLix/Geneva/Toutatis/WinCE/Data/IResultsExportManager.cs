using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Result Export Error.
    /// </summary>
    public enum ExportError
    {
        /// <summary>
        /// No error.
        /// </summary>
        NoError,

        /// <summary>
        /// File access error.
        /// </summary>
        FileAccess,

        /// <summary>
        /// Generic serialization error.
        /// </summary>
        Serialization
    }

    public interface IResultsExportManager
    {
        TemperatureUnit TemperatureUnit { get; set; }

        ExportError ExportCsv(IEnumerable<ToutatisResult> results);

        ExportError ExportCsv(List<ElectrodeCalibrationHistory> results, string electrodeName);

        ExportError ExportCsv(IEnumerable<SyringeTestResults> results);
    }
}
