namespace ElriLix.Geneva.WinCE.Tools
{
    /// <summary>
    /// Indicates a state change.
    /// </summary>
    public enum ProbeStateMessage
    {
        /// <summary>
        /// Ready for measurement.
        /// </summary>
        Ready = 0,
        /// <summary>
        /// Busy igniting, cooling.
        /// </summary>
        Busy = 1,
        /// <summary>
        /// Error.
        /// </summary>
        Error = 2,
        /// <summary>
        /// No connection.
        /// </summary>
        Disconnected = 3,
        /// <summary>
        /// Connected and created.
        /// </summary>
        Connected = 4,
        /// <summary>
        /// Being installed: detected, its definition being read.
        /// </summary>
        Install = 5,
        /// <summary>
        /// Removed from its port.
        /// </summary>
        Remove = 6
    }
}
