namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Stability status of a measurement.
    /// </summary>
    public enum MeasureStatus
    {
        Measuring,
        Unstable,
        Stable
    }
}
