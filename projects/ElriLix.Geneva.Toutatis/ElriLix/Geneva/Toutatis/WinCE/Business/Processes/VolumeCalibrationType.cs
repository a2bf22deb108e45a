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
        /// <summary>Same as None: the titration worker weighs a weighed sample or standard after the titration of a sample analysis or titrant calibration.</summary>
        EndPoint = None
    }
}
