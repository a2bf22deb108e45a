/*
 * Drives one syringe of a burette and keeps a running total volume across refills. Fill adds the
 * volume read from the burette to an offset before refilling, and total-volume queries add that
 * offset back, so the total keeps growing over several fills. While a fill is in progress, queries
 * answer from cached values instead of the burette. The burette's completion event clears the fill
 * flag and sets OperationCompleted; Terminate detaches that handler.
 */
using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// This class represents a set of methods on a syringe of the burette in exclusive control
    /// </summary>
    internal class TitrationSyringe
    {
        #region ctor
        /// <summary>
        /// Subscribes at once and reads whether a fill is already running, so the first volume
        /// queries take the right path.
        /// </summary>
        public TitrationSyringe(IBurette burette, SyringeId syringe)
        {
            if (burette == null)
                throw new ArgumentNullException("burette", "burette is null.");

            _burette = burette;
            _burette.OperationCompleted += BuretteOperationCompletedHandler;
            _syringe = syringe;
            _fillInProgress = burette.State == BuretteState.FillInProgress || burette.State == BuretteState.FillInProgress;

        }
        #endregion

        #region Properties

        public BuretteState State
        {
            get
            {
                return _burette.State;
            }

        }

        /// <summary>
        /// OperationCompleted is cleared before the request, so a refused delivery still leaves it
        /// false.
        /// </summary>
        public bool Deliver(double volume)
        {
            OperationCompleted = false;
            if (!_burette.Deliver(_syringe, volume))
                return false;

            return true;
        }

        public bool IsFillRequiredToDose()
        {
            return _burette.IsDoseNeedRefill;
        }

        /// <summary>
        /// Unlike Deliver, OperationCompleted is cleared only after the burette accepts the dose.
        /// </summary>
        public bool Dose(double flowRate)
        {
            if (!_burette.Dose(_syringe, flowRate))
                return false;

            OperationCompleted = false;
            return true;
        }

        /// <summary>
        /// True when the delivered volume plus the target exceeds the syringe size; for example, 8
        /// mL delivered in a 10 mL syringe with a 3 mL target gives true.
        /// </summary>
        public bool IsFillRequiredToDeliver(double targetVolume)
        {
            _burette.GetTimeStampedDeliveredVolume(_syringe, _aTimeStampedVolume);
            if (_aTimeStampedVolume.Volume + targetVolume > _burette.GetSyringeSize(_syringe))
                return true;

            return false;
        }

        public bool Fill()
        {
            if (_burette.State != BuretteState.Idle)
                return false;

            if (!_burette.GetTimeStampedDeliveredVolume(_syringe, _aTimeStampedVolume))
                _aTimeStampedVolume.Volume = 0.0; // refused (no fill well performed since): nothing delivered counts, not the last reading

            OperationCompleted = false;
            // The flag is set before the burette call and rolled back if the fill is refused.
            _fillInProgress = true;
            if (!_burette.Fill())
            {
                _fillInProgress = false;
                return false;
            }

            // With an offset of 5 mL and 8 mL delivered, the offset becomes 13 mL, and the next
            // deliveries count from zero on top of it.
            _offsetForTotalVolume += _aTimeStampedVolume.Volume;
            return true;
        }

        public double Resolution
        {
            get
            {
                return _burette.GetMinimumDeliveringVolume(_syringe);
            }
        }

        public double VolumeOffset
        {
            get
            {
                return _offsetForTotalVolume;
            }
            set
            {
                _offsetForTotalVolume = value;
            }
        }

        public bool OperationCompleted { get; private set; }

        public bool GetTimeStampedTotalVolume(TimeStampedVolume timeStampedTotalVolume)
        {
            return GetTimeStampedVolume(timeStampedTotalVolume, true);
        }

        public bool GetTimeStampedCurrentVolume(TimeStampedVolume timeStampedCurrentVolume)
        {
            return GetTimeStampedVolume(timeStampedCurrentVolume, false);
        }

        private bool GetTimeStampedVolume(TimeStampedVolume timeStampedVolume, bool totalVolume)
        {
            // During a fill, a total query returns the last computed total and a current query
            // returns zero, both stamped with the present tick count.
            if (_fillInProgress)
            {
                if (totalVolume)
                {
                    timeStampedVolume.Volume = _lastTotalVolume;
                    timeStampedVolume.TickCount = Environment.TickCount;
                    return true;
                }
                timeStampedVolume.Volume = 0.0;
                timeStampedVolume.TickCount = Environment.TickCount;
                return true;
            }

            var success = _burette.GetTimeStampedDeliveredVolume(_syringe, timeStampedVolume);
            if (!success)
                return false;

            if (totalVolume)
            {
                timeStampedVolume.Volume += _offsetForTotalVolume;
                // Cached so that total queries made during a later fill keep reporting it.
                _lastTotalVolume = timeStampedVolume.Volume;
            }

            return true;
        }

        public void Stop()
        {
            if (_burette.State != BuretteState.Idle)
                _burette.StopOperation();
        }

        public bool StopThenFill(bool fillWithoutCondition)
        {
            Stop();

            _burette.GetTimeStampedDeliveredVolume(_syringe, _aTimeStampedVolume);
            // An empty syringe counts as success without refilling, unless an unconditional fill
            // is asked for.
            if (!fillWithoutCondition && ElriLix.Geneva.WinCE.Tools.MathHelper.AlmostEqual(_aTimeStampedVolume.Volume, 0.0))
                return true;

            int initialTickCount = Environment.TickCount;
            // Polls every 100 ms for up to about one second for Idle; if the burette is still
            // busy, Fill then returns false.
            while (Environment.TickCount - initialTickCount < 1000 || Environment.TickCount < initialTickCount)
            {
                if (_burette.State == BuretteState.Idle)
                    break;
                System.Threading.Thread.Sleep(100);
            }

            return Fill();
        }

        public void Terminate()
        {
            _burette.OperationCompleted -= BuretteOperationCompletedHandler;
        }

        public double Size
        {
            get
            {
                return _burette.GetSyringeSize(_syringe);
            }
        }
        #endregion

        #region Private functions

        private void BuretteOperationCompletedHandler(object sender, System.EventArgs e)
        {
            // Any completed burette operation ends a fill in progress, so later volume queries
            // read the burette again.
            if (_fillInProgress)
                _fillInProgress = false;

            OperationCompleted = true;
        }
        #endregion Private functions

        #region Attributes
        private readonly IBurette _burette;
        private readonly SyringeId _syringe;
        private bool _fillInProgress = false;
        private double _lastTotalVolume = 0.0;
        private double _offsetForTotalVolume = 0.0;
        private readonly TimeStampedVolume _aTimeStampedVolume = new TimeStampedVolume();
        #endregion Attributes
    }
}
