namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Represents result measurement parameters.
    /// </summary>
    public class MeasurementResultParameters : ResultParameter
    {
        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            return string.Format("{0}: Acceptance={1}", Name, SampleAcceptanceLimit);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasurementResultParameters"/> class.
        /// </summary>
        public MeasurementResultParameters()
        {
        }
    }
}
