using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Worker that regulates a KF cell and notifies its state.
    /// </summary>
    public interface IKFRegulationInformationProvider
    {
        /// <summary>Raised when the KF regulation information changes.</summary>
        event EventHandler<KFRegulationUpdatedEventArgs> KFRegulationUpdated;

        /// <summary>Whether the KF cell overflow was detected.</summary>
        bool OverflowDetected { get; }
    }
}
