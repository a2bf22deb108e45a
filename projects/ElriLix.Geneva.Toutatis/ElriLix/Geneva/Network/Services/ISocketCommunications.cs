using System;

namespace ElriLix.Geneva.Network.Services
{
    internal interface ISocketCommunicator
    {
        /// <summary>
        /// Occurs when [data received].
        /// </summary>
        event EventHandler DataReceived;

        /// <param name="data">The data.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="size">The size.</param>
        bool Send(byte[] data, int offset, int size);

        void Close();
    }

    public enum MessageType { String, Stream, KeepAlive, Undefined };
}
