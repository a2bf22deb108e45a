/*
 * Talks to the sample changer with short text commands over a serial port. Connect opens the port
 * and starts a background thread that polls the state every 200 ms and raises OperationCompleted
 * when the changer comes to rest at a new end position. Each command goes through Query, which
 * prefixes the command letter with the changer's ID, sends it, waits for a reply and leaves it in
 * ReceiveBuffer with the outcome in _lastError; the public methods then parse or echo-check that
 * reply. Query is locked, yet these fields are shared by the monitor thread and callers.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Threading;

namespace Embedded_FinalTest
{
    public class SerialBase
    {
        // Sampler MODBUS Transaction elements

        protected void InitMasterMessage()
        {
            SendBuffer = "";
        }

        // Sampler MODBUS Transaction byte buffers

        protected const int DefaultRxTimeout = 1000;
        /// <summary>
        /// SendBuffer holds the full command of the latest Query, carriage return included;
        /// ReceiveBuffer holds the reply text Query last read.
        /// </summary>
        protected string SendBuffer;
        protected string ReceiveBuffer;

        /// <summary>
        /// Outcome of the latest Query or reply check; Query resets it to NoError right before
        /// sending.
        /// </summary>
        protected SampleError _lastError;

        // Error IDs

        public enum SampleCommand
        {
            Identification,
            Request,
            MoveToTop,
            MoveToBottom,
            SetTravel,
            GetTravel,
        }


        /// <summary>
        /// SamplerSerial only ever sets NoError, RxTimeout, WrongMessageLen and
        /// ExceptionIllegalFunction, the last for any reply whose content does not match what was
        /// expected.
        /// </summary>
        public enum SampleError
        {
            NoError,
            RxTimeout,
            WrongTransactionId,
            WrongEcho,
            WrongResponseUnitId,
            WrongResponseFunctionCode,
            WrongMessageLen,
            WrongResponseAddress,
            WrongResponseRegisters,
            WrongResponseValue,
            WrongCrc,
            WrongLrc,
            StartCharNotFound,
            EndCharNotFound,
            WrongResponseAndMask,
            WrongResponseOrMask,

            // Other

            ThreadBlockRequest,           // Request for a TA01 Thread I/O block
            WrongWriteSingleCoilValue,   // Master written value for a coil was invalid (a coil can only be ON=0xFF00 or OFF=0x0000
            TooManyRegistersRequested,   // In GetTA01Regs, either to Rd or Wr, to many regs are requested to fit in the Master buffers
            ZeroRegisterRequested,       // It doesn't make much sense to request zero registers (?!)
            BadFileNumberRequested,
            WrongFileSize,
            TooHighStartRecordRequested,
            ZeroRecordRequested,
            TooManyRecordsRequested,

            // MODBUS.ORG Exceptions

            ExceptionIllegalFunction,
            ExceptionIllegalDataAddress,
            ExceptionIllegalDataValue,
            ExceptionSlaveDeviceFailure,
            ExceptionAcknoledge,
            ExceptionSlaveDeviceBusy,
            ExceptionMemoryParityError,
            ExceptionGatewayPathUnavailable,
            ExceptionGatewayTargetDeviceFailedToRespond,
            WrongRegisterAddress,
        }

        public enum SamplerPosition
        {
            Top,
            Bottom,
            InMovement
        }

        protected int RxTimeout = DefaultRxTimeout;

        /// <summary>
        /// Pause in milliseconds between reply polls; 0 until Connect sets it to 250.
        /// </summary>
        protected int InterFrameDelay;
    }

    public class SamplerSerial : SerialBase
    {
        // Sampler protocol serial port encoding

        const string sampler_identification_cmd = "N";
        const string sampler_request_cmd = "S";
        const string sampler_top_cmd = "P";
        const string sampler_bottom_cmd = "D";
        const string sampler_set_travel_cmd = "L";

        const string sampler_end_cmd = "\r";

       
        protected SerialPort SerialPort;

        protected int CharTimeout;

        /// <summary>
        /// Prefix for all commands except identification; stays x until IdentificationSampler gets
        /// a reply whose second character is s.
        /// </summary>
        protected string _samplerID = "x";
        /// <summary>
        /// Travel value as sent on the wire, at least four digits; rewritten by SetTravel.
        /// </summary>
        protected string _travel = "1000";

        protected SamplerPosition _samplerPos;
        /// <summary>
        /// Both positions start at Top, the enum's default, so the monitor raises no event if the
        /// first state read is Top, but does for a first Bottom.
        /// </summary>
        protected SamplerPosition _previousSamplerPos;
        /// <summary>
        /// Serializes Query so monitor polls and caller commands never overlap on the port.
        /// </summary>
        private readonly object _sync = new object();
        private System.Threading.Thread _monitoringThread;
        private bool _monitoringFlag;

        // Sample Events
        public event EventHandler<SampleEventArgs> OperationCompleted;
        /// <summary>
        /// Called only from the monitoring thread, so handlers run on that thread, not the UI
        /// thread.
        /// </summary>
        protected void OnOperationCompleted(SamplerPosition samplerPosition)
        {
            EventHandler<SampleEventArgs> handler = OperationCompleted;
            if (handler != null)
            {
                SampleEventArgs e = new SampleEventArgs(samplerPosition);
                handler(this, e);
            }
        }



        #region Public methods

        public bool Connected
        {
            get
            {
                if (SerialPort == null)
                {
                    return false;
                }

                return SerialPort.IsOpen;
            }
        }

        public void Connect()
        {
            // Defaults: COM5, 2400 baud, 7 data bits, even parity, two stop bits, no handshake.
            Connect("COM5", 2400, 7, Parity.Even, StopBits.Two, Handshake.None);
        }

        public void Connect(string port, int baudrate, int databits, Parity parity, StopBits stopbits, Handshake handshake)
        {
            if (Connected)
            {
                Disconnect();
            }

            SerialPort = new SerialPort(port, baudrate, parity, databits, stopbits);

            SerialPort.Handshake = handshake;

            InterFrameDelay = 250;

            // Open throws if the port cannot be opened, in which case the monitor is not started.
            SerialPort.Open();

            if (!Connected)
            {
                return;
            }

            // Dropping stale bytes keeps leftovers from being taken as the first reply.
            SerialPort.DiscardInBuffer();
            SerialPort.DiscardOutBuffer();

            StartMonitoringThread();
        }

        public void Disconnect()
        {
            // The monitor is only told to stop; it exits at its next loop test after finishing the
            // current pass. The port closes under Query's lock, so a poll in progress ends first.
            StopMonitoringThread();

            if (SerialPort == null)
            {
                return;
            }

            lock (_sync)
            {
                SerialPort.Close();
            }
        }

        #endregion Public methods

        #region Internal methods

        protected void Send()
        {
            if (!Connected)
            {
                return;
            }

            // With the default NewLine the wire gets the command followed by a line feed, e.g. xS,
            // carriage return, line feed.
            SerialPort.WriteLine(SendBuffer);

            CharTimeout = 0;
        }

        protected string ReceiveString()
        {
            if (!Connected)
            {
                return null;
            }

            // Null when nothing is pending; that ends Query's read loop.
            int count = SerialPort.BytesToRead;
            if (count == 0)
            {
                return null;
            }

            return SerialPort.ReadExisting();
        }

        protected void Query(SampleCommand sampleCommand)
        {
            lock (_sync)
            {
                if (!Connected)
                {
                    _lastError = SampleError.RxTimeout;
                    return;
                }

                InitMasterMessage();

                switch (sampleCommand)
                {
                    // Identification has no ID prefix; with ID 2 the other commands come out as
                    // 2S, 2P, 2D and 2L0200, each followed by a carriage return.
                    case SampleCommand.Identification:
                        SendBuffer = String.Format("{0}{1}", sampler_identification_cmd, sampler_end_cmd);
                        break;

                    case SampleCommand.Request:
                        //prepare sampler request command -> "NS"
                        SendBuffer = String.Format("{0}{1}{2}", _samplerID, sampler_request_cmd, sampler_end_cmd);

                        break;

                    case SampleCommand.MoveToTop:
                        InitMasterMessage();
                        SendBuffer = String.Format("{0}{1}{2}", _samplerID, sampler_top_cmd, sampler_end_cmd);
                        break;

                    case SampleCommand.MoveToBottom:
                        SendBuffer = String.Format("{0}{1}{2}", _samplerID, sampler_bottom_cmd, sampler_end_cmd);
                        break;

                    case SampleCommand.SetTravel:
                        SendBuffer = String.Format("{0}{1}{2}{3}", _samplerID, sampler_set_travel_cmd, _travel, sampler_end_cmd);
                        break;
                }

                _lastError = SampleError.NoError;

                Send();

                // Start time is taken before the 50 ms settle sleep, so that sleep counts against
                // the timeout.
                int tickStart = Environment.TickCount;
              
                int delay = 50;
                Thread.Sleep(delay);

                string currFrame;
                ReceiveBuffer = "";

                // With RxTimeout 1000 this is 950; BytesToRead is then polled at about 50, 300,
                // 550, 800 and 1050 ms after tickStart, the last poll coming after the limit is
                // passed.
                var localRxTimeout = (RxTimeout - delay);

                if (localRxTimeout < 0)
                {
                    localRxTimeout = 0;
                }

                int bytesReceived;
                // An exception while polling is swallowed and execution falls through to the read
                // loop.
                try
                {
                    while ((bytesReceived = SerialPort.BytesToRead) == 0 &&
                           Environment.TickCount - tickStart < localRxTimeout)
                    {
                        Thread.Sleep(InterFrameDelay);
                    }

                    // Nothing arrived in time: RxTimeout, and the read loop is skipped.
                    if (bytesReceived == 0)
                    {
                        _lastError = SampleError.RxTimeout;
                        return;

                    }
                }
                catch (Exception)
                {
                }

                // Each chunk is appended to ReceiveBuffer, so a reply still arriving at the first
                // read is read whole; the loop ends when a 250 ms pause leaves nothing pending.
                while ((currFrame = ReceiveString()) != null)
                {
                    ReceiveBuffer = String.Format("{0}{1}", ReceiveBuffer, currFrame);

                    Thread.Sleep(InterFrameDelay);
                }


                // A reply shorter than the command is rejected; this guarantees the echo checks'
                // Substring calls have enough characters, e.g. 2P plus carriage return needs a
                // reply of at least 3.
                if (ReceiveBuffer.Length < SendBuffer.Length)
                {
                    _lastError = SampleError.WrongMessageLen;
                    return;
                }
            }
        }

        /// <summary>
        /// Returns true whenever Query got a reply, even if the button-type check below fails and
        /// sets ExceptionIllegalFunction; false only on Query errors.
        /// </summary>
        public bool IdentificationSampler()
        {
            // The monitor's polls share the buffers: the reply is read before the next poll replaces it.
            lock (_sync)
            {
                Query(SampleCommand.Identification);

                if (_lastError == SampleError.NoError)
                {
                    // "2Ss\r" (2 is manufacturer ID, s is button type to work with)

                    string samplerID = ReceiveBuffer.Substring(0, 1);
                    // The length check in Query guarantees two characters here, since N plus carriage
                    // return is two long.
                    string samplerButtonType = ReceiveBuffer.Substring(1, 1);

                    if (samplerButtonType == "s")
                    {
                        _samplerID = samplerID;
                    }

                    else
                    {
                        _lastError = SampleError.ExceptionIllegalFunction;
                    }

                    return true;
                }

                else
                {
                    return false;
                }
            }
        }

        public void RequestState()
        {
            Query(SampleCommand.Request);

            try
            {
                if (_lastError == SampleError.NoError)
                {
                    // Sampler is busy
                    if (ReceiveBuffer.IndexOf('?') != -1)
                    {
                        // A ? anywhere in the reply is treated as an error and leaves the position
                        // unchanged.
                        _lastError = SampleError.ExceptionIllegalFunction;
                    }

                    else
                    {
                        // Sampler is not in movement
                        if (ReceiveBuffer.IndexOf('*') == -1)
                        {
                            // Index 4 holds the position letter, matching the P and D command
                            // letters; Query only guarantees 3 characters, and a shorter reply
                            // throws into the empty catch, leaving _samplerPos and _lastError as
                            // they were.
                            string samplerPosition = ReceiveBuffer.Substring(4, 1);

                            // Bottom
                            if (samplerPosition == "D")
                            {
                                _samplerPos = SamplerPosition.Bottom;
                            }

                            // Top
                            else if (samplerPosition == "P")
                            {
                                _samplerPos = SamplerPosition.Top;
                            }

                            else
                            {
                                _lastError = SampleError.ExceptionIllegalFunction;
                            }
                        }
                        else
                        {
                            // A * anywhere in the reply means the changer is moving.
                            _samplerPos = SamplerPosition.InMovement;
                        }
                    }
                }
            }
            catch (Exception )
            { 
            }
        }

        public void MoveToTop()
        {
            // The monitor's polls share the buffers: the echo is checked before the next poll replaces them.
            lock (_sync)
            {
                Query(SampleCommand.MoveToTop);

                if (_lastError == SampleError.NoError)
                {

                    // The reply must start with the sent command minus its carriage return: for 2P the
                    // first two reply characters must be 2P, else ExceptionIllegalFunction.
                    char[] receivedChar = ReceiveBuffer.Substring(0, SendBuffer.Length - 1).ToCharArray();
                    char[] sendChar = SendBuffer.Substring(0, SendBuffer.Length - 1).ToCharArray();
      
                    if (!receivedChar.SequenceEqual(sendChar))
                        _lastError = SampleError.ExceptionIllegalFunction;
                }
            }
        }

        public void MoveToBottom()
        {
            // The monitor's polls share the buffers: the echo is checked before the next poll replaces them.
            lock (_sync)
            {
                Query(SampleCommand.MoveToBottom);

                if (_lastError == SampleError.NoError)
                {
                     char[] receivedChar = ReceiveBuffer.Substring(0, SendBuffer.Length - 1).ToCharArray();
                     char[] sendChar = SendBuffer.Substring(0, SendBuffer.Length - 1).ToCharArray();
      
                     if (!receivedChar.SequenceEqual(sendChar))
                         _lastError = SampleError.ExceptionIllegalFunction;
                }
            }
        }

        public void SetTravel(int travel)
        {
            if (travel < 200)
            {
                travel = 200;
            }

            _travel = String.Format("{0}", travel);

            // Worked: 150 becomes 200, then 200 is padded to 0200; 1500 stays 1500; at most one
            // zero is added, and 10000 or more goes out with five or more digits.
            if (_travel.Length < 4)
            {
                _travel = String.Format("0{0}", _travel);
            }

            // The monitor's polls share the buffers: the echo is checked before the next poll replaces them.
            lock (_sync)
            {
                Query(SampleCommand.SetTravel);

                if (_lastError == SampleError.NoError)
                {
                     // Same echo check as MoveToTop, e.g. the reply must start with 2L0200.
                     char[] receivedChar = ReceiveBuffer.Substring(0, SendBuffer.Length - 1).ToCharArray();
                     char[] sendChar = SendBuffer.Substring(0, SendBuffer.Length - 1).ToCharArray();
      
                     if (!receivedChar.SequenceEqual(sendChar))
                         _lastError = SampleError.ExceptionIllegalFunction;
                }
            }
        }

        #endregion Internal methods

        #region Sampler Monitoring

        private void StartMonitoringThread()
        {
            if (_monitoringThread != null)
            {
                return;
            }

            // Background thread, so it does not keep the process alive after the main form closes.
            _monitoringThread = new System.Threading.Thread(MonitoringThread)
            {
                Name = "Sampler Monitor",
                IsBackground = true,
                Priority = ThreadPriority.Normal
            };
            _monitoringThread.Start();

            // The flag is set after Start; the loop body always runs once, including a 200 ms
            // sleep, before it first reads the flag.
            _monitoringFlag = true;
        }

        private void StopMonitoringThread()
        {
            _monitoringFlag = false;
            // Clearing the reference lets the next Connect start a fresh thread even if the old
            // one is still finishing its pass; the old one then ends, as it is no longer the monitor.
            _monitoringThread = null;
        }

        private void MonitoringThread()
        {
            do
            {
                if (Connected)
                {
                    RequestState();

                    // Fires only on a change to Top or Bottom: Top, InMovement, Top raises Top
                    // again because the previous value became InMovement; a failed RequestState
                    // leaves _samplerPos unchanged and fires nothing.
                    if (_samplerPos != _previousSamplerPos && _samplerPos != SamplerPosition.InMovement)
                    {
                        OnOperationCompleted(_samplerPos);
                    }

                    _previousSamplerPos = _samplerPos;
                }
                 
                 
                Thread.Sleep(200);

                 
            }
            while (_monitoringFlag && _monitoringThread == Thread.CurrentThread);
        }

        #endregion

    }

    public class SampleEventArgs : EventArgs
    {
        public SampleEventArgs(SamplerSerial.SamplerPosition pos)
        {
            Pos = pos;
        }

        public SamplerSerial.SamplerPosition Pos { get; private set; }
    }
}
