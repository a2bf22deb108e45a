/*
 * Turns toutatis results, one electrode's calibration history or syringe test results into a
 * string of the requested serialisation type, alongside a settable TemperatureUnit.
 */
using System.Collections.Generic;

using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public interface IResultsSerializer
    {
        string Serialize(IEnumerable<ToutatisResult> results, SerialisationType serialisationType);

        string Serialize(List<ElectrodeCalibrationHistory> results, SerialisationType serialisationType, string electrodeName);

        string Serialize(IEnumerable<SyringeTestResults> results, SerialisationType serialisationType);

        TemperatureUnit TemperatureUnit { get; set; }
    }
}
