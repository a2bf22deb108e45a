using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Stirring worker as seen by the stirring view.
    /// </summary>
    public interface IStirringWorker
    {
        /// <summary>Message of the method.</summary>
        string Message { get; }

        /// <summary>Stirring time, in seconds.</summary>
        double Time { get; }

        /// <summary>Stirrer speed.</summary>
        int StirrerSpeed { get; }

        /// <summary>Changes the stirrer speed by a step; returns the new speed.</summary>
        int AdjustStirrerSpeed(int variation);

        /// <summary>Raised on each new measurement.</summary>
        event EventHandler<MeasurementEventArgs> MeasureReceived;
    }
}
