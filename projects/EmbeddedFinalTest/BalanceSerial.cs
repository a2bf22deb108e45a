/*
 * Reads weights from a balance over a serial port. Connect opens the port and hooks DataReceived.
 * Each arriving text is split into lines and classified, and ComputeWeight parses weight lines
 * into BalanceInfo entries. The collected list is always raised through BalanceDataReceived, even
 * when it is empty. Send and SendDebugMeassage write text back through the same port, and
 * Disconnect closes it but keeps the object for a later Connect.
 */
using System;
using System.IO.Ports;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Embedded_FinalTest
{
    public class BalanceEventArgs : EventArgs
    {
        public BalanceEventArgs(List<BalanceInfo> info)
        {
            this.Info = info;
        }

        public List<BalanceInfo> Info { get; private set; }
    }

    public class BalanceSerial
    {
        protected SerialPort SerialPort;
        protected string _sendString;
        protected string _receivedString;

        public event EventHandler<BalanceEventArgs> BalanceDataReceived;

        protected void OnBalanceDataReceived(List<BalanceInfo> balanceInfo)
        {
            // Copying the delegate first means that a handler removed between the null check and
            // the call does not lead to a null call.
            EventHandler<BalanceEventArgs> handler = this.BalanceDataReceived;
            if (handler != null)
            {
                BalanceEventArgs e = new BalanceEventArgs(balanceInfo);
                handler(this, e);
            }
        }

        public bool Connected
        {
            get
            {
                if (SerialPort == null)
                {
                    return false;
                }
                else
                {
                    return SerialPort.IsOpen;
                }
            }
        }

        public bool Connect()
        {
            // Default settings are COM0, 9600 baud, 8 data bits, no parity, one stop bit and no
            // handshake.
            return this.Connect("COM0", 9600, 8, Parity.None, StopBits.One, Handshake.None);
        }

        public bool Connect(string port, int baudrate, int databits, Parity parity, StopBits stopbits, Handshake handshake)
        {
            if (this.Connected) this.Disconnect();

            this.SerialPort = new SerialPort(port, baudrate, parity, databits, stopbits);
            this.SerialPort.Handshake = handshake;
            this.SerialPort.DataReceived += new SerialDataReceivedEventHandler(SerialDataReceived);
            try
            {
                this.SerialPort.Open();
                if (!this.Connected) return false;

                // Clearing both buffers after opening drops bytes left from earlier traffic, so
                // they are not parsed as readings.
                this.SerialPort.DiscardInBuffer();
                this.SerialPort.DiscardOutBuffer();
                // Mono on Unix raises no DataReceived: a reader stands in for it there.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    new Thread(ReadWhileOpen) { Name = "Balance reader", IsBackground = true }.Start(this.SerialPort);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void SerialDataReceived(object sender, EventArgs args)
        {
            try
            {
                _receivedString = this.SerialPort.ReadLine();
            }
            catch (System.Exception)
            {
                _receivedString = "";
            }
            BalanceData balanceData = new BalanceData();
            List<BalanceInfo> balanceInfo = new List<BalanceInfo>();
            balanceData.BalanceRawData = this._receivedString.Split('\n');
            foreach (string data in balanceData.BalanceRawData)
            {
                // A line beginning with G or N is a weight line, and a g anywhere in it marks the
                // reading as stable. So 'G + 12.345 g' gives a stable entry and 'N + 12.345' gives
                // an unstable one.
                int startSBHippo = data.IndexOf("G");
                int startSBPiccolo = data.IndexOf("N");
                int startSMBHippo = data.IndexOf("S");
                int stopSB = data.LastIndexOf("g");

                if ((startSBHippo == 0 || startSBPiccolo == 0) && stopSB != -1)
                {
                    this.ComputeWeight(data, true, balanceInfo);
                }
                else if ((startSBHippo == 0 || startSBPiccolo == 0) && stopSB == -1)
                {
                    this.ComputeWeight(data, false, balanceInfo);
                }
                else if (startSMBHippo == 0)
                {
                }
                else if (data != "")
                {
                    // Any other non-empty line stops parsing of the remaining lines. Lines
                    // starting with S are skipped and add no reading.
                    break;
                }
                else if (data == "")
                {
                    this._receivedString = "";
                }
            }
            this.OnBalanceDataReceived(balanceInfo);
        }

        /// <summary>
        /// Hands each arrival of the given port to SerialDataReceived until the port closes.
        /// </summary>
        private void ReadWhileOpen(object port)
        {
            SerialPort serialPort = (SerialPort)port;
            try
            {
                while (serialPort.IsOpen)
                {
                    if (serialPort.BytesToRead > 0)
                        this.SerialDataReceived(serialPort, EventArgs.Empty);
                    else
                        Thread.Sleep(50);
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        public void SendDebugMeassage(string message)
        {
            _sendString = message;
            this.Send();
        }

        private void ComputeWeight(string data, bool stability, List<BalanceInfo> balanceInfo)
        {
            // Trimming removes the prefix letter, the unit, spaces, plus signs and the carriage
            // return from both ends, but not a minus sign.
            char[] charToTrim = { 'G', 'N', ' ', 'g', '!', '+', '\r' };
            string weightText = data.Trim(charToTrim);
            // A line that fails to parse is dropped silently and adds no entry.
            try
            {
                if (weightText != "")
                {
                    if (weightText.IndexOf('+') != -1)
                    {
                        weightText = weightText.Trim('+');
                        // Parsing uses the invariant number format. The value passes
                        // through float, so it keeps only float precision in the double field.
                        float value = (float)Convert.ToDouble(weightText, CultureInfo.InvariantCulture);
                        balanceInfo.Add(new BalanceInfo { Weigth = value, StabilityIsOK = stability });
                    }
                    else if (weightText.IndexOf('-') != -1)
                    {
                        // For example, 'N -  0.512 g' trims to '-  0.512'. Removing the minus
                        // leaves '  0.512', which is parsed as 0.512 and negated to -0.512.
                        weightText = weightText.Trim('-');
                        float value = (float)(Convert.ToDouble(weightText, CultureInfo.InvariantCulture) * -1);
                        balanceInfo.Add(new BalanceInfo { Weigth = value, StabilityIsOK = stability });
                    }
                    else
                    {
                        float value = (float)Convert.ToDouble(weightText, CultureInfo.InvariantCulture);
                        balanceInfo.Add(new BalanceInfo { Weigth = value, StabilityIsOK = stability });
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        public void Disconnect()
        {
            if (this.SerialPort == null) return;
            this.SerialPort.Close();
        }

        protected void Send()
        {
            // When the port is closed, the text is silently not sent.
            if (!this.Connected) return;
            this.SerialPort.WriteLine(this._sendString);
        }
    }
}
