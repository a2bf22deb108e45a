using System;

namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Provide services dedicated to the stirrer.
    /// </summary>
    public interface IStirrer
    {
        /// <summary>
        /// Manually selects a particular stirrer.
        /// </summary>
        /// <param name="stirrerChoice">The stirrer choice.</param>
        void SelectStirrer(StirrerMode stirrerChoice);

        /// <summary>
        /// Detects the kind of stirrer detected.
        /// </summary>
        /// <returns>
        /// The kind of stirrer detected.
        /// </returns>
        StirrerMode ReadStirrer();

        /// <summary>
        /// Starts the stirring.
        /// </summary>
        /// <param name="stirrerSpeed">The stirrer speed expressed in RMP.</param>
        void StartStirring(int stirrerSpeed);

        /// <summary>
        /// Stops the stirring.
        /// </summary>
        void StopStirring();

        /// <summary>
        /// Adjusts the current stirrer speed.
        /// </summary>
        /// <param name="variation">The delta speed to change.</param>
        /// <returns>The new stirrer speed.</returns>
        int AdjustStirrerSpeed(int variation);

        /// <summary>
        /// Gets the CEF or the Ceiling Speed.
        /// </summary>
        /// <returns>The CEF or the Ceiling Speed expressed in RMP.</returns>
        int GetCEF();

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Stirrer"/> is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        bool Enabled { get; set; }

        /// <summary>
        /// Occurs when speed changed.
        /// </summary>
        event EventHandler<SpeedModifiedEventArgs> SpeedModified;
    }
}
