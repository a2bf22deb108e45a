using System;
using System.Collections.ObjectModel;
using ElriLix.Geneva.Common.Data;


namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Contains different pumps that can be managed independently or at the same time
    /// </summary>
    public interface IPumpsContainer
    {
        /// <summary>
        /// Starts a particular pump.
        /// </summary>
        /// <param name="pumpId">Which pump to be started.</param>
        /// <returns>True on success; False otherwise.</returns>
        bool StartPump(PumpId pumpId);

        /// <summary>
        /// Starts a particular pump during a given time unit.
        /// </summary>
        /// <param name="pumpId">Which pump to be started.</param>
        /// <param name="seconds">The amount of seconds to be stopped.</param>
        /// <returns>True on success; False otherwise.</returns>
        bool StartPump(PumpId pumpId, double seconds);

        /// <summary>
        /// Starts all pumps.
        /// </summary>
        /// <returns>True on success; False otherwise.</returns>
        bool StartAllPumps();

        /// <summary>
        /// Stops a particular pump.
        /// </summary>
        /// <param name="pumpId">The pump to be stopped.</param>
        /// <returns>True on success; False otherwise.</returns>
        bool StopPump(PumpId pumpId);

        /// <summary>
        /// Stops all pumps.
        /// </summary>
        /// <returns>True on success; False otherwise.</returns>
        bool StopAllPumps();

        /// <summary>
        /// Gets the count of pumps.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets the pumps context.
        /// </summary>
        ReadOnlyCollection<PumpId> InstalledPumps { get; }

        /// <summary>
        /// Gets the runing pumps Ids.
        /// </summary>
        ReadOnlyCollection<PumpId> StartedPumps { get; }

        /// <summary>
        /// Occurs when a pumping is terminated.
        /// </summary>
        event EventHandler<PumpingElapsedEventArgs> PumpingElapsed;
    }
}
