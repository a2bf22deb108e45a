/*
 * Carries the text for a waiting dialog that closes by itself, as event data handed to subscribers
 * of the request.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// The event used to display a dialog that is closed automatically.
    /// </summary>
	public class AutoHideWaitingBoxRequiredEventArgs : System.EventArgs
	{
        /// <summary>
        /// Constructor to which the user message will be set
        /// </summary>
        /// <param name="message"> the message to be typed in</param>
        public AutoHideWaitingBoxRequiredEventArgs(string message)
        {
            // The only place the message is set, because its setter is private; null is kept as
            // given.
            Message = message;
        }

        /// <summary>
        /// Gets or sets the used message.
        /// </summary>
        public string Message { get; private set; }        
    }
}
