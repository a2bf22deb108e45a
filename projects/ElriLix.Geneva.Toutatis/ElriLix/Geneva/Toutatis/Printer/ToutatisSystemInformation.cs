using System;
using System.Collections.Generic;

namespace ElriLix.Geneva.Toutatis.Printer
{
    /// <summary>
    /// Information about a Toutatis system
    /// </summary>
    public class ToutatisSystemInformation
    {

        /// <summary>
        /// Gets or sets the instrument information.
        /// </summary>
        /// <value>The instrument information.</value>
        public InstrumentInfo InstrumentInformation { get; set; }

        /// <summary>
        /// Gets or sets the probes information.
        /// </summary>
        /// <value>The probes information.</value>
        public IList<ProbeDetails> ProbeInformations { get; set; }

        /// <summary>
        /// Gets or sets the reagents information.
        /// </summary>
        /// <value>The reagents information.</value>
        public IList<ReagentDetails> ReagentInformations { get; set; }

        /// <summary>
        /// Gets or sets the syringes information.
        /// </summary>
        /// <value>The syringes information.</value>
        public IList<SyringeDetails> SyringeInformations { get; set; }

        /// <summary>
        /// Gets or sets the next service date.
        /// </summary>
        /// <value>The next recommanded service date.</value>
        public DateTime NextServiceDate { get; set; }

        /// <summary>
        /// Gets or sets the total analyzes since last service.
        /// </summary>
        /// <value>The total analyzes since last service.</value>
        public long TotalAnalyzesSinceLastService { get; set; }

        /// <summary>
        /// Gets or sets the total analyzes.
        /// </summary>
        /// <value>The total analyzes.</value>
        public long TotalAnalyzes { get; set; }

    }
}
