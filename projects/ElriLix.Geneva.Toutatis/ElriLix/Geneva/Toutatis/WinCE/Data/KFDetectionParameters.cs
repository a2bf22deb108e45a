namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Karl Fischer detection: the end of the titration is found by the KF regulation (drift threshold, titration
    /// duration of <see cref="KFAdditionParameters"/>), not on the curve.
    /// </summary>
    public class KFDetectionParameters : DetectionParameters
    {
    }
}
