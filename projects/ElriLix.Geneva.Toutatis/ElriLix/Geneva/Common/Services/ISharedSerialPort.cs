namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Gives access to a serial port shared between the Balance and the Remote Debugger.
    /// </summary>
    public interface ISharedSerialPort
    {
        /// <summary>
        /// Resets the access on the serial port.
        /// </summary>
        void Reset();

        /// <summary>
        /// Gives the access owner to the specified one.
        /// </summary>
        void SetAccessRight(SharedOwner owner);
    }
}
