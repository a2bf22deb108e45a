namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Compute the cell overflow and cell quasi-empty conditions
    /// </summary>
    public abstract class CellOverflowManager
    {
        /// <summary>
        /// Threshold for computing the cell is overflow (mL)
        /// </summary>
        private const double OverflowVolume = 80.0;

        /// <summary>
        /// Minimum free volume in KFT cell, set after an over flow is detected  (mL)
        /// </summary>
        public const double MinimumRecommandedVolume = 40.0;

        private DateTime _fillingStart;
        private DateTime _emptyingStart;
        private double _volume;

        /// <summary>
        /// Initializes a new instance of the <see cref="CellOverflowManager"/> class.
        /// </summary>
        protected CellOverflowManager()
        {
            CellVolume = MinimumRecommandedVolume;
            TitrantVolume = 0.0;
            TotalVolume = 0.0;
        }

        /// <summary>
        /// Gets or sets the cell volume (mL)
        /// </summary>
        public double CellVolume
        {
            get { return _volume + TotalVolume + TitrantVolume; }
            protected internal set { _volume = value; }
        }

        /// <summary>
        /// Gets or sets the titrant volume (mL)
        /// </summary>
        public double TitrantVolume { get; set; }

        /// <summary>
        /// Gets a value indicating whether overflow is dectected
        /// </summary>
        public bool OverflowDetected
        {
            get { return CellVolume > OverflowVolume; }
        }

        /// <summary>
        /// Call this method when filling of the cell has started
        /// </summary>
        public void FillingStarted()
        {
            _fillingStart = DateTime.Now;           
        }

        /// <summary>
        /// Reset durations
        /// </summary>
        public abstract void ResetDurations();

        /// <summary>
        /// Call this method when valve have been closed, in order to take in account valve adjustment
        /// </summary>
        /// <returns>Time elapsed since valve has been opened</returns>
        public virtual TimeSpan FillingStopped()
        {
            return DateTime.Now.Subtract(_fillingStart);
        }

        /// <summary>
        /// Call this method when emptying of the cell has started
        /// </summary>
        public void EmptyingStarted()
        {
            _emptyingStart = DateTime.Now;
        }

        /// <summary>
        /// Call this method when valve have been closed, in order to take in account valve adjustment
        /// </summary>
        /// <returns>Time elapsed since valve has been opened</returns>
        public virtual TimeSpan EmptyingStopped()
        {
            return DateTime.Now.Subtract(_emptyingStart);
        }

        /// <summary>
        /// Gets or sets a value indicating the total amount of titrant added to the cell
        /// </summary>
        protected double TotalVolume { private get; set; }

        /// <summary>
        /// Add the titrant volume to the total titrant added to the cell and set titrant volume to zero
        /// </summary>
        public void TotalizeTitrantVolume()
        {
            TotalVolume += TitrantVolume;
            TitrantVolume = 0.0;
        }
    }

    /// <summary>
    /// Compute the cell overflow and cell emptyness conditions for KF Titration
    /// </summary>
    internal sealed class KFCellOverflowManager : CellOverflowManager
    {
        /// <summary>
        /// Default emptying duration threshold for a valve  (s)
        /// </summary>
        public const double DefaultEmptyingDurationThreshold = 40.0;

        /// <summary>
        /// Default filling duration threshold for a valve  (s)
        /// </summary>
        public const double DefaultFillingDurationThreshold = 12.0;       

        private TimeSpan _totalFillingDuration;
        private TimeSpan _totalEmptyingDuration;

        /// <summary>
        /// Initializes a new instance of the <see cref="KFCellOverflowManager"/> class.
        /// </summary>
        public KFCellOverflowManager()
        {
            EmptyingDurationThreshold = DefaultEmptyingDurationThreshold;
            FillingDurationThreshold = DefaultFillingDurationThreshold;
            ResetDurations();          
        }

        /// <summary>
        /// Gets or sets the emptying duration threshold for a valve (s)
        /// </summary>
        public double EmptyingDurationThreshold { get; set; }

        /// <summary>
        /// Gets or sets the filling duration threshold for a valve (s)
        /// </summary>
        public double FillingDurationThreshold { get; set; }


        /// <summary>
        /// Reset durations
        /// </summary>
        public override void ResetDurations()
        {
            _totalFillingDuration = new TimeSpan();
            _totalEmptyingDuration = new TimeSpan();
        }

        /// <summary>
        /// Call this method when valve have been closed, in order to take in account valve adjustment and update cell volume and overflow condition
        /// </summary>
        /// <returns>Time elapsed since valve has been opened</returns>
        public override TimeSpan FillingStopped()
        {
            TimeSpan duration = base.FillingStopped();

            // Update cell volume
            _totalFillingDuration = _totalFillingDuration.Add(duration);

            if (_totalFillingDuration.TotalSeconds > FillingDurationThreshold)
            {
                // Reset cell volume
                SetVolume(CellOverflowManager.MinimumRecommandedVolume);
            }

            return duration;
        }

        /// <summary>
        /// Call this method when valve have been closed, in order to take in account valve adjustment and update cell volume and overflow condition
        /// </summary>
        /// <returns>Time elapsed since valve has been opened</returns>
        public override TimeSpan EmptyingStopped()
        {
            TimeSpan duration = base.EmptyingStopped();

            _totalEmptyingDuration = _totalEmptyingDuration.Add(duration);

            if (_totalEmptyingDuration.TotalSeconds > EmptyingDurationThreshold)
            {
                // Reset cell volume
                SetVolume(0.0);            
            }

            return duration;
        }

        private void SetVolume(double volume)
        {
            CellVolume = volume;
            TitrantVolume = 0.0;
            TotalVolume = 0.0;
            ResetDurations();
        }

        /// <summary>
        /// Provides a string representation of the <see cref="KFCellOverflowManager"/>.
        /// </summary>
        /// <returns>A string representation of the <see cref="KFCellOverflowManager"/>.</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Cell vol.={0:N3}mL, total empting={1:0}s, total filling={2:0}s", CellVolume, _totalEmptyingDuration.TotalSeconds, _totalFillingDuration.TotalSeconds);
        }
    }
}
