using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// A method step that stirs the sample for a while.
    /// </summary>
    public class AgitationMethod : ActionMethod
    {
        /// <summary>
        /// Gets or sets how long the sample is stirred.
        /// </summary>
        public Duration Time { get; set; }
    }
}
