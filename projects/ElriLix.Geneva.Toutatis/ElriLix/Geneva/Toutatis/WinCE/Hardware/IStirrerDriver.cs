namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using Common.Services;

    /// <summary>
    /// Interface for stirrer driver.
    /// </summary>
    public interface IStirrerDriver
    {
        /// <summary>
        /// Set stirring speed.
        /// </summary>
        /// <param name="stirrerSpeedPercent">stirrer speed percent.</param>
        void SetSpeed(int stirrerSpeedPercent);

        /// <summary>
        /// Stirrer type selection.
        /// </summary>
        /// <param name="stirrerChoice">stirrer type.</param>
        void SelectMode(StirrerMode stirrerChoice);

        /// <summary>
        /// Read mode.
        /// </summary>
        /// <returns>stirrer type.</returns>
        StirrerMode ReadMode();

        /// <summary>
        /// Read stirrer CEF.
        /// </summary>
        /// <returns>stirrer CEF.</returns>
        int GetCEF();
    }
}
