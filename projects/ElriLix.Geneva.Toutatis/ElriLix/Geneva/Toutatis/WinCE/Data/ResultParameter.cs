namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    using ElriLix.Geneva.WinCE.Tools;

    using System.Xml.Serialization;

    [XmlInclude(typeof(MeasurementResultParameters))]
    [XmlInclude(typeof(TitrationResultParameters))]
    [XmlInclude(typeof(TitrationEquationParameters))]
    public abstract class ResultParameter

    {
        protected ResultParameter()
        {
            this.SampleAcceptanceLimit = new Geneva.Common.Data.AcceptanceLimit();
            this.QcAcceptanceLimit = new Geneva.Common.Data.Range();
        }

        /// <summary>
        /// Gets or sets the name of the result.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the resolution of the value of the result.
        /// </summary>
        public Resolution Resolution { get; set; }

        /// <summary>
        /// Gets or sets the visibility of the result on the front panel.
        /// </summary>
        public bool Hide { get; set; }

        /// <summary>
        /// Gets or sets the acceptance limit defined for the result.
        /// </summary>
        public Geneva.Common.Data.AcceptanceLimit SampleAcceptanceLimit { get; set; }

        /// <summary>
        /// Gets or sets the acceptance limit defined for the result.
        /// </summary>
        public Geneva.Common.Data.Range QcAcceptanceLimit { get; set; }

        /// <summary>
        /// Gets or sets the result type.
        /// </summary>
        public GlobalResult GlobalResult { get; set; }

        /// <summary>
        /// Gets or sets the volume result type.
        /// </summary>
        public FinalVolumeResult FinalVolumeResult { get; set; }

        /// <summary>
        /// Equality comparison.
        /// </summary>
        /// <param name="obj">The object to compare with.</param>
        /// <returns>True if the 2 objects are equals, else false.</returns>
        public override bool Equals(object obj)
        {
            // If parameter is null return false.
            ResultParameter other = obj as ResultParameter;
            if (other == null)
            {
                return false;
            }

            // Compare members.
            bool equals = true;
            equals &= EqualityHelper.AreEquals(this.Resolution, other.Resolution);
            equals &= EqualityHelper.AreEquals(this.Hide, other.Hide);
            equals &= EqualityHelper.AreEquals(this.SampleAcceptanceLimit, other.SampleAcceptanceLimit);
            equals &= EqualityHelper.AreEquals(this.QcAcceptanceLimit, other.QcAcceptanceLimit);
            equals &= EqualityHelper.AreEquals(this.GlobalResult, other.GlobalResult);
            equals &= EqualityHelper.AreEquals(this.FinalVolumeResult, other.FinalVolumeResult);

            return equals;
        }

        /// <summary>
        /// Serve as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the object</returns>
        public override int GetHashCode()
        {
            int hash = 17;
            hash = EqualityHelper.AddToHashCode(hash, this.Resolution);
            hash = EqualityHelper.AddToHashCode(hash, this.Hide);
            hash = EqualityHelper.AddToHashCode(hash, this.SampleAcceptanceLimit);
            hash = EqualityHelper.AddToHashCode(hash, this.QcAcceptanceLimit);
            hash = EqualityHelper.AddToHashCode(hash, this.GlobalResult);
            hash = EqualityHelper.AddToHashCode(hash, this.FinalVolumeResult);
            return hash;
        }
    }
}
