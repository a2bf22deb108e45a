using System;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Common.Data;


namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Equivalence point (point d'équivalence)
    /// </summary>
    public class EquivalencePoint : ICloneable
    {
        public EquivalencePoint()
        {
        }

        /// <summary>
        /// Constructor of equivalence point
        /// </summary>
        /// <param name="ordinate">EQP ordinate</param>
        public EquivalencePoint(MeasurementMagnitude ordinate)
            : this(new Volume(0.0), ordinate, new Celsius(double.NaN), new Duration(0, DurationUnit.s))
        {
        }


        /// <summary>
        /// Constructor of equivalence point
        /// </summary>
        /// <param name="volume">Volume of ReagentA at EQP</param>
        /// <param name="ordinate">Ordinate</param>
        /// <param name="temperature">Temperature at EQP</param>
        /// <param name="time">Time at EQP</param>
        public EquivalencePoint(Volume volume, MeasurementMagnitude ordinate, Celsius temperature, Duration time)
        {
            Volume = volume;
            Ordinate = ordinate;
            Temperature = temperature;
            Time = time;
            EQPIndex = -1;
            Status = States.NotDetected;
        }

        /// <summary>
        /// States of EQP
        /// </summary>
        public enum States
        {
            [EnumLocalization(EnumLocalizationType.ResourceName, "States_NotDetected")]
            NotDetected,

            [EnumLocalization(EnumLocalizationType.ResourceName, "States_Accepted")]
            Accepted,

            [EnumLocalization(EnumLocalizationType.ResourceName, "States_DetectedMoreIPthanExpected")]
            TooMuchIP,

            [EnumLocalization(EnumLocalizationType.ResourceName, "States_Ignored")]
            Ignored,

            /// <summary>Found, but the temperature of the measurement was not reached.</summary>
            [EnumLocalization(EnumLocalizationType.Description, "Temperature not reached")]
            TempNotReached
        }

        #region Properties

        /// <summary>
        /// Volume of ReagentA at EQP
        /// </summary>
        public Volume Volume { get; set; }

        /// <summary>
        /// EQP ordinate
        /// </summary>
        public MeasurementMagnitude Ordinate { get; set; }

        /// <summary>
        /// Temperature at EQP
        /// </summary>
        public Celsius Temperature { get; set; }

        /// <summary>
        /// Time at EQP
        /// </summary>
        public Duration Time { get; set; }

        /// <summary>
        /// Expected index of EQP in a titration series
        /// </summary>
        public int EQPIndex { get; set; }

        /// <summary>
        /// Status of the potential EQP
        /// </summary>
        public States Status { get; set; }

        /// <summary>
        /// True if the detected point has been detected too late
        /// </summary>
        public bool Overloaded { get; set; }
        #endregion Properties

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} / {1} @ {2}. {3}, {4}, Exp.EQP={5}", 
                                 Ordinate, Volume, Temperature, Time, Status, EQPIndex);
        }

        #region ICloneable Members

        /// <summary>
        /// Clone this equivalence point
        /// </summary>
        /// <returns>New equivalence point instance</returns>
        public object Clone()
        {
            EquivalencePoint clone = (EquivalencePoint)(MemberwiseClone());
            clone.Volume = (Volume != null) ? (Volume)Volume.Clone() : null;
            clone.Ordinate = (Ordinate != null) ? (MeasurementMagnitude)Ordinate.Clone() : null;
            clone.Temperature = (Temperature != null) ? (Celsius)Temperature.Clone() : null;
            clone.Time = (Time != null) ? (Duration)Time.Clone() : null;
            return clone;
        }
        #endregion
    }
}
