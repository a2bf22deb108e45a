using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Worker that notifies the measurements it receives.
    /// </summary>
    public interface IMeasurementProvider
    {
        /// <summary>Raised on each new measurement.</summary>
        event EventHandler<MeasurementEventArgs> MeasureReceived;
    }
}
