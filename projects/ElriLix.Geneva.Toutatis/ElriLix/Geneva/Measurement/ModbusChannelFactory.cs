/*
 * Hands out one Modbus channel per port id, building it on the first request and caching it under
 * a lock. A new channel uses a simulated serial master when one is available, otherwise a
 * ModbusMasterSerial wrapped in ModbusReliability, and runs over a transaction manager for that
 * port with an IntellicalFactory.
 */
using System.Collections.Generic;
using ElriLix.Geneva.Modbus;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Measurement
{
    /// <summary>
    /// An instance of type ModbusChannelFactory builds up a ModbusChannel.
    /// </summary>
    public class ModbusChannelFactory
    {
        #region Private member

        /// <summary>
        /// Channels already built, keyed by port id and guarded by _lock.
        /// </summary>
        private readonly Dictionary<string, IModbusChannel> _channels = new Dictionary<string, IModbusChannel>();
        private readonly object _lock = new object();

        #endregion
        /// <summary>
        /// Gets the modbus channel.
        /// </summary>
        /// <param name="portId">The port id.</param>
        /// <param name="logger">The logger.</param>
        /// <returns>The modbus channel</returns>
        public IModbusChannel GetModbusChannel(string portId, ILogger logger)
        {
            lock (_lock)
            {
                IModbusChannel modbusChannel;
                if (!_channels.TryGetValue(portId, out modbusChannel))
                {
                    var modbusSlave = SimulatedModbusMasterSerial.CreateSimulatedModbusMasterSerial();
                    // With no simulator and not on a WinCE device, nothing is cached, so the next
                    // call for the same port tries again.
                    if ((modbusSlave == null) && (!SystemHelper.IsWinCEDevice))
                    {
                        return null;
                    }
                    IModbusMasterSerial modbusMasterSerial = ((IModbusMasterSerial)modbusSlave ??
                                                              new ModbusReliability(new ModbusMasterSerial()));
                    
                    
                    modbusChannel = new ModbusChannel(
                        new ModbusTransactionManager(modbusMasterSerial, logger, portId),
                        new IntellicalFactory(),
                        logger);
                    // The lock stops two first callers for one port from both building a channel
                    // and then hitting a duplicate key in Add.
                    _channels.Add(portId, modbusChannel);
                }
                
                return modbusChannel;
            }
        }
    }
}
