/*
 * Turns a byte-oriented socket communicator into a message channel. Outgoing UTF-8 strings and
 * stream contents are framed with PacketProtocol's header of four length bytes and one type byte.
 * Incoming chunks are fed to one PacketProtocol instance, which reassembles them and calls back
 * with whole packets. Whole String and Stream packets are raised as MessageReceived, while
 * zero-length keep-alive packets raise nothing. Subclasses supply the communicator through the
 * constructor and handle connecting.
 */
using System;
using System.IO;
using System.Text;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Network.Services
{
    public abstract class MessageCommunicator
    {
        public event EventHandler<MessageReceivedEventArgs> MessageReceived;
        /// <summary>
        /// Largest accepted packet body, 16 MiB; a header announcing more makes the packetizer
        /// throw ProtocolViolationException.
        /// </summary>
        private const int MaxMessageLength = 16777216; // 2^24
        private const string ClassName = "MessageCommunicator";

        protected readonly ILogger Logger;
        /// <summary>
        /// Holds partial-header and partial-body state between chunks, so chunks must be fed in
        /// arrival order from a single byte stream.
        /// </summary>
        private readonly PacketProtocol _packetizer;

        internal readonly ISocketCommunicator SocketCommunicator;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageCommunicator"/> class.
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="socketCommunicator">The socket communicator.</param>
        internal MessageCommunicator(ILogger logger, ISocketCommunicator socketCommunicator)
        {
            Logger = logger;
            SocketCommunicator = socketCommunicator;
            // The packetizer calls PacketReceivedCallback once per completed packet,
            // synchronously, on the thread that delivered the chunk.
            _packetizer = new PacketProtocol(MaxMessageLength, PacketReceivedCallback);
            // Both shown communicators raise this event with the received byte array as sender.
            SocketCommunicator.DataReceived += DataReceivedHandler;

        }

        /// <summary>
        /// Sends the specified stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <returns></returns>
        public bool Send(Stream stream)
        {
            // Reads from the stream's current position but sizes the buffer by its whole Length,
            // and one Read call must return every byte or nothing is sent. Example: a 10-byte
            // stream at position 0 becomes a 15-byte packet.
            var data = new byte[stream.Length];
            int bytesRead = stream.Read(data, 0, (int)stream.Length);
            if (bytesRead != stream.Length)
            {
                Logger.Log(LoggerSeverity.Error, "NETWORK", "Tried to read {0} bytes from the stream but read only {1} bytes...", (int)stream.Length, bytesRead);
                return false;
            }
            
            return Send(MessageType.Stream, data, 0, bytesRead);
        }

        /// <summary>
        /// Sends the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns></returns>
        public bool Send(string message)
        {
            // Example: "hi" encodes to 2 bytes and is sent as a 7-byte packet.
            var msgBytes = Encoding.UTF8.GetBytes(message);
            return Send(MessageType.String, msgBytes, 0, msgBytes.Length);
        }

        /// <param name="type"></param>
        /// <param name="data">The data.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="size">The size.</param>
        private bool Send(MessageType type, byte[] data, int offset, int size)
        {
            var msg = PacketProtocol.WrapMessage(type, data, offset, size);
            // True only when the communicator reports the whole framed packet as sent.
            return SocketCommunicator.Send(msg, 0, msg.Length);
        }

        /// <param name="sender">The sender.</param>
        /// <param name="evgs">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void DataReceivedHandler(object sender, EventArgs evgs)
        {
            Logger.Log(LoggerSeverity.Debug, "NETWORK", "{0}.DataReceivedHandler: Data length= {1}", ClassName, ((byte[])sender).Length);
            // A ProtocolViolationException from a malformed header is not caught here and
            // propagates to the code that raised DataReceived.
            _packetizer.DataReceived((byte[])sender);
        }

        /// <param name="message">The message.</param>
        private void OnMessageReceived(string message)
        {
            // Copied to a local so the null check and the call use the same delegate list, even if
            // a subscriber is removed in between.
            var handler = MessageReceived;
            if (handler == null)
                return;
            Logger.Log(LoggerSeverity.Debug, "NETWORK", "{0}.OnMessageReceived: Raise event; message length={1}", ClassName, message.Length);
            handler(this, new MessageReceivedEventArgs(message));
        }

        /// <param name="message">The message.</param>
        private void OnMessageReceived(MemoryStream message)
        {
            var handler = MessageReceived;
            if (handler == null)
                return;
            Logger.Log(LoggerSeverity.Debug, "NETWORK", "{0}.OnMessageReceived: Raise event; message length={1}", ClassName, message.Length);
            handler(this, new MessageReceivedEventArgs(message));
        }

        /// <param name="packet">The packet.</param>
        /// <param name="type"></param>
        private void PacketReceivedCallback(byte[] packet, MessageType type)
        {
            // Decoded for every packet but only used for String packets; a Stream packet's bytes
            // go into the MemoryStream unchanged.
            var decodedText = Encoding.UTF8.GetString(packet, 0, packet.Length);
            switch (type)
            {
                case MessageType.String:
                    OnMessageReceived(decodedText);
                    break;
                // The MemoryStream wraps the packet array itself, which the packetizer drops after
                // this callback returns.
                case MessageType.Stream:
                    OnMessageReceived(new MemoryStream(packet));
                    break;
            }
        }
    }
}
