/*
 * Carries one received message as either a string or a MemoryStream and derives its type from
 * which of the two was given.
 */
using System;
using System.IO;
using System.Text;

namespace ElriLix.Geneva.Network.Services
{
    public class MessageReceivedEventArgs : EventArgs
    {
        private string _messageString;

        /// <param name="message">The message.</param>
        public MessageReceivedEventArgs(string message)
        {
            MessageString = message;
        }

        /// <param name="message">The message.</param>
        public MessageReceivedEventArgs(MemoryStream message)
        {
            MessageStream = message;
        }

        /// <value>The type.</value>
        public MessageType Type
        {
            get
            {
                // The type follows whichever constructor ran; a null argument to either
                // constructor gives Undefined.
                if (_messageString != null)
                    return MessageType.String;
                if (MessageStream != null)
                    return MessageType.Stream;
                return MessageType.Undefined;
            }
        }

        /// <value>The message string.</value>
        public string MessageString
        {
            get
            {
                if (Type == MessageType.Stream)
                {
                    // ToArray returns the whole stream content regardless of Position, decoded as
                    // UTF-8, so a Stream message can also be read as text.
                    var bytes = MessageStream.ToArray();
                    return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                }
                else
                    return Type == MessageType.String ? _messageString : null;
            }
            private set { _messageString = value; }
        }

        /// <summary>
        /// Gets the message stream.
        /// </summary>
        /// <value>The message stream.</value>
        public MemoryStream MessageStream { get; private set; }
    }
}
