using System;

namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Provides weight
    /// </summary>
    public interface IWeightProvider
    {
        /// <summary>
        /// Fires the weight value
        /// </summary>
        event EventHandler<WeightReceivedEventArgs> WeightReceived;

        /// <summary>
        /// Starts the acquisition.
        /// </summary>
        void StartAquisition();

        /// <summary>
        /// Stops the acquisition.
        /// </summary>
        void StopAquisition();
    }
}
