using System;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Weight event argument data structure.
    /// </summary>
    public class WeightReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the weight magnitude.
        /// </summary>
        public Weight WeightMagnitude { get; set; }

        /// <summary>
        /// Gets or sets the balance connection status.
        /// </summary>
        public BalanceStatus BalanceConnectionStatus { get; set; }

        /// <summary>
        /// Gets or sets the raw weight.
        /// </summary>
        /// <value>The raw weight.</value>
        public string RawWeight { get; set; }
    }


}
