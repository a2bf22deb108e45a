/*
 * Drives one electrovalve by mapping the location and position enums through Converter to the
 * native identifiers and calling SetElectrovalve. It holds no state and returns nothing, so
 * callers do not see a failed switch.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using Common.Services;

    /// <summary>
    /// Electrovalves driver.
    /// </summary>
    public class ElectrovalveDriver : IElectrovalveDriver
    {
        /// <summary>
        /// Drive an electrovalve.
        /// </summary>
        /// <param name="location">electrovalve location.</param>
        /// <param name="position">electrovalve position.</param>
        public void Drive(ElectrovalveLocation location, ElectrovalvePosition position)
        {
            NativeMethods.SetElectrovalve(Converter.ToOperatingSystem(location), Converter.ToOperatingSystem(position));
        }
    }
}
