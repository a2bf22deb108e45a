using System.IO.Ports;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Services
{
    public class BalanceSerialPort : SharedSerialPort, IBalanceSerialPort
    {
        #region Constructor

        public BalanceSerialPort(ILogger logger, string portName)
            : base(logger, portName)
        {
        }

        #endregion

        #region Properties

        protected override SharedOwner Owner
        {
            get { return SharedOwner.Balance; }
        }

        #endregion

        #region Public Methods

        public bool Open()
        {
            return this.OpenPort();
        }

        public void Close()
        {
            this.ClosePort();
        }

        public string Read()
        {
            // A port that did not open (no balance peer off the device) answers nothing, as a silent balance.
            if (!CanWrite)
            {
                return string.Empty;
            }

            this.SerialPort.ReadExisting();

            int timOutCounter = 0;
            do
            {
                System.Threading.Thread.Sleep(100);
                timOutCounter++;
            } while (SerialPort.BytesToRead == 0 && timOutCounter<120);

            // Wait so that the rest of the response has time to arrive; reading too early
            // can return only part of the data.
            System.Threading.Thread.Sleep(500);

            return SerialPort.ReadExisting(); 
        }

        #endregion

        #region Protected Properties

        protected override int BaudRate
        {
            get { return 9600; }
        }

        #endregion
    }
}
