using System;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Provides measurements
    /// </summary>
    public interface IMeasureProvider
    {
        /// <summary>
        /// Fires the Measurement
        /// </summary>
        event EventHandler<MeasureReceivedEventArgs> MeasureReceived;

        /// <summary>
        /// Uses the next simulation data.
        /// </summary>
        void UseNextSimulationData();

        /// <summary>
        /// Sets the conductivity temperature compensation.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="temperatureCoefficient">The temperature coefficient.</param>
        /// <param name="referenceTemperature">The reference temperature.</param>
        void SetConductivityTemperatureCompensation(ConductivityTemperatureCompensationType type, double temperatureCoefficient, Celsius referenceTemperature);

        /// <summary>
        /// Resets the temperature compensation.
        /// </summary>
        void ResetTemperatureCompensation();

        bool ElectrodeHasBeenDisconnected { get; set; }
    }
}
