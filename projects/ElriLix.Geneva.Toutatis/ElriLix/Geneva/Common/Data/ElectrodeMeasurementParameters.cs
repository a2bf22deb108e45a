namespace ElriLix.Geneva.Common.Data
{
    #region using derictivs

    using System.Xml.Serialization;

    #endregion

    /// <summary>
    /// Measurement parameters
    /// </summary>
    [XmlInclude(typeof(pHMeasurementParameters))]
    [XmlInclude(typeof(ConductivityMeasurementParameters))]
    [XmlInclude(typeof(PtPtMeasurementParameters))]
    public abstract class ElectrodeMeasurementParameters
    {
        #region Object Membrs

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="Object"/> to compare with this instance.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public abstract override bool Equals(object other);

        #endregion
    }

    /// <summary>
    /// Measurement parameters for pH electrode
    /// </summary>
    public class pHMeasurementParameters : ElectrodeMeasurementParameters
    {
        /// <summary>
        /// Checks if the object is equal to this.
        /// </summary>
        /// <param name="other">Object to check against.</param>
        /// <returns>True if equal otherwise false.</returns>
        public override bool Equals(object other)
        {
            return other != null && other.GetType() == this.GetType();
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            return 0;
        }
    }
}
