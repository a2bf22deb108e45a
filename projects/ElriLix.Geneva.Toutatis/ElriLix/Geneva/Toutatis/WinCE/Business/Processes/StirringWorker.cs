/*
 * Runs a timed stirring step. It starts the stirrer at the method's speed, then loops until the
 * user skips or stops, the elapsed time reaches the method's duration, or the electrode
 * disconnects. Elapsed time comes from measures pushed by the run's measure provider or, when
 * there is none, from a periodic timer. Both sources write into the shared MeasurementSet and set
 * an AutoResetEvent, which the loop waits on in 100 ms slices. The timer is released and the
 * handler unsubscribed before the step returns.
 */
using System;
using System.Threading;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;
using Magnitude = ElriLix.Geneva.Common.Data.Magnitude;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Common.Services;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class StirringWorker : ActionWorker<MeasurementSet>, IStirringWorker, IMeasurementProvider
    {
        /// <summary>
        /// Yields null when the action method is not an AgitationMethod.
        /// </summary>
        private AgitationMethod Method
        {
            get
            {
                return ActionMethod as AgitationMethod;
            }
        }

        /// <summary>
        /// Target duration in seconds; the loop compares it with the measured elapsed time to
        /// decide success.
        /// </summary>
        public double Time
        {
            get
            {
                return Method.Time.ToSeconds();
            }
        }

        internal StirringWorker(ActionMethod method, RunContext context, IStirrer stirrer) : base(method, context)
        {
            _stirrer = stirrer;

            _measure = new MeasurementSet();
            // A null provider selects the timer-driven path in DoOperation.
            _measureProvider = RunContext.MeasureProvider;

            _durationEvent = new AutoResetEvent(false);
            
            // The initial speed comes from the method, and AdjustStirrerSpeed may later replace
            // it.
            StirrerSpeed = Method.StirrerSpeed;
        }

        /// <summary>
        /// Keeps the speed the stirrer returns rather than adding the variation locally, so
        /// StirrerSpeed follows the device.
        /// </summary>
        public int AdjustStirrerSpeed(int variation)
        {
            StirrerSpeed = _stirrer.AdjustStirrerSpeed(variation);
            return StirrerSpeed;
        }

        public int StirrerSpeed { get; private set; }

        internal override AnalysisState State
        {
            get
            {
                return AnalysisState.Stirring;
            }
        }

        internal override OperationEnd DoOperation()
        {
            Logger.Log(LoggerSeverity.Debug, "RUN", "{0}.DoOperation: Start operation", this);
            
            _stirrer.StartStirring(StirrerSpeed);
            AutoResetEvent stateWaitHandle = null;
            if (_measureProvider == null)
            {
                stateWaitHandle = new AutoResetEvent(false);
                // First tick after 500 ms, then one every second, each stamping the elapsed time
                // from Environment.TickCount.
                _timer = new Timer(StateHandler, stateWaitHandle, 500, 1000);
            }
            else
            {
                _measureProvider.UseNextSimulationData();
                _measureProvider.MeasureReceived += MeasureHandler;
            }

            _measure.StabilityStatus = MeasureStatus.Measuring;

            // Clears any signal left from before the loop, so the first wake-up comes from this
            // run's source.
            _durationEvent.Reset();
            OperationEnd end = OperationEnd.StillRunning;
            do
            {
                // The 100 ms wait bound keeps skip and stop requests checked even when no measure
                // arrives.
                bool newMeasure = _durationEvent.WaitOne(100, false);
                if (newMeasure)
                    OnMeasureReceived(_measure);

                // A skip wins over a stop, and both win over completion and disconnection. Only a
                // stop or a disconnection stops the stirrer here. Completion is tested only on a
                // fresh measure: with Time 60, the first wake-up whose elapsed value is at least
                // 60000 ms ends the step.
                if (SkipAsked)
                    end = OperationEnd.SkippedByUser;
                else if (StopAsked)
                {
                    end = OperationEnd.StopAskedByUser;
                    _stirrer.StopStirring();
                }
                else if (newMeasure && _measure.ElapsedTime.ToSeconds() >= Time)
                    end = OperationEnd.Success;
                else if ((_measureProvider != null) && (_measureProvider.ElectrodeHasBeenDisconnected))
                {
                    end = OperationEnd.Failure;
                    _stirrer.StopStirring();
                }
            }
            while (end == OperationEnd.StillRunning);

            if (_timer != null)
            {
                // Disables further ticks before the timer is disposed.
                _timer.Change(Timeout.Infinite, Timeout.Infinite);
                _timer.Dispose();
                _timer = null;
            }

            if (stateWaitHandle != null)
                stateWaitHandle.Close();

            if (_measureProvider != null)
                _measureProvider.MeasureReceived -= MeasureHandler;

            Thread.Sleep(500);

            Logger.Log(LoggerSeverity.Debug, "RUN", "{0}.DoOperation: End operation", this);

            return end;
        }

        private void MeasureHandler(object sender, MeasureReceivedEventArgs args)
        {
            // Runs on the provider's thread, copying values into the shared set that the loop
            // reports on its next wake-up.
            _measure.MainMagnitude = args.MainMagnitude;
            _measure.SecondaryMagnitude = args.SecondaryMagnitude;
            _measure.Temperature = args.Temperature;
            ComputeDuration(args.TickCount);
            _durationEvent.Set();
        }

        private void StateHandler(object state)
        {
            ComputeDuration(Environment.TickCount);
            _durationEvent.Set();
        }

        /// <summary>
        /// The first call fixes the origin, and later calls store ticks minus that origin in
        /// milliseconds. For example, a first tick of 10000 and a later one of 13500 give 3500 ms.
        /// </summary>
        private void ComputeDuration(int ticks)
        {
            if (_initialTickCount == 0)
                _initialTickCount = ticks;

            if (_measure.ElapsedTime == null)
                _measure.ElapsedTime = new Duration {Unit = DurationUnit.ms};

            ((Magnitude)_measure.ElapsedTime).Value = ticks - _initialTickCount;
        }

        #region Attributes
        private readonly AutoResetEvent _durationEvent;
        private readonly IStirrer _stirrer;
        private readonly IMeasureProvider _measureProvider;
        private readonly MeasurementSet _measure;
        /// <summary>
        /// A value of 0 means no origin has been recorded yet.
        /// </summary>
        private int _initialTickCount;
        private Timer _timer;
        #endregion Attributes
    }
}
