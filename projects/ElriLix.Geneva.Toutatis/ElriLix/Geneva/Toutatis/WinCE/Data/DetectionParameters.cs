using System.Xml.Serialization;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// How equivalence points are detected on the titration curve.
    /// </summary>
    [XmlInclude(typeof(EPDetectionParameters))]
    [XmlInclude(typeof(AngleDetectionParameters))]
    [XmlInclude(typeof(IPDetectionParameters))]
    [XmlInclude(typeof(KFDetectionParameters))]
    public abstract class DetectionParameters
    {
        /// <summary>
        /// Gets or sets the number of points of the derivative's filter.
        /// </summary>
        public int DerivativeFilter { get; set; }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            var theOther = obj as DetectionParameters;
            return theOther != null && theOther.GetType() == GetType()
                && EqualityHelper.AreEquals(DerivativeFilter, theOther.DerivativeFilter);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return 17.AddToHashCode(DerivativeFilter);
        }
    }
}
