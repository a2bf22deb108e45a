/*
 * Sets the stirrer speed as a percentage from 0 to 100 without blocking on the driver. SetSpeed
 * records the value, then queues the driver call on the thread pool, and a ManualResetEvent makes
 * each new request wait up to 2 s for the previous one to finish. When Enabled is false, the
 * queued item raises SpeedModified instead of calling the driver. Mode selection, mode reading and
 * GetCEF call the driver directly on the caller's thread.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using System;
    using System.Threading;
    using Common.Services;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Class to control the stirrer.
    /// All stirrer operations are asynchronous so the stirring speed is set without delays in ui time.
    /// </summary>
    public class Stirrer : IStirrer
    {
        private const string ClassName = "Stirrer";
        private readonly ILogger _logger;
        private readonly IStirrerDriver _driver;
        private readonly ManualResetEvent _lockEvent;
        /// <summary>
        /// Last requested speed in percent; it holds -1 until the constructor's first SetSpeed
        /// replaces it with 0.
        /// </summary>
        private int _stirrerSpeed;

        public Stirrer(IStirrerDriver driver, ILogger logger)
        {
            _driver = driver;
            _stirrerSpeed = -1;

            _logger = logger;

            _lockEvent = new ManualResetEvent(true);

            SetSpeed(0); // Stop in the initialization
            // Enabled is set only after the first SetSpeed(0) is queued, and the queued item reads
            // Enabled when it runs, not when it is queued.
            Enabled = true;

            _logger.Log(LoggerSeverity.Information, ClassName, "CTOR");
        }

        public void SelectStirrer(StirrerMode stirrerChoice)
        {
            _driver.SelectMode(stirrerChoice);
        }

        public StirrerMode ReadStirrer()
        {
            return _driver.ReadMode();
        }

        public void StartStirring(int stirrerSpeed)
        {
            _logger.Log(LoggerSeverity.Debug, "STIR", "{0}.StartStirring - Speed= {1}%", ClassName, stirrerSpeed);
            
            // Out-of-range requests stop the stirrer rather than being clamped: 120 and -5 both
            // set 0.
            if (stirrerSpeed >= 0 && stirrerSpeed <= 100)
            {
                SetSpeed(stirrerSpeed);
            }
            else
            {
                SetSpeed(0);
            }
        }

        public void StopStirring()
        {
            _logger.Log(LoggerSeverity.Debug, "STIR", "{0}.StopStirring", ClassName);
            SetSpeed(0);
        }

        public int AdjustStirrerSpeed(int variation)
        {
            if (_stirrerSpeed == -1)
            {
                return 0;
            }

            int value = _stirrerSpeed + variation;

            // A change that would leave the 0 to 100 range is ignored and the current speed is
            // returned. At 95, +10 gives 105, so 95 is returned and nothing is sent; at 40, -5
            // sets and returns 35.
            if ((value > 100) || (value < 0))
            {
                return _stirrerSpeed;
            }

            SetSpeed(value);

            return value;
        }

        private void SetSpeed(int speed)
        {
            // Stored before the wait, so AdjustStirrerSpeed builds on the requested speed even if
            // the driver has not applied it yet.
            _stirrerSpeed = speed;
            
            // Waits up to 2 s for the previous work item to Set the event; the result is not
            // checked, so after the timeout the new item is queued anyway.
            _lockEvent.WaitOne(2000, false);
            _lockEvent.Reset();

            ThreadPool.QueueUserWorkItem(o =>
                                             {
                                                 if (Enabled)
                                                 {
                                                     _driver.SetSpeed(speed);
                                                 }
                                                 else
                                                 {
                                                     OnSpeedModified(speed);
                                                 }

                                                 _lockEvent.Set();
                                             });
        }

        public int GetCEF()
        {
            return _driver.GetCEF();
        }

        #region SpeedModified event

        private void OnSpeedModified(int speed)
        {
            EventHandler<SpeedModifiedEventArgs> changed = SpeedModified;
            if (changed != null)
                changed.Invoke(this, new SpeedModifiedEventArgs(speed));
        }

        public event EventHandler<SpeedModifiedEventArgs> SpeedModified;

        public bool Enabled { get; set; }

        #endregion
    }
}
