namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using Common.Services;

    /// <summary>
    /// Electrovalves driver interface.
    /// </summary>
    public interface IElectrovalveDriver
    {
        /// <summary>
        /// Drive an electrovalve.
        /// </summary>
        /// <param name="location">electrovalve location.</param>
        /// <param name="position">electrovalve position.</param>
        void Drive(ElectrovalveLocation location, ElectrovalvePosition position);
    }
}
