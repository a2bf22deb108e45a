namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Process the instrument is running; None when it is idle.
    /// </summary>
    public enum ToutatisProcess
    {
        None,
        /// <summary>Same as None: no process (the lock check of the PC link uses this name).</summary>
        Unknown = None,
        /// <summary>Same as None.</summary>
        Idle = None,
        SampleAnalysis,
        ElectrodeCalibration,
        ReagentCalibration,
        SyringeManagement,
        CleanElectrode,
        ReagentReplacement,
        Purge,
        PumpReplacement
    }
}
