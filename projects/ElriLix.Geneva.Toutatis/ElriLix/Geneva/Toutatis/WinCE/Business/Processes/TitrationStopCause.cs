/*
 * Tells why a titration ended; NotYetStopped is 0, so a field of this type that was never set
 * reads NotYetStopped.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Why a titration stopped.
    /// </summary>
    public enum TitrationStopCause
    {
        NotYetStopped,
        LastEQPReached,
        MaxVolumeReached,
        MaxOrdinateReached,
        MaxTimeReached,
        FlatSignalDetected,
        KFCellOverflow,
        UserStop,
        UserSkip,
        SystemError
    }
}
