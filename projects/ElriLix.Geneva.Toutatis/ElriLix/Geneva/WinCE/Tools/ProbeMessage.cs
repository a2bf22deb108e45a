namespace ElriLix.Geneva.WinCE.Tools
{
    /// <summary>
    /// Message sent through the <see cref="Messenger"/> when the state of a smart probe on a COM port changes.
    /// </summary>
    public class ProbeMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProbeMessage"/> class.
        /// </summary>
        /// <param name="operation">What happens to the probe.</param>
        /// <param name="portComId">Name of the probe's COM port.</param>
        public ProbeMessage(ProbeStateMessage operation, string portComId)
        {
            Operation = operation;
            PortComId = portComId;
        }

        /// <summary>Gets or sets what happens to the probe.</summary>
        public ProbeStateMessage Operation { get; set; }

        /// <summary>Gets the name of the probe's COM port.</summary>
        public string PortComId { get; set; }
    }
}
