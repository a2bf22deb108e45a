using System.Xml.Serialization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// How the titrant is added during a titration: predose, delay, direction, ordinate scale and stop conditions.
    /// </summary>
    [XmlInclude(typeof(IncrementalAdditionParameters))]
    [XmlInclude(typeof(KFAdditionParameters))]
    public abstract class AdditionParameters
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdditionParameters"/> class.
        /// </summary>
        protected AdditionParameters()
        {
            Predose = new Predose();
            StopMode = new StopModeParameters();
            OrdinateScale = new Range();
        }

        /// <summary>
        /// Gets or sets the predose.
        /// </summary>
        public Predose Predose { get; set; }

        /// <summary>
        /// Gets or sets the delay (s) before the first addition.
        /// </summary>
        public double Delay { get; set; }

        /// <summary>
        /// Gets or sets the direction of the titration.
        /// </summary>
        public TitrationDirection TitrationDirection { get; set; }

        /// <summary>
        /// Gets or sets the scale of the curve's ordinate.
        /// </summary>
        public Range OrdinateScale { get; set; }

        /// <summary>
        /// Gets or sets the stop conditions.
        /// </summary>
        public StopModeParameters StopMode { get; set; }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            var theOther = obj as AdditionParameters;
            if (theOther == null || theOther.GetType() != GetType())
            {
                return false;
            }

            bool isSameObject = true;
            isSameObject &= EqualityHelper.AreEquals(Predose, theOther.Predose);
            isSameObject &= EqualityHelper.AreEquals(Delay, theOther.Delay);
            isSameObject &= EqualityHelper.AreEquals(TitrationDirection, theOther.TitrationDirection);
            isSameObject &= EqualityHelper.AreEquals(OrdinateScale, theOther.OrdinateScale);
            isSameObject &= EqualityHelper.AreEquals(StopMode, theOther.StopMode);
            return isSameObject;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            var hashCode = 17;
            hashCode = EqualityHelper.AddToHashCode(hashCode, Predose);
            hashCode = EqualityHelper.AddToHashCode(hashCode, Delay);
            hashCode = EqualityHelper.AddToHashCode(hashCode, TitrationDirection);
            hashCode = EqualityHelper.AddToHashCode(hashCode, OrdinateScale);
            hashCode = EqualityHelper.AddToHashCode(hashCode, StopMode);
            return hashCode;
        }
    }
}
