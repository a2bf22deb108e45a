namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Kind of volume calibration run by the analysis sequencers (None: a sample analysis or a titrant calibration).
    /// </summary>
    public enum VolumeCalibrationType
    {
        None,
        /// <summary>Same as None: a sample analysis, whose solution volume is not calibrated.</summary>
        ConstantSolutionVolume = None,
        Sample,
        Titrant1,
        Titrant2,
        EndPoint
    }
}
