/*
 * Stands in for the backlight by keeping the level in memory: SetBrightness stores the value and
 * GetBrightness returns it, while the on and off calls only write a log line. Nothing reaches the
 * native wrapper, so it runs where no backlight hardware exists.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using System.Globalization;
    using Common.Services;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Brightness class.
    /// </summary>
    public class FakeBrightness : IBrightness
    {
        private readonly ILogger _logger;
        /// <summary>
        /// This is the level reported before any SetBrightness call. No range check is applied, so
        /// any int given is stored and returned as is.
        /// </summary>
        private int _brightness = 50;

        /// <summary>
        /// Initializes a new instance of the <see cref="FakeBrightness"/> class.
        /// </summary>
        public FakeBrightness(ILogger logger)
        {
            _logger = logger;
            // The instance is formatted with "{0}"; since ToString is not overridden, this logs
            // the type's full name.
            _logger.Log(LoggerSeverity.Notice, "CTOR", "{0}", this);
        }

        /// <summary>
        /// SetBrightness.
        /// </summary>
        /// <param name="brightness">brightness.</param>
        public void SetBrightness(int brightness)
        {
            _logger.Log(LoggerSeverity.Verbose, string.Format(CultureInfo.InvariantCulture, "Set Brightness = {0}", brightness));
            _brightness = brightness;
        }

        /// <summary>
        /// GetBrightness.
        /// </summary>
        /// <returns>brightness.</returns>
        public int GetBrightness()
        {
            _logger.Log(LoggerSeverity.Verbose, string.Format(CultureInfo.InvariantCulture, "Get Brightness = {0}", _brightness));
            return _brightness;
        }

        /// <summary>
        /// BrightnessOn.
        /// </summary>
        public void BrightnessOn()
        {
            _logger.Log(LoggerSeverity.Verbose, string.Format(CultureInfo.InvariantCulture, "Backlight ON"));
        }

        /// <summary>
        /// BrightnessOff.
        /// </summary>
        public void BrightnessOff()
        {
            _logger.Log(LoggerSeverity.Verbose, string.Format(CultureInfo.InvariantCulture, "Backlight OFF"));
        }
    }
}
