/*
 * Watches the power button on a background thread that starts as soon as the object is built. The
 * thread waits on a named native event and, once that wait ends, sets IsShutdownAsked; it does not
 * power off by itself. Whoever reads the flag decides when to call SendShutdownCommand, which logs
 * and then invokes the native shutdown.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using System;
    using System.Threading;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Power off management.
    /// </summary>
    public class PowerOffManagement
    {
        #region Constants

        private const string ClassName = "PowerOffManager";
        private const string EventName = "IntSHN";
        private const int TurnOff = 0; // off

        #endregion

        #region Fields

        // Thread managing the ON/OFF button.
        private Thread _shutDownButtonThread;
        /// <summary>
        /// Lets the constructor wait until the watcher thread has actually begun running before it
        /// returns.
        /// </summary>
        private readonly ManualResetEvent _isMonitoringThreadAlive = new ManualResetEvent(false);
        private readonly ILogger _logger;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="PowerOffManagement" /> class.
        /// </summary>
        public PowerOffManagement(ILogger logger)
        {
            _logger = logger;

            if (logger == null)
            {
                throw new ArgumentNullException("logger");
            }

            _logger = logger;

            _logger.Log(LoggerSeverity.Notice, ClassName, "CTOR");
            StartShutDownButtonThread();
        }

        #region Methods

        /// <summary>
        /// Send ShutDown Command
        /// </summary>
        public void SendShutdownCommand()
        {
            _logger.Log(LoggerSeverity.Notice, "SYSTEM", "{0}.SendShutDownCommand: Power off instrument", ClassName);
            NativeMethods.ShutDown();
        }

        #endregion

        #region Properties and accessors

        /// <summary>
        /// Gets a value indicating whether is shutdown asked.
        /// </summary>
        public Boolean IsShutdownAsked { get; private set; }

        #endregion

        #region Service

        /// <summary>
        /// Starts the shut down button thread.
        /// </summary>
        private void StartShutDownButtonThread()
        {
            // Prevents a second watcher thread from being started for the same instance.
            if (_shutDownButtonThread != null)
            {
                return;
            }

            // A background thread never keeps the process alive on exit, and below-normal priority
            // suits a loop that spends its time in timed waits.
            _shutDownButtonThread = new Thread(ShutDownButtonThread) { Name = "PowerOff Supervisor", IsBackground = true, Priority = ThreadPriority.BelowNormal };

            _isMonitoringThreadAlive.Reset();
            _shutDownButtonThread.Start();
            // Waits at most 100 ms; if the thread has not signalled by then, construction
            // continues anyway.
            _isMonitoringThreadAlive.WaitOne(100, false);
            Thread.Sleep(1);
        }

        /// <summary>
        /// ShutDown button thread.
        /// </summary>
        private void ShutDownButtonThread()
        {
            _logger.Log(LoggerSeverity.Notice, "SYSTEM", "{0}.ShutDownButtonThread: Thread started", ClassName);
            _isMonitoringThreadAlive.Set();

            IntPtr hEvent = NativeMethods.CreateEvent(false, false, EventName);
            int res;
            do
            {
                // Each wait lasts up to 200 ms. Any result other than a timeout, including a
                // failed wait, ends the loop and counts as a shutdown request.
                res = NativeMethods.WaitForSingleObject(hEvent, 200);
            }
            while (res == NativeMethods.WaitTimeout);

             _logger.Log(LoggerSeverity.Notice, "SYSTEM", "{0}.ShutDownButtonThread: ShutDown signaled", ClassName);
            // The flag is only ever set to true and is never cleared.
            this.IsShutdownAsked = true;
        }

        #endregion
    }
}
