/*
 * Tracks smart probes on a set of Modbus ports. StartElectrodeDetection creates a channel per port
 * name, subscribes to its connect and disconnect events, stores it and starts detection. Each
 * connect event wraps the channel's connected device in a SmartProbe stored under that channel and
 * raises ElectrodeConnected. Each disconnect event disconnects and drops that probe and raises
 * ElectrodeDisconnected. Enumerating the manager yields the probes currently held, and
 * StopElectrodeDetection unsubscribes, stops and forgets the channels.
 */
using System;
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Modbus;
using ElriLix.Geneva.Measurement;

namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Provider SmartProbes and electrode connected events
    /// </summary>
    internal class ElectrodeConnectionManager : ISmartProbeConnector
    {

        #region Private fields

        /// <summary>
        /// Used as the log tag in the constructor and as the format argument in the other log
        /// calls.
        /// </summary>
        private const string ClassName = "ElectrodeConnectionManager";
        private readonly ILogger _logger;
        /// <summary>
        /// One probe per channel: an entry is added on a connect event and removed on the matching
        /// disconnect event.
        /// </summary>
        private readonly Dictionary<IModbusChannel, SmartProbe> _smartProbes = new Dictionary<IModbusChannel, SmartProbe>();
        private readonly IList<IModbusChannel> _channels = new List<IModbusChannel>();
        /// <summary>
        /// Handlers take this lock first and then _lockSmartProbes; the enumerator takes only
        /// _lockSmartProbes, so the two never wait on each other in opposite order.
        /// </summary>
        private readonly object _lockChannels = new object();
        private readonly object _lockSmartProbes = new object();

        #endregion Private fields

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectrodeConnectionManager"/> class.
        /// </summary>
        public ElectrodeConnectionManager(ILogger logger)
        {
            // Logs through the parameter because the field is not assigned until the next line.
            logger.Log(LoggerSeverity.Information, ClassName, "CTOR");

            _logger = logger;
        }

        #endregion Construction

        #region ISmartProbeConnection Members

        /// <summary>
        /// Occurs when an electrode connected event received.
        /// </summary>
        public event EventHandler ElectrodeConnected;

        /// <summary>
        /// Occurs when an electrode disconnected event received.
        /// </summary>
        public event EventHandler ElectrodeDisconnected;

        /// <summary>
        /// Starts the observation.
        /// </summary>
        public void StartElectrodeDetection(IEnumerable<string> portNames)
        {
            _logger.Log(LoggerSeverity.Information, "PROBE", "{0}.StartElectrodeDetection", ClassName);

            ModbusChannelFactory channelFactory = new ModbusChannelFactory();

            lock (_lockChannels)
            {
                foreach(var portName in portNames)
                {
                    // A null result leaves that port out entirely: no subscriptions and no
                    // detection.
                    IModbusChannel channel = channelFactory.GetModbusChannel(portName, _logger);
                    if(channel!=null)
                    {
                        channel.DeviceConnected += DeviceConnectedHandler;
                        channel.DeviceDisconnected += DeviceDisconnectedHandler;
                        _channels.Add(channel);
                    }
                }

                // Runs after all subscriptions, so no connect event can arrive on a channel
                // without a handler. It covers every stored channel, including any kept from an
                // earlier call not followed by StopElectrodeDetection.
                foreach (IModbusChannel channel in _channels)
                    channel.StartDeviceDetection(4);
            }
        }

        /// <summary>
        /// Stops the electrode observation.
        /// </summary>
        public void StopElectrodeDetection()
        {
            _logger.Log(LoggerSeverity.Information, "PROBE", "{0}.StopElectrodeDetection", ClassName);

            lock (_lockChannels)
            {
                // Handlers are detached before each channel is stopped. Probes already in
                // _smartProbes are not touched here.
                foreach (IModbusChannel channel in _channels)
                {
                    channel.DeviceConnected -= DeviceConnectedHandler;
                    channel.DeviceDisconnected -= DeviceDisconnectedHandler;
                    channel.StopDeviceDetection();
                }
                _channels.Clear();
            }
        }

        #endregion


        #region Event handling

        /// <summary>
        /// Event handler for device connected events of the Modbus Channel.
        /// </summary>
        private void DeviceConnectedHandler(object sender, EventArgs e)
        {
            _logger.Log(LoggerSeverity.Information, "PROBE", "{0}.DeviceConnectedHandler event received", ClassName);

            IModbusChannel channel;
            SmartProbe smartProbe;
            lock (_lockChannels)
            {
                // A sender that is not an IModbusChannel throws InvalidCastException.
                channel = (IModbusChannel)sender;

                // The connected device must be an Intellical, or the cast throws.
                smartProbe = new SmartProbe((Intellical)channel.ConnectedDevice, _logger);

                lock (_lockSmartProbes)
                {
                    // Dictionary.Add throws ArgumentException if the same channel reports a second
                    // connection before a disconnection.
                    _smartProbes.Add(channel, smartProbe);
                }
            }

            // Raised after both locks are released, so subscribers run without holding them.
            OnElectrodeConnected();
        }

        /// <summary>
        /// Event handler for device disconnected events of the Modbus Channel.
        /// </summary>
        private void DeviceDisconnectedHandler(object sender, EventArgs e)
        {
            lock (_lockChannels)
            {
                IModbusChannel channel = (IModbusChannel)sender;

                lock (_lockSmartProbes)
                {
                    // Throws KeyNotFoundException if the channel has no stored probe. The probe is
                    // disconnected before its entry is removed.
                    _smartProbes[channel].Disconnect();
                    _smartProbes.Remove(channel);
                }
            }

            OnElectrodeDisconnected();
        }

        /// <summary>
        /// Called when an electrode has been connected.
        /// </summary>
        private void OnElectrodeConnected()
        {
            // Sends this manager as sender and no data. Nothing happens when there are no
            // subscribers.
            if (ElectrodeConnected != null)
            {
                ElectrodeConnected(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called when an electrode has been disconnected;
        /// </summary>
        private void OnElectrodeDisconnected()
        {
            if (ElectrodeDisconnected != null)
            {
                ElectrodeDisconnected(this, EventArgs.Empty);
            }
        }
        #endregion




        #region IEnumerable<SmartProbe> Members

        /// <summary>
        /// Because the yield sits inside the lock, _lockSmartProbes stays held until enumeration
        /// finishes or the enumerator is disposed. Connect and disconnect handlers block for that
        /// whole time.
        /// </summary>
        public IEnumerator<ISmartProbe> GetEnumerator()
        {
            lock (_lockSmartProbes)
            {
                foreach (var item in _smartProbes)
                    yield return item.Value;
            }
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Forwards to the generic enumerator, so it keeps the same locking.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
