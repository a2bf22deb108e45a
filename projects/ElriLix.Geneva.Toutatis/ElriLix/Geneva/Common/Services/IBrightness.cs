namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Provide services to see the brightness of the backlight.
    /// </summary>
    public interface IBrightness
    {
        /// <summary>
        /// Changes the brightness.
        /// </summary>
        /// <param name="brightness">The brightness.</param>
        void SetBrightness(int brightness);

        /// <summary>
        /// Gets the brightness of the backlight.
        /// </summary>
        /// <returns></returns>
        int GetBrightness();

        /// <summary>
        /// Switches on the backlight.
        /// </summary>
        void BrightnessOn();

        /// <summary>
        /// Switches off the backlight.
        /// </summary>
        void BrightnessOff();
    }
}
