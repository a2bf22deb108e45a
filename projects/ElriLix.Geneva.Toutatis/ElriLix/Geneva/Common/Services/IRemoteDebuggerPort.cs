namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Allows Labview local or remote connection to computer over Ethernet
    /// or over the COM2 of the instrument.
    /// The access of the COM2 of the instrument is locked by a mutex. Hence the Balance
    /// and the IRemoteDebugger can exchange with LabView safely even if they both try to 
    /// communicate with LabView at the same time.
    /// This interface is used by the class that currently has access to the COM2, typically the Balance.
    /// </summary>
    public interface IRemoteDebuggerPort
    {
        /// <summary>
        /// Opens the serial port.
        /// The caller shouldn't try to send any requests if the IRemoteDebugger is not opened.
        /// </summary>
        /// <returns>True if the port is correctly opened, False otherwise.</returns>
        bool Open();

        /// <summary>
        /// Writes the specified text with the serial port.
        /// </summary>
        /// <param name="text">The text.</param>
        void Write(string text);

        /// <summary>
        /// Closes the serial port. 
        /// </summary>
        void Close();
    }
}
