/*
 * Forwards the backlight level and on/off switching to the native wrapper, logging each call at
 * verbose level. Unlike FakeBrightness it keeps no level of its own, so GetBrightness always asks
 * the hardware.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using Common.Services;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Brightness class.
    /// </summary>
    public class Brightness : IBrightness
    {
        private const string ClassName = "Brightness";
        private readonly ILogger _logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="Brightness"/> class.
        /// </summary>
        public Brightness(ILogger logger)
        {
            _logger = logger;
            _logger.Log(LoggerSeverity.Notice, ClassName, "CTOR");
        }

        /// <summary>
        /// SetBrightness.
        /// </summary>
        /// <param name="brightness">brightness.</param>
        public void SetBrightness(int brightness)
        {
            _logger.Log(LoggerSeverity.Verbose, "SYSTEM", "{0}.SetBrightness: value= {1}", ClassName, brightness);
            // The level is handed to the native call unchecked, and the bool that call returns is
            // not passed on, so this method reports nothing back to its caller.
            NativeMethods.SetBacklight(brightness);
        }

        /// <summary>
        /// GetBrightness.
        /// </summary>
        /// <returns>brightness.</returns>
        public int GetBrightness()
        {
            // The value is read first so that the logged value is exactly the one returned.
            int brightness = NativeMethods.GetBacklight();
            _logger.Log(LoggerSeverity.Verbose, "SYSTEM", "{0}.GetBrightness: value= {1}", ClassName, brightness);
            return brightness;
        }

        /// <summary>
        /// BrightnessOn.
        /// </summary>
        public void BrightnessOn()
        {
            _logger.Log(LoggerSeverity.Verbose, "Backlight ON", "SYSTEM");
            // Only a true/false flag goes to the native side; the level itself is set through
            // SetBrightness.
            NativeMethods.BacklightONOFF(true);
        }

        /// <summary>
        /// BrightnessOff.
        /// </summary>
        public void BrightnessOff()
        {
            _logger.Log(LoggerSeverity.Verbose, "Backlight OFF", "SYSTEM");
            NativeMethods.BacklightONOFF(false);
        }
    }
}
