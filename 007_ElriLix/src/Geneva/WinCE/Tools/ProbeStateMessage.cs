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
        Disconnected = 3
    }
}
