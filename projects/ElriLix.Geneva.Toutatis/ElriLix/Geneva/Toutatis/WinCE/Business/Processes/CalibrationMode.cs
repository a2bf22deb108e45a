namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// How the buffers or standards of an electrode calibration are given.
    /// </summary>
    public enum CalibrationMode
    {
        None,
        Automatic,
        Fixed,
        pHManual,
        ConductivityManual
    }
}
