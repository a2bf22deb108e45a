namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using Common.Data;

    /// <summary>
    /// Pump driver interface.
    /// </summary>
    internal interface IPumpDriver
    {
        /// <summary>
        /// Sets pump identifier.
        /// </summary>
        PumpId Id { set; }

        /// <summary>
        /// Drive pumping system.
        /// </summary>
        /// <param name="activate">activation boolean: true/false.</param>
        /// <returns>result boolean: true/false.</returns>
        bool Drive(bool activate);
    }
}
