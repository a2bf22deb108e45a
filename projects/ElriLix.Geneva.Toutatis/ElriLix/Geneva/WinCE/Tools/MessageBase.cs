namespace ElriLix.Geneva.WinCE.Tools
{
    /// <summary>
    /// Base class of the messages sent through the <see cref="IMessenger"/>.
    /// </summary>
    public class MessageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBase"/> class.
        /// </summary>
        public MessageBase()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBase"/> class.
        /// </summary>
        /// <param name="sender">The message's sender.</param>
        public MessageBase(object sender)
        {
            Sender = sender;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBase"/> class.
        /// </summary>
        /// <param name="sender">The message's sender.</param>
        /// <param name="target">The message's intended target.</param>
        public MessageBase(object sender, object target)
            : this(sender)
        {
            Target = target;
        }

        /// <summary>Gets or sets the message's sender.</summary>
        public object Sender { get; protected set; }

        /// <summary>Gets or sets the message's intended target.</summary>
        public object Target { get; protected set; }
    }
}
