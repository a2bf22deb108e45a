namespace ElriLix.Geneva.Common.Services
{
    using System;
    using System.IO.Ports;
    using System.Threading;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Implements the protocol COMGraph Remote Debugger serial port.
    /// </summary>
    public class ComGraphSerialPort : SharedSerialPort, IRemoteDebuggerPort
    {
        #region Field
        private const int DelayBetweenEmptyMessages = 150;
        private const int DelayBetweenMessagesWrites = 5;

        /// <summary>
        /// The data container which will contain the text message to send by serial link to PC.
        /// </summary>
        private readonly ThreadSafeQueue<string> _messages;

        private readonly IRawDataFile _rawDataFile;
        
        /// <summary>
        /// Indicates when close is pending.
        /// </summary>
        private bool _closePending;

        #endregion Field

        #region Constructor
        public ComGraphSerialPort(ILogger logger, IRawDataFile rawDataFile, string portName)
            : base(logger, portName)
        {
            _rawDataFile = rawDataFile;
            _messages = new ThreadSafeQueue<string>();
            var thread = new Thread(BackgroundWriteProcess)
            {
                Name = "COMGraph",
                IsBackground = true,
                Priority = ThreadPriority.BelowNormal
            };

            thread.Start();
        }
        #endregion Constructor

        #region Methods

        private void BackgroundWriteProcess()
        {
            while (true)
            {
                int nextDelay;
                lock (SyncRoot)
                {
                    string text;
                    if (CanWrite && _messages.TryDequeue(out text))
                    {
                        SerialPort.Write(text);
                        nextDelay = DelayBetweenMessagesWrites;
                    }
                    else
                    {
                        nextDelay = DelayBetweenEmptyMessages;
                    }

                    if (_closePending && _messages.Count == 0 && nextDelay == DelayBetweenEmptyMessages)
                    {
                        Logger.Log(LoggerSeverity.Debug, "COMGRAPH", "{0}.BackgroundWriteProcess: Close pending closing", this, _messages.Count);
                        Close();
                    }
                }
                Thread.Sleep(nextDelay);
            }
        }

        /// <summary>
        /// Writes the text to the Serial Port.
        /// </summary>
        /// <param name="text">The string containing the message to write.</param>
        public void Write(string text)
        {
            try
            {
                _rawDataFile.Write(text);
                if (CanWrite)
                {
                    _messages.Enqueue(text);
                }
            }
            catch (InvalidOperationException ioEx)
            {
                Logger.Log(ioEx, "COMGRAPH");
            }
            catch (TimeoutException tEx)
            {
                Logger.Log(tEx, "COMGRAPH");
            }
        }



        /// <summary>
        /// Opens the port or cancel a pending closing.
        /// </summary>
        /// <returns>True if the port is opened</returns>
        public bool Open()
        {
            lock (SyncRoot)
            {
                if (_closePending)
                {
                    Logger.Log(LoggerSeverity.Debug, "COMGRAPH", "{0}.Open: Cancel pending closing", this);
                    _closePending = false;
                    return true;
                }
            }
            return OpenPort();
        }

        /// <summary>
        /// Closes the port when all characters in the sending buffer have been sent. The reception buffer is cleared.
        /// </summary>
        public void Close()
        {
           lock (SyncRoot)
            {
                if (_messages.Count > 0)
                {
                    Logger.Log(LoggerSeverity.Debug, "COMGRAPH", "{0}.Close: Still {1} message to send", this, _messages.Count);
                    _closePending = true;
                    return;
                }
                _closePending = false;
            }
            ClosePort();
        }

        #endregion Methods

        #region Protected Properties

        /// <summary>
        /// Gets the owner of the port.
        /// </summary>
        protected override SharedOwner Owner
        {
            get { return SharedOwner.RemoteDebugger; }
        }

        protected override int BaudRate
        {
            get { return 38400; }
        }

        #endregion Protected Properties
    }
}
