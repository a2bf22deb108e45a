/*
 * Holds the commanded position of one electrovalve and sends each change of position to its
 * driver, tagged with the valve's Location. Only the Position setter touches hardware; Location is
 * a plain property that is read at the moment of each drive.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using System;
    using System.Threading;
    using Common.Services;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Class to control the electrovalve.
    /// </summary>
    public class Electrovalve : IElectrovalve
    {
        private const string ClassName = "Electrovalve";
        private readonly IElectrovalveDriver _driver;
        private readonly ILogger _logger;
        /// <summary>
        /// Starts at the enum's default value, so assigning that same value first never reaches the
        /// driver.
        /// </summary>
        private ElectrovalvePosition _position;

        public Electrovalve(IElectrovalveDriver driver, ILogger logger)
        {
            if (driver == null)
                throw new ArgumentNullException("driver");

            _driver = driver;

            if (logger != null)
                logger.Log(LoggerSeverity.Information, ClassName, "CTOR");

            _logger = logger;
        }

        /// <summary>
        /// Gets or sets the location of the electrovalve.
        /// </summary>
        /// <value>The location.</value>
        public ElectrovalveLocation Location { get; set; }

        /// <summary>
        /// Gets or sets electrovalve position.
        /// </summary>
        /// <value>The position.</value>
        public ElectrovalvePosition Position
        {
            get { return _position; }
            set
            {                
                // Assigning the current value again skips the log, the driver and the pause.
                if (_position == value) return;

                if (_logger != null)
                    _logger.Log(LoggerSeverity.Debug, "BURETTE", "{0}[{1}].Position= {2}", ClassName, Location.GetDescription(), value);
                _position = value;
                _driver.Drive(Location, _position);
                // Blocks the caller for 300 ms after each move, so code that sets several valves
                // in a row is paced by this delay.
                Thread.Sleep(300);
            }
        }
    }
}
