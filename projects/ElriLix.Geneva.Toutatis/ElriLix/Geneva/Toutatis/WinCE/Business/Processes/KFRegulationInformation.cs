/*
 * Records one conditioning run of the measuring cell: readings (drift, stability, temperature,
 * time, thresholds, titrant volume), outcome flags, and an alarm set. The constructor runs Reset,
 * so a new instance starts with every flag false and no alarms. Most setters are internal, so only
 * code in this assembly can write the readings and most flags. CanSkip, IsCellConditioningSkipped,
 * DriftAcceptable, TitrantConcentration and SpecificAlarms are public on both sides, so any caller
 * can change them. Reset is also internal, which lets the owning code reuse one instance across
 * runs instead of allocating a new one.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    using Common.Data;
    using Data;

    /// <summary>
    /// Provides the result of the regulation for the business processes.
    /// </summary>
    public class KFRegulationInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="KFRegulationInformation"/> class.
        /// </summary>
        public KFRegulationInformation()
        {
            // Reset sets only the flags and alarms. The numeric properties start at 0 from field
            // defaults, and TitrantConcentration starts at its type's default, because Reset never
            // touches them.
            Reset();
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can be skipped during the regulation.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance can be skipped during the regulation
        ///  otherwise, <c>false</c>.
        /// </value>
        public bool CanSkip { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has skipped the cell conditioning.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has skipped the cell conditioning
        /// otherwise, <c>false</c>.
        /// </value>
        public bool IsCellConditioningSkipped { get; set; }

        /// <summary>
        /// Gets or sets the titrant concentration.
        /// </summary>
        /// <value>The titrant concentration.</value>
        public TitrantConcentration TitrantConcentration { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has ended
        /// the its regulation, in other words if the instrument is
        /// ready to work.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this regulation has ended otherwise, <c>false</c>.
        /// </value>
        public bool IsRegulationEnded { get; internal set; }

        /// <summary>
        /// Gets the stability indicator.
        /// </summary>
        /// <value>The stability indicator.</value>
        public double StabilityIndicator { get; internal set; }

        /// <summary>
        /// Gets the cell drift value.
        /// </summary>
        public double CellDrift { get; internal set; }

        /// <summary> 
        /// Gets the cell drift threshold value.
        /// </summary>
        public double DriftThreshold { get; internal set; }

        /// <summary>
        /// Gets the temperature.
        /// </summary>
        /// <value>The temperature.</value>
        public double Temperature { get; internal set; }

        /// <summary>
        /// Gets the time in seconds.
        /// </summary>
        /// <value>The time.</value>
        public double Time { get; internal set; }

        /// <summary>
        /// Gets the duration in seconds.
        /// </summary>
        /// <value>The duration.</value> 
        internal double Duration { get; set; }     

        /// <summary>
        /// Gets a value indicating whether the cell drift is acceptable.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the drift is acceptable; otherwise, <c>false</c>.
        /// </value>
        public bool DriftAcceptable { get; set; }

        /// <summary>
        /// Gets a value indicating whether the cell drift is incorrect.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the drift is excessive; otherwise, <c>false</c>.
        /// </value>
        public bool ExcessOfWater { get; internal set; }

        /// <summary>
        /// Gets the excess of water threshold.
        /// </summary>
        /// <value>The excess of water threshold.</value>
        public double ExcessOfWaterThreshold { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the KF has detected an excess of titrant.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if titrant is detected; otherwise, <c>false</c>.
        /// </value>
        public bool ExcessOfTitrant { get; internal set; }

        /// <summary>
        /// Gets the excess of titrant threshold.
        /// </summary>
        /// <value>The excess of titrant threshold.</value>
        public double ExcessOfTitrantThreshold { get; internal set; }

        /// <summary>
        /// Gets the titrant volume in ml.
        /// </summary>
        /// <value>The titrant volume.</value>
        internal double TitrantVolume { get; set; }            

        /// <summary>
        /// Gets a value indicating whether a sample was injected.
        /// </summary>
        /// <value><c>true</c> if a sample was injected; otherwise, <c>false</c>.</value>
        public bool IsSampleInjected { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether an titration overflow has been detected.
        /// </summary>
        /// <value>
        /// <c>true</c> if an overflow has been detected; otherwise, <c>false</c>.
        /// </value>
        public bool OverflowDetected { get; internal set; }

        /// <summary>
        /// Gets or sets the specific alarms.
        /// </summary>
        /// <value>The specific alarms.</value>
        public ResultAlarms SpecificAlarms { get; set; }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        internal void Reset()
        {
            // Reset clears only the boolean outcome flags and SpecificAlarms. Drift, stability,
            // temperature, time, duration, titrant volume, the three thresholds and
            // TitrantConcentration keep their last values. For example, a reused instance whose
            // CellDrift was 12.5 still reports 12.5 after Reset until the owning code writes a new
            // reading, so callers must not treat the numbers as cleared.
            CanSkip = false;
            DriftAcceptable = false;
            ExcessOfTitrant = false;
            ExcessOfWater = false;
            // Both skip flags are cleared, so a skip allowed or taken in an earlier run does not
            // carry into the next one.
            IsCellConditioningSkipped = false;
            // After a reset the instrument reads as not ready until IsRegulationEnded is set again
            // from inside the assembly.
            IsRegulationEnded = false;
            // A sample injection seen during the previous run is forgotten here, so a new run
            // reports false until an injection is recorded again.
            IsSampleInjected = false;
            // SpecificAlarms is replaced outright with ResultAlarms.None. Any alarms raised in the
            // earlier run are dropped rather than merged with new ones. OverflowDetected is not in
            // this list, so it keeps its previous value across a reset.
            SpecificAlarms = ResultAlarms.None;
        }
    }
}
