using System.Globalization;
using System.Xml.Serialization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Represents a method.
    /// </summary>
    [XmlInclude(typeof (SampleBatchPreparationMethod))]
    [XmlInclude(typeof (ActionMethod))]
    [XmlInclude(typeof (MeasurementMethod))]
    [XmlInclude(typeof (TitrationMethod))]
    public class Method
    {
        /// <summary>
        /// Name of the method.
        /// </summary> 
        public string Name { get; set; }

        /// <summary>
        /// electrode usage Id
        /// </summary>
        public string ElectrodeUsageId { get; set; }

        /// <summary>
        /// Active on sample analysis.
        /// </summary> 
        public bool ActiveOnSampleAnalysis { get; set; }

        /// <summary>
        /// Stirrer speed
        /// </summary>
        public int StirrerSpeed { get; set; }

        /// <summary>
        /// To string.
        /// </summary>
        /// <returns>To string.</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}: Name={1}", GetType().Name, Name);
        }
        /// <summary>
        /// Equalses the specified obj.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>
        /// True in case of equality.
        /// </returns>
        public override bool Equals(object obj)
        {
            var theOther = obj as Method;
            if (theOther == null)
            {
                return false;
            }
            bool isSameObject = true;
            isSameObject &= EqualityHelper.AreEquals(Name, theOther.Name);
            isSameObject &= EqualityHelper.AreEquals(ElectrodeUsageId, theOther.ElectrodeUsageId);
            isSameObject &= EqualityHelper.AreEquals(ActiveOnSampleAnalysis, theOther.ActiveOnSampleAnalysis);
            isSameObject &= EqualityHelper.AreEquals(StirrerSpeed, theOther.StirrerSpeed);
            return isSameObject;
        }
        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>The hashcode.</returns>
        public override int GetHashCode()
        {
            var hashCode = 17;
            hashCode = EqualityHelper.AddToHashCode(hashCode, this.Name);
            hashCode = EqualityHelper.AddToHashCode(hashCode, this.ElectrodeUsageId);
            hashCode = EqualityHelper.AddToHashCode(hashCode, this.ActiveOnSampleAnalysis);
            hashCode = EqualityHelper.AddToHashCode(hashCode, this.StirrerSpeed);
            return hashCode;
        }
    }
}
