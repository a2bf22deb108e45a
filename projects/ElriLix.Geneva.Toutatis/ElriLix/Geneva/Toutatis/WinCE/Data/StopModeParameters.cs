using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// When a titration stops: maximum volume, stop point, or after the last equivalence point.
    /// </summary>
    public class StopModeParameters
    {
        /// <summary>
        /// Gets or sets the maximum volume (mL) added.
        /// </summary>
        public double MaximumVolume { get; set; }

        /// <summary>
        /// Gets or sets the ordinate at which the titration stops.
        /// </summary>
        public double StopPoint { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the titration stops after the last expected equivalence point.
        /// </summary>
        public bool StopAfterLastEQP { get; set; }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            var theOther = obj as StopModeParameters;
            return theOther != null
                && EqualityHelper.AreEquals(MaximumVolume, theOther.MaximumVolume)
                && EqualityHelper.AreEquals(StopPoint, theOther.StopPoint)
                && EqualityHelper.AreEquals(StopAfterLastEQP, theOther.StopAfterLastEQP);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return 17.AddToHashCode(MaximumVolume).AddToHashCode(StopPoint).AddToHashCode(StopAfterLastEQP);
        }
    }
}
