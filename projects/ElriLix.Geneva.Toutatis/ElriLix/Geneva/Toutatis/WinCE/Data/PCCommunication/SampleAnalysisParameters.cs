namespace ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication
{
    /// <summary>
    /// Sample analysis parameters sent by the PC before it starts an analysis.
    /// </summary>
    public class SampleAnalysisParameters
    {
        /// <summary>Kind of analysis (sample, QC, blank...).</summary>
        public SampleAnalysisType SampleAnalysisType { get; set; }

        /// <summary>Name of the sample.</summary>
        public string SampleName { get; set; }

        /// <summary>Name of the operator.</summary>
        public string UserName { get; set; }
    }
}
