using System;
using System.Collections.Generic;

namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Observators of Intellical events
    /// </summary>
    public interface ISmartProbeConnector : IEnumerable<ISmartProbe>
    {
        /// <summary>
        /// Starts the Electrode Observation
        /// </summary>
        void StartElectrodeDetection(IEnumerable<string> portNames);

        /// <summary>
        /// Stops the Electrode Observation
        /// </summary>
        void StopElectrodeDetection();

        /// <summary>
        /// Occurs when [intellical connected].
        /// </summary>
        event EventHandler ElectrodeConnected;

        /// <summary>
        /// Occurs when [intellical disconnected].
        /// </summary>
        event EventHandler ElectrodeDisconnected;
    }
}
