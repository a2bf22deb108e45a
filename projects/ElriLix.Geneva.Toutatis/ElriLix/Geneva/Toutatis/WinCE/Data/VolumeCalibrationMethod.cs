using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class VolumeCalibrationMethod : AnalysisMethod
    {
        /// <summary>
        /// Defines the parameters to calculate result.
        /// </summary>
        public VolumeCalculationParameters Calculation { get; set; }
        public StandardSolution StandardSolution { get; set; }
        public SolutionType SolutionType { get; set; }
    }
}
