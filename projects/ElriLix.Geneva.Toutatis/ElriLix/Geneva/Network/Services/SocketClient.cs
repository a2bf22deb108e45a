/*
 * Connects to an IPv4 TCP endpoint with a 500 ms timeout and then keeps one receive pending at a
 * time into a 500-byte buffer. Each received chunk is copied to its own array and raised through
 * DataReceived. The receive loop stops without an event when the peer closes, the socket is no
 * longer connected, or a socket or disposal error occurs. Send writes synchronously, and Close
 * shuts down and forgets the socket.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace ElriLix.Geneva.Network.Services
{
    class SocketClient : ISocketCommunicator
    {
        private class SocketState
        {
            public Socket Socket { get; private set; }
            public Byte[] Data { get; private set; }

            public SocketState(Socket socket)
            {
                // Receive chunk size: a larger message arrives over several DataReceived calls.
                Data = new Byte[500];
                Socket = socket;
            }
        }

        public event EventHandler DataReceived;

        private AsyncCallback _receiveCallback;

        private Socket _socket;

        /// <value>The is connected.</value>
        public bool IsConnected
        {
            // Socket.Connected reflects the last operation, so this can stay true after the peer
            // has gone until a send or receive fails.
            get { return _socket != null && _socket.Connected; }
        }

        #region ISocketCommunicator implementation

        /// <param name="data">The data.</param>
        public bool Send(Byte[] data)
        {
            return Send(data, 0, data.Length);
        }

        /// <param name="data">The data.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="size">The size.</param>
        public bool Send(Byte[] data, int offset, int size)
        {
            // Returns false rather than throwing when not connected, and true only when every byte
            // was accepted.
            if (_socket != null && _socket.Connected)
                return _socket.Send(data, offset, size, SocketFlags.None) == size;
            else
            {
                return false;
            }
        }

        public void Close()
        {
            if (_socket != null)
            {
                if (_socket.Connected)
                    _socket.Shutdown(SocketShutdown.Both);
                _socket.Close();
                // Cleared so that IsConnected and Send report no connection and a later Connect
                // starts fresh.
                _socket = null;
            }
        }

        #endregion

        /// <param name="address">The address.</param>
        /// <param name="portNumber">The port number.</param>
        public bool Connect(IPAddress address, Int32 portNumber)
        {
            try
            {
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                if (_socket == null)
                    return false;
                var result = _socket.BeginConnect(new IPEndPoint(address, portNumber), null, null);
                // Waits at most 500 ms for the connect; on timeout the socket is closed and false
                // is returned.
                bool success = result.AsyncWaitHandle.WaitOne(500, true);

                if (success)
                    _socket.EndConnect(result);
                else
                {
                    _socket.Close();
                    return false;
                }

                // Receiving starts only after EndConnect has completed the connection.
                WaitForData();
                return true;
            }
            catch (SocketException)
            {
                if (_socket != null)
                {
                    _socket.Close();
                    _socket = null;
                }
                return false;
            }
        }

        private void WaitForData()
        {
            // The delegate is created once and reused for every receive.
            if (_receiveCallback == null)
                _receiveCallback = OnDataReceived;

            SocketState state = new SocketState(_socket);
            _socket.BeginReceive(state.Data, 0, state.Data.Length, SocketFlags.None, _receiveCallback, state);
        }

        /// <param name="asyncResult">The async result.</param>
        private void OnDataReceived(IAsyncResult asyncResult)
        {
            // Socket and disposal errors end the loop silently. Other exceptions, including those
            // thrown by DataReceived handlers, are not caught here.
            try
            {
                var state = (SocketState)asyncResult.AsyncState;
                var socket = state.Socket;
                if (socket != null && socket.Connected)
                {
                    int messageLength = socket.EndReceive(asyncResult);
                    // Zero bytes means the peer closed, so no new receive is started and no event
                    // is raised.
                    if (messageLength <= 0)
                        return;

                    Byte[] data = new Byte[messageLength];
                    // Copied because the state buffer is reused by the next receive.
                    Array.Copy(state.Data, data, messageLength);
                    if (DataReceived != null)
                        DataReceived(data, EventArgs.Empty);
                    // Re-armed after the handlers return, so chunks arrive in order, one at a
                    // time.
                    socket.BeginReceive(state.Data, 0, state.Data.Length, SocketFlags.None, _receiveCallback, state);
                }
            }
            catch (Exception exception) when (exception is SocketException || exception is ObjectDisposedException)
            {
            }
        }
    }
}
