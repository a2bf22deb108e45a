/*
 * Wraps one pump driver and tracks whether the pump runs. Start turns the pump on until Stop is
 * called. Start(seconds) also arms a one-shot Timer whose callback, on a thread-pool thread, calls
 * Stop and then raises PumpingElapsed. Started changes only when the driver reports success, and a
 * non-null timer marks a timed run.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using System;
    using System.Threading;
    using Common.Data;
    using Common.Services;
    using ElriLix.Geneva.WinCE.Tools;

    internal class Pump : IPump
    {
        private const string ClassName = "Pump";
        private readonly IPumpDriver _driver;
        private readonly ILogger _logger;
        private Timer _pumpingElapsedTimer;

        public Pump(IPumpDriver driver, PumpId pumpId, ILogger logger)
        {
            if (driver == null)
                throw new ArgumentNullException("driver", "The driver is null");

            _driver = driver;

            if (logger == null)
                throw new ArgumentNullException("logger", "The logger is null");

            _logger = logger;

            PumpId = pumpId;
            // The driver is told which pump it serves before any Drive call.
            _driver.Id = pumpId;

            _logger.Log(LoggerSeverity.Information, "CTOR", "{0}[{1}]", ClassName, pumpId);
        }

        public PumpId PumpId { get; private set; }

        public bool Start()
        {
            _logger.Log(LoggerSeverity.Debug, "PUMP", "{0}.Start: id={1}, started={2}", ClassName, PumpId, Started);

            // A timed run in progress makes an untimed Start fail; an untimed run in progress
            // makes it succeed without driving again.
            if (Started && _pumpingElapsedTimer != null) return false;
            if (Started) return true;

            if (_driver.Drive(true))
            {
                Started = true;
                return true;
            }

            _logger.Log(LoggerSeverity.Error, "PUMP", "{0}.Start: id={1}, fails", ClassName, PumpId);
            return false;
        }

        public bool Start(double seconds)
        {
            _logger.Log(LoggerSeverity.Debug, "PUMP", "{0}.Start: id={1}, started={2}, duration={3:0.0}s", ClassName, PumpId, Started, seconds);

            // Unlike Start(), any current run, timed or not, makes this overload fail, so the
            // duration of a running pump cannot be changed here.
            if (Started) return false;

            if (_driver.Drive(true))
            {
                // The due time is in whole milliseconds, truncated: 2.5 s gives 2500 ms and 0.0004
                // s gives 0. A period of Timeout.Infinite makes the timer fire only once.
                _pumpingElapsedTimer = new Timer(PumpingElapsedTimerCallBack, null, (Int32) (seconds*1000.0), Timeout.Infinite);
                Started = true;
                return true;
            }

            _logger.Log(LoggerSeverity.Error, "PUMP", "{0}.Start: id={1}, fails", ClassName, PumpId);
            return false;
        }

        public bool Stop()
        {
            _logger.Log(LoggerSeverity.Debug, "PUMP", "{0}.Stop: id={1}, started={2}", ClassName, PumpId, Started);

            if (!Started) return true;

            // The timer is disposed before the driver is asked to stop, so if the stop fails,
            // Started stays true but the run is no longer timed.
            if (_pumpingElapsedTimer != null)
            {
                _pumpingElapsedTimer.Dispose();
                _pumpingElapsedTimer = null;
            }

            if (_driver.Drive(false))
            {
                Started = false;
                return true;
            }

            _logger.Log(LoggerSeverity.Error, "PUMP", "{0}.Stop: id={1}, fails", ClassName, PumpId);
            return false;
        }

        public bool Started { get; private set; }

        #region PumpingElapsed event

        private void PumpingElapsedTimerCallBack(object state)
        {
            _logger.Log(LoggerSeverity.Debug, "PUMP", "{0}.PumpingElapsedTimerCallBack: pump {1} elapsed event received", ClassName, PumpId);
            // PumpingElapsed is raised after Stop whether or not the driver accepted the stop.
            Stop();
            EventHandler<EventArgs> changed = PumpingElapsed;
            if (changed != null)
                changed.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<EventArgs> PumpingElapsed;

        #endregion
    }
}
