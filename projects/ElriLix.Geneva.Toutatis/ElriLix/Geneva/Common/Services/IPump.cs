using System;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Provide services to manipulate a particular pump.
    /// </summary>
    public interface IPump
    {
        /// <summary>
        /// Starts the pump until it is stopped.
        /// </summary>
        /// <returns>True on success. Otherwise false.</returns>
        bool Start();

        /// <summary>
        /// Starts the pump during a given time unit.
        /// </summary>
        /// <param name="seconds">The second.</param>
        /// <returns>True on success. Otherwise false.</returns>
        bool Start(double seconds);

        /// <summary>
        /// Stops the current pump.
        /// </summary>
        /// <returns>True on success. Otherwise false.</returns>
        bool Stop();

        /// <summary>
        /// Gets whether the current pump is running or not.
        /// </summary>
        bool Started { get; }

        /// <summary>
        /// Gets the current pump id.
        /// </summary>
        PumpId PumpId { get; }

        /// <summary>
        /// Occurs when the pumping ended or stopped.
        /// </summary>
        event EventHandler<EventArgs> PumpingElapsed;
    }
}
