/*
 * Watches one Modbus link for a probe being attached and exposes the device the factory builds for
 * it. StartDeviceDetection queues a background read of one holding register. When an answer
 * arrives while nothing is connected, the factory creates a device, polling switches to 100 ms and
 * the detection read is removed. When that device raises Disconnected, polling slows to 1000 ms,
 * the device is dropped and the detection read is queued again so a replacement is found.
 * StopDeviceDetection disconnects the link and reports a disconnection if a device was attached,
 * with _isConnected keeping each transition from running twice.
 */
using System;
using System.Globalization;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Modbus
{
    /// <summary>
    /// Detects the addition of a Probe
    /// </summary>
    public class ModbusChannel : IModbusChannel
    {
        #region  Private members

        private const string Header = "ModbusChannel";
        /// <summary>
        /// Passed to each device the factory creates, and driven here for background polling and
        /// for connecting and disconnecting.
        /// </summary>
        private readonly IModbusTransactionManager _transactionManager;

        /// <summary>
        /// When the Probe is removed, this transaction must be added to recognize the remplacement of the Probe.
        /// </summary>
        private ModbusTransaction _backgroundTransaction;
        private readonly Measurement.IDeviceFactory _deviceFactory;
        /// <summary>
        /// True from a successful device creation until Disconnected or StopDeviceDetection; both
        /// paths check it so each transition runs only once.
        /// </summary>
        private bool _isConnected;
        private readonly ILogger _logger;
        private string _name;

        #endregion

        /// <summary>
        /// The logger is checked first because it is used right away to log construction, so the
        /// other null checks throw after that entry.
        /// </summary>
        internal ModbusChannel(IModbusTransactionManager transactionManager,
                               Measurement.IDeviceFactory deviceFactory, ILogger logger)
        {
            if (logger == null)
            {
                throw new ArgumentNullException("logger");
            }

            _logger = logger;

            _logger.Log(LoggerSeverity.Debug, Header, "CTOR");

            if (transactionManager == null)
            {
                throw new ArgumentNullException("transactionManager");
            }

            if (deviceFactory == null)
            {
                throw new ArgumentNullException("deviceFactory");
            }

            _transactionManager = transactionManager;
            _isConnected = false;
            _deviceFactory = deviceFactory;
        }

        #region IModbusChannel Members

        /// <summary>
        /// Starts the detection of Probe addition.
        /// </summary>
        /// <param name="modbusRegisterAddress">The address of the register to read.</param>
        public void StartDeviceDetection(ushort modbusRegisterAddress)
        {
            _logger.Log(LoggerSeverity.Debug, String.Format(CultureInfo.InvariantCulture,
                                                            "{0}.StartDeviceDetection entering", Header), "MODBUS");
            // Reads one register at the given address, and any reply is taken as a sign that a
            // probe is present.
            _backgroundTransaction = new ReadHoldingRegistersTransaction(modbusRegisterAddress, 1,
                                                                          answer =>
                                                                              {
                                                                                  // A null answer is ignored, as is any answer that
                                                                                  // arrives while a device is already connected.
                                                                                  if ((answer == null) || (_isConnected))
                                                                                      return;
                                                                                  ConnectedDevice =
                                                                                      _deviceFactory.CreateDevice(
                                                                                          _transactionManager);
                                                                                  // If the factory returns null, no state changes and
                                                                                  // the read stays queued, so the next answer retries
                                                                                  // creation.
                                                                                  if (ConnectedDevice == null)
                                                                                      return;
                                                                                  ConnectedDevice.Disconnected +=
                                                                                      (s, e) =>
                                                                                          {
                                                                                              // Ignores a second Disconnected, or one that comes
                                                                                              // after StopDeviceDetection has already cleared the
                                                                                              // flag.
                                                                                              if (!_isConnected)
                                                                                                  return;
                                                                                              // Disconnection already in progress
                                                                                              _isConnected = false;
                                                                                              // Polling slows back to 1000 ms while waiting for a
                                                                                              // new probe.
                                                                                              _transactionManager.
                                                                                                  BackgroundSendingPeriod =
                                                                                                  new Common.Data.
                                                                                                      Duration(1000,
                                                                                                               Common.
                                                                                                                   Data.
                                                                                                                   DurationUnit.
                                                                                                                   ms);
                                                                                              // The event is raised before ConnectedDevice is
                                                                                              // cleared, so handlers can still reach the old
                                                                                              // device.
                                                                                              OnDeviceDisconnected();
                                                                                              ConnectedDevice = null;
                                                                                              // Re-queues the same detection read so that a
                                                                                              // replacement probe is recognised.
                                                                                              _transactionManager.
                                                                                                  AddBackgroundTransaction(
                                                                                                      _backgroundTransaction);
                                                                                          };
                                                                                  // Set before the period and queue change and before
                                                                                  // the event, so handlers see a connected channel.
                                                                                  _isConnected = true;
                                                                                  // Polling speeds up to 100 ms while a device is
                                                                                  // attached.
                                                                                  _transactionManager.
                                                                                                 BackgroundSendingPeriod =
                                                                                                 new Common.Data.
                                                                                                     Duration(100,
                                                                                                              Common.
                                                                                                                  Data.
                                                                                                                  DurationUnit.
                                                                                                                  ms);
                                                                                  // The detection read is dropped so the register is
                                                                                  // not polled while a device is attached.
                                                                                  _transactionManager.
                                                                                         RemoveBackgroundTransaction(
                                                                                             _backgroundTransaction);
                                                                                  OnDeviceConnected();

                                                                              });

            // The read is queued before Connect, so polling starts with it already in place.
            _transactionManager.AddBackgroundTransaction(_backgroundTransaction);
            _transactionManager.Connect();
        }

        public void StopDeviceDetection()
        {
            _logger.Log(LoggerSeverity.Debug, String.Format(CultureInfo.InvariantCulture,
                                                            "{0}.StopDeviceDetection entering", Header), "MODBUS");

            _transactionManager.Disconnect();

            // A disconnection event is raised only if a device was attached. The flag is cleared
            // after ConnectedDevice, which makes a later Disconnected from the device a no-op.
            if (_isConnected)
            {
                OnDeviceDisconnected();
                ConnectedDevice = null;
                _isConnected = false;
            }
        }

        public event EventHandler<EventArgs> DeviceConnected;
        
        public event EventHandler<EventArgs> DeviceDisconnected;

        /// <summary>
        /// Set by the detection callback and cleared on disconnection or StopDeviceDetection; it is
        /// null while no probe is attached.
        /// </summary>
        public Measurement.IDisconnectable ConnectedDevice { get; private set; }
                
        #endregion

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Caches the runtime type name, so a derived class reports its own name.
            return _name ?? (_name = GetType().Name);
        }

        #region Protected methods

        protected virtual void OnDeviceConnected()
        {
            _logger.Log(LoggerSeverity.Debug, String.Format(CultureInfo.InvariantCulture,
                                                            "{0}.OnDeviceConnected - raise event", Header), "MODBUS");
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a null invocation.
            var handler = DeviceConnected;
            if (handler == null)
            {
                return;
            }
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised from the device's Disconnected handler and from StopDeviceDetection, in both
        /// cases before ConnectedDevice is set to null.
        /// </summary>
        protected virtual void OnDeviceDisconnected()
        {
            _logger.Log(LoggerSeverity.Information, String.Format(CultureInfo.InvariantCulture,
                                                            "{0}.OnDeviceDisconnected event received", Header), "MODBUS");
            var handler = DeviceDisconnected;
            if (handler == null)
            {
                return;
            }
            handler(this, EventArgs.Empty);
        }
        
        #endregion
    }
}
