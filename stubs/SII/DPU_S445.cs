// Stand-in for the printer maker's SII print library (the DPU-S445 thermal printer driver), which no
// registry serves. The printer is a device: this stand-in "prints" by appending what it is sent to a
// file, named by the environment variable SII_PRINTER_OUTPUT (default: PrinterOutput.txt beside the
// program), so that a run or a test can read the printout. Only the members that PrinterTool calls.
namespace SII.SII_Print
{
    using System;
    using System.IO;
    using System.Text;

    /// <summary>Country setting of the printer's character set.</summary>
    public enum SPS_COUNTRY
    {
        /// <summary>The printer's default character set.</summary>
        SPS_COUNTRY_DEFAULT = 0
    }

    /// <summary>Kind of port the printer is connected through.</summary>
    public enum SPS_PORT
    {
        /// <summary>Not connected.</summary>
        SPS_PORT_NONE = 0,

        /// <summary>Serial port.</summary>
        SPS_PORT_SERIAL = 1,

        /// <summary>USB port.</summary>
        SPS_PORT_USB = 2
    }

    /// <summary>Printer driver: writes what it is sent to the output file.</summary>
    public class DPU_S445 : IDisposable
    {
        private const int Success = 0;
        private const int ErrorInvalidFunction = 1;
        private const int ErrorFileNotFound = 2;
        private const int ErrorInvalidName = 123;
        private const int ErrorDeviceNotConnected = 1167;
        private string _outputPath;

        /// <summary>Gets or sets the send time-out in milliseconds.</summary>
        public int SendTimeout { get; set; }

        /// <summary>Gets or sets the receive time-out in milliseconds.</summary>
        public int ReceiveTimeout { get; set; }

        /// <summary>Gets or sets the character set.</summary>
        public SPS_COUNTRY SPS_COUNTRY { get; set; }

        /// <summary>Gets a value indicating whether a port is open.</summary>
        public bool IsOpen
        {
            get { return _outputPath != null; }
        }

        /// <summary>Gets the kind of the open port.</summary>
        public SPS_PORT PortType { get; private set; }

        /// <summary>Opens the port: COMn is a serial port, any other name a USB port.</summary>
        public int Connect(string portName)
        {
            if (string.IsNullOrEmpty(portName))
            {
                return ErrorInvalidName;
            }

            _outputPath = Environment.GetEnvironmentVariable("SII_PRINTER_OUTPUT");
            if (string.IsNullOrEmpty(_outputPath))
            {
                _outputPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterOutput.txt");
            }

            PortType = portName.StartsWith("COM", StringComparison.OrdinalIgnoreCase) ? SPS_PORT.SPS_PORT_SERIAL : SPS_PORT.SPS_PORT_USB;
            return Success;
        }

        /// <summary>Reads the printer status bits (0: ready).</summary>
        public int GetStatus(ref int status)
        {
            status = 0;
            return IsOpen ? Success : ErrorDeviceNotConnected;
        }

        /// <summary>Prints text.</summary>
        public int SendText(string text)
        {
            return Write(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>Prints raw bytes (text and printer commands).</summary>
        public int SendBinary(byte[] data)
        {
            return Write(data);
        }

        /// <summary>Prints the content of a file.</summary>
        public int SendDataFile(string filePath)
        {
            return File.Exists(filePath) ? Write(File.ReadAllBytes(filePath)) : ErrorFileNotFound;
        }

        /// <summary>Aborts the printing in progress (nothing is queued here).</summary>
        public int Abort()
        {
            return IsOpen ? Success : ErrorInvalidFunction;
        }

        /// <summary>Closes the port.</summary>
        public int Disconnect()
        {
            if (!IsOpen)
            {
                return ErrorInvalidFunction;
            }

            _outputPath = null;
            PortType = SPS_PORT.SPS_PORT_NONE;
            return Success;
        }

        /// <summary>Closes the port.</summary>
        public void Dispose()
        {
            _outputPath = null;
        }

        private int Write(byte[] data)
        {
            if (!IsOpen)
            {
                return ErrorInvalidFunction;
            }

            using (var stream = new FileStream(_outputPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
            {
                stream.Write(data, 0, data.Length);
            }

            return Success;
        }
    }
}
