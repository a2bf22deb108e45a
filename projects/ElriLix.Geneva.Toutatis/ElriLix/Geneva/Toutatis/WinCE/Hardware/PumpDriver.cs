/*
 * Drives one pump through the native wrapper: the PumpId set by Pump is mapped by Converter to
 * the native PumpIdentifier, and Drive hands it with the on/off flag to NativeMethods.Drive,
 * whose result tells whether the pump was switched.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using Common.Data;

    /// <summary>
    /// Pump driver.
    /// </summary>
    internal class PumpDriver : IPumpDriver
    {
        private PumpIdentifier _identifier;

        /// <summary>
        /// Sets pump identifier.
        /// </summary>
        public PumpId Id
        {
            set { _identifier = value.ToOperatingSystem(); }
        }

        /// <summary>
        /// Drive pumping system.
        /// </summary>
        /// <param name="activate">activation boolean: true/false.</param>
        /// <returns>result boolean: true/false.</returns>
        public bool Drive(bool activate)
        {
            return NativeMethods.Drive(_identifier, activate);
        }
    }
}
