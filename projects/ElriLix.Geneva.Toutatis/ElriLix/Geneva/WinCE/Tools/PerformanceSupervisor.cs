namespace ElriLix.Geneva.WinCE.Tools
{
    using System;
    using System.Diagnostics;
    using System.Threading;

    /// <summary>
    /// This class launches a supervisor that sends WM_HIBERNATE message to itself if needed.
    /// WM_HIBERNATE message tries to CollectGarbage to win some performance.
    /// </summary>
    public static class PerformanceSupervisor
    {
        #region Constants

        /// <summary>
        /// Minimum duration of an action.
        /// Use to log actions which are too long, especially in the UI thread.
        /// UI should update quickly of course.
        /// </summary>
        private const int PerformanceTimeout = 500;    // In ms

        /// <summary> Timeout used to repair incorrect thread scheduling on CompanionThread. </summary>
        private const int CompanionTimeout   = 100;    // In ms

        /// <summary> The maximum counter value before hibernating. </summary>
        private const int HibernateThreshold = 25;

        #endregion Constants

        #region Attributes

        /// <summary> The thread that supervises. </summary>
        private static Thread _performanceThread;

        /// <summary> The companion thread who repairs thread scheduling. </summary>
        private static Thread _performanceCompanionThread;
        
        /// <summary> A potential logger (nullable). </summary>
        private static ILogger _logger;

        /// <summary> The supervisor companion counter. </summary>
        private static int _counter;

        /// <summary> Notify that the thread is running. </summary>
        private static readonly ManualResetEvent IsMonitoringThreadAlive = new ManualResetEvent(initialState: false);

        /// <summary> The number of hibernate messages sent. </summary>
        public static int NbHibernateMsg;

        #endregion Attributes

        #region Public methods

        /// <summary> Launch the thread supervision.  </summary>
        /// <param name="logger"> A logger.  </param>
        public static void Launch(ILogger logger)
        {
            if (logger == null)
                throw new ArgumentNullException("logger");

            _logger = logger;
            _logger.Log(LoggerSeverity.Information, "PerformanceSupervisor", "CTOR");
            _counter = 0;
            StartPerformanceSupervisorThread();
        }

        #endregion Public methods

        #region Private methods

        /// <summary> Starts the supervisor thread. </summary>
        private static void StartPerformanceSupervisorThread()
        {
            if (_performanceThread != null)
                return;

            _performanceThread = new Thread(PerformanceThread)
            {
                Name = "PerformanceMain", 
                IsBackground = true,
                Priority = ThreadPriority.Normal
            };
            IsMonitoringThreadAlive.Reset();   // Indicate that thread is started but not yet running
            _performanceThread.Start();
            IsMonitoringThreadAlive.WaitOne(CompanionTimeout, false); // Wait for the monitoring thread to be running, otherwise if CPU is too busy PerformanceThread may never be scheduled
            Thread.Sleep(1);
        }

        /// <summary> Starts the companion thread, then supervises. </summary>
        private static void PerformanceThread()
        {
            IsMonitoringThreadAlive.Set();    // Indicate the monitoring thread is running

            if (_performanceCompanionThread != null)
                return;

            _performanceCompanionThread = new Thread(PerformanceCompanionThread)
            {
                Name = "PerformanceCompanion",
                IsBackground = true,
                Priority = ThreadPriority.Lowest
            };
            IsMonitoringThreadAlive.Reset();   // Indicate the companion is started but not yet running
            _performanceCompanionThread.Start();
            IsMonitoringThreadAlive.WaitOne(CompanionTimeout, false); // Wait for the companion thread to be running, otherwise if CPU is too busy PerformanceCompanionThread may never be scheduled
            Thread.Sleep(1);

            while (true)
            {
                // Supervision: if the sleep is not correctly done, counter won't be decremented, and hibernate will be sent
                int currentCounter = Interlocked.Increment(ref _counter);
                Thread.Sleep(PerformanceTimeout);

                if (currentCounter <= HibernateThreshold)
                    continue;

                Native.SendMessage(Process.GetCurrentProcess().MainWindowHandle, Native.WM_HIBERNATE, IntPtr.Zero, IntPtr.Zero);
                Interlocked.Exchange(ref _counter, 0);
                ++NbHibernateMsg;
                _logger.Log(LoggerSeverity.Warning, string.Format("PerformanceSupervisor.PerformanceThread: Send WM_HIBERNATE message {0} times", NbHibernateMsg), "SUPERVISION");
            }
        } 

        /// <summary> Starts the companion thread to avoid the thread scheduling issue. </summary>
        private static void PerformanceCompanionThread()
        {
            IsMonitoringThreadAlive.Set();    // Indicate the companion is running
            while (true)
            {
                Thread.Sleep(CompanionTimeout); 
                if (_counter >= 1)
                    Interlocked.Decrement(ref _counter);
            }
            // ReSharper disable once FunctionNeverReturns
        } 
        #endregion Private methods
    }
}
