namespace ElriLix.Geneva.Common.Services
{
    using System;
    using System.Globalization;
    using System.IO.Ports;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Implements a shared serial port which allows access right private to one application only.
    /// </summary>
    public abstract class SharedSerialPort : ISharedSerialPort
    {
        #region Constants

        /// <summary>
        /// Timeout in milliseconds for the COM port output before raising a timeout error.
        /// </summary>
        private const int ComWriteTimeOut = 500;

        #endregion Constants

        #region Fields

        /// <summary>
        /// The SyncRoot object.
        /// </summary>
        protected readonly object SyncRoot = new object();

        /// <summary>
        /// The name of the port when it was assigned.
        /// </summary>
        private readonly string _portName;

        /// <summary>
        /// Has the right to the port.
        /// </summary>
        private bool _hasAccessRights;

        /// <summary>
        /// The type name of the String() result.
        /// </summary>
        private string _typeName;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SharedSerialPort"/> class.
        /// </summary>
        /// <param name="logger">Logger to use</param>
        /// <param name="portName">The port number to open</param>
        protected SharedSerialPort(ILogger logger, string portName)
        {
            Logger = logger;
            _portName = portName;
        }

        #endregion Constructors

        #region Protected Properties

        /// <summary>
        /// Gets the owner of the port.
        /// </summary>
        protected abstract SharedOwner Owner
        {
            get;
        }

        protected abstract int BaudRate
        {
            get;
        }

        #endregion Protected Properties

        #region Public Methods

        /// <summary>
        /// Resets the access rights to the shared resource.
        /// </summary>
        public void Reset()
        {
            HasAccessRights = false;
        }

        /// <summary>
        /// Sets the access right (unique).
        /// </summary>
        public void SetAccessRight(SharedOwner owner)
        {
            HasAccessRights = owner == Owner;
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Closes the port.
        /// </summary>
        protected void ClosePort()
        {
            if (SerialPort == null)
            {
                return;
            }

            lock (SyncRoot)
            {
                if (SerialPort == null)
                {
                    return;
                }

                if (SerialPort.IsOpen)
                {
                    Logger.Log(LoggerSeverity.Debug, "HARDWARE", "{0}.ClosePort: Closing port {1}", this, _portName);
                    SerialPort.Close();
                }
                else
                {
                    Logger.Log(LoggerSeverity.Debug, "HARDWARE", "{0}.ClosePort: The port {1} is not open.", this, _portName);
                }
                // Destroys the SerialPort instance to force recreation next time (mode change).
                SerialPort = null;
            }
        }

        /// <summary>
        /// Opens the port.
        /// </summary>
        /// <returns>True if the port is opened.</returns>
        protected bool OpenPort()
        {
            if (!HasAccessRights || string.IsNullOrEmpty(_portName) || BaudRate == 0)
            {
                Logger.Log(LoggerSeverity.Debug, "HARDWARE", "{0}.OpenPort: Failed. Rights={1}, name={2}, BR={3}",
                    this, HasAccessRights, _portName, BaudRate);
                return false;
            }

            lock (SyncRoot)
            {
                // Off the device the port name opens on a peer: a pseudo-terminal linked under that name.
                SerialPort = new SerialPort(_portName, BaudRate, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One)
                {
                    WriteTimeout = ComWriteTimeOut
                };
                try
                {
                    Logger.Log(LoggerSeverity.Debug, "HARDWARE", "{0}.OpenPort: Port name={1}", this, _portName);
                    SerialPort.Open();
                }
                catch (Exception e)
                {
                    Logger.Log(e, "COMGRAPH");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Gets a value indicating whether the serial port can be opened and used for writing and reading data.
        /// </summary>
        protected bool CanWrite
        {
            get { return HasAccessRights && SerialPort != null && SerialPort.IsOpen; }
        }

        /// <summary>
        /// Gets a value indicating whether the port access right has been given.
        /// </summary>
        protected bool HasAccessRights
        {
            get { return _hasAccessRights; }
            set
            {
                if (_hasAccessRights != value)
                {
                    Logger.Log(LoggerSeverity.Information, "HARDWARE", "{0}.HasAccessRights= {1}", this, value);
                    _hasAccessRights = value;
                }
                if (value == false)
                {
                    ClosePort();
                }
            }
        }

        /// <summary>
        /// Gets or sets the serial port instance.
        /// </summary>
        protected SerialPort SerialPort { get; private set; }

        /// <summary>
        /// Gets or sets the logger instance.
        /// </summary>
        protected ILogger Logger { get; private set; }

        #endregion Protected Methods

        #region Methods

        public override string ToString()
        {
            if (_typeName == null)
            {
                _typeName = string.Format(CultureInfo.InvariantCulture, "{0}", GetType().Name);
            }
            return _typeName;
        }

        #endregion Methods
    }
}
