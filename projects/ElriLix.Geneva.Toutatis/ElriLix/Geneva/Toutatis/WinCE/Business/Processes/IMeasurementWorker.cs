using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Measurement worker as seen by the measurement views.
    /// </summary>
    public interface IMeasurementWorker
    {
        /// <summary>Stirrer speed.</summary>
        int StirrerSpeed { get; }

        /// <summary>Stirring delay before the measurement, in seconds.</summary>
        int StirringDelay { get; }

        /// <summary>Maximum time of the stability criteria, in seconds.</summary>
        int MaximumTimeStabilityCriteria { get; }

        /// <summary>Changes the stirrer speed by a step; returns the new speed.</summary>
        int AdjustStirrerSpeed(int variation);

        /// <summary>Raised on each new measurement.</summary>
        event EventHandler<MeasurementEventArgs> MeasureReceived;
    }
}
