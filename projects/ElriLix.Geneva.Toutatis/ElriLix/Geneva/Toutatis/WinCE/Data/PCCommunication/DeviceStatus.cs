namespace ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication
{
    /// <summary>
    /// Status of titration unit.
    /// </summary>
    public enum DeviceStatus
    {
        /// <summary>
        /// Initialization and synchronisation phase are done.
        /// The titration unit is ready to receive commands.
        /// </summary>
        Ready,

        /// <summary>
        /// The titration unit is busy.
        /// It can not receive commands.
        /// </summary>
        Busy,

        /// <summary>
        /// The titration unit has installed and/or modified some applications since boot.
        /// A restart is required to take these changes into account
        /// </summary>
        ApplicationsInstalledModified,
    }
}
