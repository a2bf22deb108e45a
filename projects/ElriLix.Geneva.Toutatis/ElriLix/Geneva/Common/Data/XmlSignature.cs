namespace ElriLix.Geneva.Common.Data
{
    /// <summary>
    /// Class which is a proxy to the classes defining a signation.
    /// </summary>
    public class XmlSignature
    {
        #region Props

        /// <summary>
        /// Gets or sets the sign code.
        /// </summary>
        public int SignCode { get; set; }

        #endregion
        /// <summary>
        /// Default ctor
        /// </summary>
        public XmlSignature()
        {
            this.SignCode = 0;
        }

        /// <summary>
        /// Other ctor
        /// </summary>
        /// <param name="signCode">Sign Code.</param>
        public XmlSignature(int signCode)
        {
            this.SignCode = signCode;
        }
    }
}
