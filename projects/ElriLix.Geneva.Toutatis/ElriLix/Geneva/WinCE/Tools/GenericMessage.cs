namespace ElriLix.Geneva.WinCE.Tools
{
    /// <summary>
    /// A generic implementation of the MessageBase class.
    /// </summary>
    /// <typeparam name="T">Type of the content to transfer along with the message.</typeparam>
    public class GenericMessage<T> : MessageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericMessage{T}"/> class.
        /// </summary>
        /// <param name="content"> The message's content. </param>
        public GenericMessage(T content)
        {
            Content = content;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericMessage{T}"/> class.
        /// </summary>
        /// <param name="sender">    The message's sender.</param>
        /// <param name="content"> The message's content. </param>
        public GenericMessage(object sender, T content)
            : base(sender)
        {
            Content = content;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericMessage{T}"/> class.
        /// </summary>
        /// <param name="sender">    The message's sender.</param>
        /// <param name="target">    The message's intented target. This parameter can be used
        ///                         to give an indication as to whether the message should be
        ///                         handler by a specific object.</param>
        /// <param name="content"> The message's content. </param>
        public GenericMessage(object sender, object target, T content)
            : base(sender, target)
        {
            Content = content;
        }

        /// <summary>Gets or sets the message's content.</summary>
        public T Content { get; protected set; }
    }
}
