/*
 * Runs one background thread that polls every 200 ms, refreshing the USB and printer connection
 * states in turn and watching for a power-off request or the daily auto shut-off time. Launch must
 * be called first: it stores the logger, run context, instrument, settings and navigation manager
 * in static fields that the thread and the shutdown sequence read. On shutdown it aborts any
 * running analysis, shows the closing messages, stops or empties the burette while waiting on its
 * OperationCompleted event through a shared flag, closes the logger, then sends the shutdown
 * command.
 */
using System;
using System.Threading;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.Printer;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.WinCE.Tools;

// ReSharper disable once CheckNamespace
namespace ElriLix.Geneva.Toutatis.WinCE
{
    /// <summary>
    /// Supervisor Module
    /// - provides a thread supervising the whole instrument and updates the USB and printer connection states.
    /// </summary>
    internal static class Supervisor
    {
        // ReSharper disable once InconsistentNaming
        private static readonly ManualResetEvent IsMonitoringThreadAlive = new ManualResetEvent(false);

        // Threading !
        private static Thread _supervisingThread;

        // Services
        private static ILogger _logger;

        /// <summary>
        /// Created in Launch; the loop polls its shutdown flag, and it sends the final shutdown
        /// command once the loop exits.
        /// </summary>
        private static PowerOffManagement _powerOff;
        private static Instrument _instrument;
        /// <summary>
        /// Set by ActionCompletedHandler when the burette raises OperationCompleted and polled by
        /// CloseApplication's wait loops; volatile so each poll re-reads the value the handler
        /// wrote.
        /// </summary>
        private static volatile bool _emptyFinished;
        private static SystemSettings _settings;
        private static NavigationManager _navigatorManager;
        private static RunContext _runContext;

        #region PUBLIC

        /// <summary>
        /// Launch threaded supervision.
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="context"></param>
        /// <param name="instrument"></param>
        /// <param name="settingsProvider"></param>
        /// <param name="navigatorManager"></param>
        public static void Launch(ILogger logger, RunContext context, ToutatisInstrument instrument,
                                  SystemSettings settingsProvider, NavigationManager navigatorManager)
        {
            // Every argument is checked here because the supervising thread and CloseApplication
            // use these static fields without null checks.
            if (logger == null) throw new ArgumentNullException("logger");
            _logger = logger;
            
            if (context == null) throw new ArgumentNullException("context");
            _runContext = context;

            if (instrument == null) throw new ArgumentNullException("instrument");
            _instrument = instrument;

            if (settingsProvider == null) throw new ArgumentNullException("settingsProvider");
            _settings = settingsProvider;

            if (navigatorManager == null)  throw new ArgumentNullException("navigatorManager");
            _navigatorManager = navigatorManager;
            
            _logger.Log(LoggerSeverity.Information, "Supervisor.Launch", "CTOR");
           
            _powerOff = new PowerOffManagement(_logger);

            // Subscribed before the thread starts so burette completions during shutdown reach
            // _emptyFinished.
            _instrument.Burette.OperationCompleted += ActionCompletedHandler;

            StartSupervisorThread();
        }

        #endregion

        #region PRIVATE

        // ReSharper disable HeuristicUnreachableCode
        #pragma warning disable 162
        private static void StartSupervisorThread()
        {
            // A second Launch stores the fields and subscribes the handler again but starts no
            // second thread.
            if (_supervisingThread != null)  // Security for multiple calls
                return;

            _supervisingThread = new Thread(SupervisingThread) { Name = "Supervisor", IsBackground = true, Priority = ThreadPriority.BelowNormal };

            // Wait for the thread to launch ...(we know that it's launch when it's through the ManualResetEvent Manager)
            IsMonitoringThreadAlive.Reset();

            _supervisingThread.Start();
            
            // Waits until the thread signals that it has started, or at most 100 ms.
            IsMonitoringThreadAlive.WaitOne(100, false);

            Thread.Sleep(1);
        }

        private static void SupervisingThread()
        {
            _logger.Log(LoggerSeverity.Information, "Supervisor.SupervisingThread: Supervising Thread Started", "SUPERVISION");

            // Let the starting thread know that the monitoring thread has started.
            IsMonitoringThreadAlive.Set();

            var count = 0;
            // Starts at launch time, so a shut-off time already passed today does not trigger at
            // startup.
            var lastCheck = DateTime.Now;
            while (true)
            {
                count++;

                // The power key, or the clock passing the auto shut-off time of day
                var now = DateTime.Now;
                // The setting is a time of day in ticks added to today's midnight; the check fires
                // only when the clock crosses it between two iterations, e.g. with 18:00 set,
                // lastCheck 17:59:59.9 and now 18:00:00.1, so at most once per day.
                var shutoffTime = now.Date.AddTicks(_settings.AutoShutoffTimeTicks);
                if (_powerOff.IsShutdownAsked || (lastCheck < shutoffTime && shutoffTime <= now))
                {
                    _logger.Log(LoggerSeverity.Information, "Supervisor.SupervisingThread: Power off asked", "SUPERVISION");
                    CloseApplication();
                    break;
                }

                // count runs 1 to 5 and wraps, so with the 200 ms sleep each connection state is
                // refreshed about once per second, on different iterations.
                switch (count)
                {
                    case 2:
                        USBDetector.UpdateConnectionState();
                        break;

                    case 4:
                        ToutatisPrinter.UpdateConnectionState();
                        break;

                    case 5:
                        count = 0;
                        break;
                }
                lastCheck = now;
                Thread.Sleep(200);
            }

            _powerOff.SendShutdownCommand();
        }
        #pragma warning restore 162
        // ReSharper restore HeuristicUnreachableCode

        private static void CloseApplication()
        {
            if (_runContext.AnalysisSequencer != null)
            {
                _runContext.AnalysisSequencer.Abort();
            }

            // Show Poweroff message
            if (_settings.SyringeEmptyOnTurnedOff && _instrument.Burette.FirstFillWellPerfomed)
            {
                _navigatorManager.ShowEmptyingSypringesMessage();
            }
            else
            {
                _navigatorManager.ShowFinalMessage();
            }

            _instrument.CloseApplicationAction(true);

            // The flag is cleared before StopOperation so only a completion raised after this
            // point ends the wait; the loop has no timeout.
            if (_instrument.Burette.State != BuretteState.Idle)
            {
                _emptyFinished = false;
                _instrument.Burette.StopOperation();
                while (_emptyFinished == false)
                {
                    Thread.Sleep(250);
                }
            }

            // The wait runs only if the empty operation reports it started; the final message then
            // replaces the emptying message.
            if (_settings.SyringeEmptyOnTurnedOff)
            {
                _emptyFinished = false;
                // Don't care if empty returns false because syringe 
                // is already at bottom or is filled but not wetted.
                if (_instrument.Burette.EmptyToBottleClosingApplication())
                {
                    while (_emptyFinished == false)
                    {
                        Thread.Sleep(500);
                    }
                }

                _navigatorManager.ShowFinalMessage();
            }

            // Keeps the final message on screen, one second longer when the switch-off sound is
            // enabled.
            Thread.Sleep(_settings.SoundInstrumentSwitchOff ? 3000 : 2000);

            // Unsubscribed only after both waits, since they depend on the handler.
            _instrument.Burette.OperationCompleted -= ActionCompletedHandler;

            // Stop 
            IsMonitoringThreadAlive.Close();
            _logger.Close();
        }

        private static void ActionCompletedHandler(object sender, EventArgs args)
        {
            _emptyFinished = true;
        }

        #endregion
    }
}
