using System;
using System.Globalization;
using System.Net;

namespace ElriLix.Geneva.Network.Services
{
    /// <summary>
    /// Wraps a message to make the transferring more robust for packet loss.
    /// <p/>
    /// This packet implementation prepends all messages with a header
    /// containing a type indicator and the length of the message contents.
    /// </summary>
    public class PacketProtocol
    {
        /// <summary>
        /// The header B uffer
        /// </summary>
        /// First four bytes is for defining the packet size, last byte is for data type.
        private readonly byte[] _headerBuffer;

        private MessageType _packetType;

        private byte[] _dataBuffer;

        private int _bytesReceived;

        private readonly int _maxMessageSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="PacketProtocol"/> class.
        /// </summary>
        /// <param name="maxMessageSize">Maximum size of the message.</param>
        /// <param name="messageArrived">The message arrived.</param>
        public PacketProtocol(int maxMessageSize, Action<byte[], MessageType> messageArrived)
        {
            _headerBuffer = new byte[5];
            _maxMessageSize = maxMessageSize;
            MessageArrived = messageArrived;
        }

        /// <param name="data">The data.</param>
        public void DataReceived(byte[] data)
        {
            int dataIndex = 0;
            while (dataIndex != data.Length)
            {
                int incomingDataSize = data.Length - dataIndex;

                // Waiting for the cargo
                if (_dataBuffer != null)
                {
                    int cargoSize = _dataBuffer.Length - _bytesReceived;
                    int bytesToRead = Math.Min(cargoSize, incomingDataSize);
                    Array.Copy(data, dataIndex, _dataBuffer, _bytesReceived, bytesToRead);
                    dataIndex += bytesToRead;
                    ReadCompleted(bytesToRead);
                }
                else
                {
                    int headeroffset = _headerBuffer.Length - _bytesReceived;
                    int bytesToRead = Math.Min(headeroffset, incomingDataSize);
                    Array.Copy(data, dataIndex, _headerBuffer, _bytesReceived, bytesToRead);
                    dataIndex += bytesToRead;
                    ReadCompleted(bytesToRead);
                }
            }
        }

        /// <summary>
        /// Encapsulates the specified message with header information.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="message">The message.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="size">The size.</param>
        /// <returns>Wrapped message.</returns>
        public static byte[] WrapMessage(MessageType type, byte[] message, int offset, int size)
        {
            // Get the data that will be sent.
            var lengthBytes = BitConverter.GetBytes(size);
            var typeIdentifier = BitConverter.GetBytes((short)(byte)type);
            var data = new byte[lengthBytes.Length + 1 + size];
            const int index = 0;

            // First four bytes is to indicate the length of the message
            Array.Copy(lengthBytes, 0, data, index, lengthBytes.Length);

            // Fifth byte is to indicate the packet type
            Array.Copy(typeIdentifier, 0, data, lengthBytes.Length, 1);

            // Set the actual data.
            Array.Copy(message, offset, data, lengthBytes.Length + 1, size);
            return data;
        }

        /// <summary>
        /// Wraps a keepalive message.
        /// </summary>
        /// <returns></returns>
        public static byte[] WrapKeepaliveMessage()
        {
            return BitConverter.GetBytes(0);
        }

        /// <summary>
        /// Gets or sets the message arrived.
        /// </summary>
        /// <value>The message arrived.</value>
        private Action<byte[], MessageType> MessageArrived { get; set; }

        /// <param name="count">The count.</param>
        private void ReadCompleted(int count)
        {
            _bytesReceived += count;

            if (_dataBuffer == null)
            {
                // Still waiting for the entire buffer.
                if (_bytesReceived != _headerBuffer.Length)
                {
                    return;
                }

                int length = BitConverter.ToInt32(_headerBuffer, 0);

                // Package length message is malformed if the length is less than 0
                if (length < 0)
                {
                    throw new ProtocolViolationException("Message length is less than zero");
                }

                if (_maxMessageSize > 0 && length > _maxMessageSize)
                {
                    throw new ProtocolViolationException("Message length " + length.ToString(CultureInfo.InvariantCulture) + " is larger than maximum message size " + _maxMessageSize);
                }

                var messageType = (MessageType)_headerBuffer[4];

                // Package type is malformed if the length is not a valid/known message type byte
                if (messageType < MessageType.String || messageType >= MessageType.Undefined)
                {
                    throw new ProtocolViolationException("Packet type is undefined");
                }

                // Got an empty package
                if (length == 0)
                {
                    // If the message must not be void
                    _bytesReceived = 0;
                    // For now it is acceptable to reset the bytereceived and leave it to the client to ask for a new message...
                    if (MessageArrived != null)
                        MessageArrived(new byte[0], MessageType.KeepAlive);
                }
                else
                {
                    _dataBuffer = new byte[length];
                    _packetType = messageType;
                    _bytesReceived = 0;
                    return;
                }
            }
            else
            {
                // Still waiting for the entire buffer.
                if (_bytesReceived != _dataBuffer.Length)
                {
                    return;
                }

                // Call the method that handles the packet.
                if (MessageArrived != null)
                    MessageArrived(_dataBuffer, _packetType);
            }

            // Prepare for next message            
            _dataBuffer = null;
            _bytesReceived = 0;
        }
    }
}
