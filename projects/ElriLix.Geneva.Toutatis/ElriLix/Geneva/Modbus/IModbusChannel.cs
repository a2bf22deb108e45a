using System;

using ElriLix.Geneva.Modbus;
using ElriLix.Geneva.Measurement;

namespace ElriLix.Geneva.Modbus
{
    #region Class Documentation
    /// <summary>
    /// Defines the interface for functionality provided by a modbus channel.
    /// </summary>
    #endregion
    public interface IModbusChannel
    {
        #region Methods

        #region Method: StartDeviceDetection
        #region Method Documentation
        /// <summary>
        /// Starts the device detection mechanism.
        /// </summary>
        #endregion
        void StartDeviceDetection(ushort modbusRegisterAddress);
        #endregion Method: StartDeviceDetection

        #region Method: StopDeviceDetection
        #region Method Documentation
        /// <summary>
        /// Stops the device detection mechanism.
        /// </summary>
        #endregion
        void StopDeviceDetection();
        #endregion Method: StopDeviceDetection
        #endregion Methods

        #region Events

        #region Event: DeviceConnected
        #region Event Documentation
        /// <summary>
        /// is fired when a device is connected
        /// </summary>
        #endregion
        event EventHandler<EventArgs> DeviceConnected;
        #endregion Event: DeviceConnected

        #region Event: DeviceDisconnected
        #region Event Documentation
        /// <summary>
        /// is fired when a device is disconnected
        /// </summary>
        #endregion
        event EventHandler<EventArgs> DeviceDisconnected;
        #endregion Event: DeviceDisconnected
        #endregion Events

        #region Properties

        #region Property: ConnectedDevice
        /// <summary>
        /// gets the connected device as <see cref="ElriLix.Geneva.Measurement.IDisconnectable"/>
        /// or null if there is no device connected.
        /// </summary>
        ElriLix.Geneva.Measurement.IDisconnectable ConnectedDevice
        {
            get;
        }
        #endregion Property: ConnectedDevice
        #endregion Properties
    }
}
