namespace ElriLix.Geneva.Common.Services
{
    using System;
    using ElriLix.Geneva.Common.Data;

    /// <summary>
    /// La classe <c>PumpingElapsedEventArgs </c> définit les arguments événements
    /// associés à l'évènement de fin d'action.
    /// </summary>
    public class PumpingElapsedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PumpingElapsedEventArgs"/> event.
        /// </summary>
        /// <param name="pumpId">Pump identifier.</param>
        public PumpingElapsedEventArgs(PumpId pumpId)
        {
            PumpId = pumpId;
        }

        /// <summary>
        /// Gets the pump identifier.
        /// </summary>
        public PumpId PumpId { get; private set; }
    }
}
