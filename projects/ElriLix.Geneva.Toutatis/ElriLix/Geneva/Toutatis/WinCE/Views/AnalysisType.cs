/*
 * Kinds of analysis. VolumeCalibration is zero and the default.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public enum AnalysisType
    {
        VolumeCalibration,
        TitrantCalibration,
        Sample,
        Calibration,
        Standardization,
        SyringeInterferantTest,
        Validation,
        Volume
    }
}
