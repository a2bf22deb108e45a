namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Give access to serial port dedicated to balance communication.
    /// </summary>
    public interface IBalanceSerialPort
    {
        bool Open();

        void Close();

        string Read();
    }
}
