using System;

namespace ElriLix.Geneva.Measurement
{
    #region Class Documentation
    /// <summary>
    /// Defines the interface for all devices that are connectable. 
    /// </summary>
    #endregion
    public interface IDisconnectable
    {
        #region Events

        #region Event: Disconnected
        #region Event Documentation
        /// <summary>
        /// is fired when a device is disconnected.
        /// </summary>
        #endregion
        event EventHandler<EventArgs> Disconnected;
        #endregion Event: Disconnected

        #endregion Events
    }
}
