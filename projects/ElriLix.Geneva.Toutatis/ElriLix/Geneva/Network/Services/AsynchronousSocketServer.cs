/*
 * Runs an IPv4 TCP listener that accepts connections on a self-renewing accept loop. Every
 * accepted socket goes into a shared list and is read into its own 1024-byte buffer until the peer
 * closes it or a receive fails. Each received chunk is copied and raised through DataReceived only
 * for the first socket in the list. Chunks from any later socket raise UnvalidatedDataReceived
 * with that socket's handle when it has a subscriber. StartListening must run once before anything
 * is accepted. Send writes synchronously to one chosen socket, and Close shuts down every listed
 * socket and then the listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Network.Services
{
    internal class AsynchronousSocketServer : ISocketCommunicator
    {
        #region Public events

        /// <summary>
        /// Raised with the copied byte array as sender, not this server, so subscribers cast sender
        /// to byte[].
        /// </summary>
        public event EventHandler DataReceived;
        /// <summary>
        /// Raised instead of DataReceived for data from a socket other than the first in the list,
        /// but only when it has a subscriber.
        /// </summary>
        public event EventHandler<UnvalidatedDataReceivedEventArgs> UnvalidatedDataReceived;
        /// <summary>
        /// Both connection events pass the peer's remote endpoint, as a string, in the sender
        /// argument.
        /// </summary>
        public event EventHandler ClientConnected;
        public event EventHandler ClientDisconnected;

        #endregion

        #region Private constants

        /// <summary>
        /// One receive delivers at most this many bytes, so a longer message reaches DataReceived
        /// over several calls.
        /// </summary>
        private const int BufferSize = 1024;
        private const string ClassName = "AsynchronousSocketServer";

        #endregion

        #region Private class sub classes

        /// <summary>
        /// Pairs an accepted socket with the buffer its pending receive fills. It is passed as the
        /// async state so ReceiveCallback can find both and re-arm the same buffer.
        /// </summary>
        private class SocketState
        {
            public readonly Socket Socket;
            public readonly byte[] Buffer;

            public SocketState(Socket socket, int bufferSize)
            {
                Buffer = new byte[bufferSize];
                Socket = socket;
            }
        }

        #endregion

        #region Private class variables

        /// <summary>
        /// One delegate, created in the constructor, is reused for every BeginReceive.
        /// </summary>
        private readonly AsyncCallback _receiveCallback;

        private Socket _listeningSocket;

        /// <summary>
        /// Accepted sockets in accept order; index 0 is the connection whose data is raised through
        /// DataReceived.
        /// </summary>
        private readonly List<Socket> _sockets;

        /// <summary>
        /// The list's own ICollection.SyncRoot serves as the lock for list changes and lookups.
        /// </summary>
        private readonly object _syncRoot;

        /// <summary>
        /// Loggeroo
        /// </summary>
        private readonly ILogger _logger;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AsynchronousSocketServer"/> class.
        /// </summary>
        /// <param name="logger"></param>
        public AsynchronousSocketServer(ILogger logger)
        {
            _logger = logger;
            _sockets = new List<Socket>();
            _receiveCallback = ReceiveCallback;
            _syncRoot = ((System.Collections.ICollection)_sockets).SyncRoot;
        }

        #endregion

        #region Public class functions

        /// <param name="portNumber">The port number.</param>
        public bool StartListening(IPAddress address, int portNumber)
        {
            if (_listeningSocket != null)
                throw new InvalidOperationException("Listening is already started");

            try
            {
                // Always IPv4 TCP, so the address given must be an IPv4 address or Bind fails and
                // false is returned.
                _listeningSocket = new
                Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IPEndPoint endpoint = new IPEndPoint(address, portNumber);
                _listeningSocket.Bind(endpoint);
                // With a backlog of one, at most one connection can wait in the queue before being
                // accepted.
                _listeningSocket.Listen(1);
                _logger.Log(LoggerSeverity.Information, "NETWORK", "{0}.StartListening: Waiting for client connection", ClassName);
                // Starts the accept loop. AcceptCallback re-arms it after each accepted or failed
                // connection, so only the first accept is started here.
                _listeningSocket.BeginAccept(AcceptCallback, _listeningSocket);
                return true;
            }
            catch (Exception e)
            {
                // Errors from socket creation, Bind or Listen (for example a port already in use)
                // are logged and reported as false rather than thrown.
                _logger.Log(e, "NETWORK", ClassName, "StartListening");
                return false;
            }
        }

        /// <param name="handle">The handle.</param>
        /// <param name="data">The data.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="size">The size.</param>
        public bool Send(IntPtr handle, byte[] data, int offset, int size)
        {
            try
            {
                if (!_sockets.Any())
                    return false;
                
                Socket socket;
                lock (_syncRoot)
                {
                    // A zero handle selects the first (oldest) accepted socket. Any other handle
                    // selects the socket whose Handle equals it, or null when none matches. The
                    // list is checked again inside the lock, since a disconnect may have emptied
                    // it after the check above.
                    socket = handle != IntPtr.Zero || !_sockets.Any()
                                 ? _sockets.FirstOrDefault(s => s.Handle == handle)
                                 : _sockets.First();
                }
                // The result is true only when the socket accepted all size bytes, and false when
                // no socket was found.
                return socket != null && socket.Send(data, offset, size, SocketFlags.None) == size;
            }
            catch (Exception e)
            {
                _logger.Log(e, "NETWORK");
                return false;
            }
        }

        /// <param name="data">The data.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="size">The size.</param>
        public bool Send(byte[] data, int offset, int size)
        {
            // Sends to the first accepted socket.
            return Send(IntPtr.Zero, data, offset, size);
        }

        public void Close()
        {
            lock (_syncRoot)
            {
                foreach (var socket in _sockets)
                {
                    socket.Shutdown(SocketShutdown.Both);
                    socket.Close();
                }
            }

            if (_listeningSocket == null)
                return;
            _listeningSocket.Close();
        }

        #endregion

        #region Private class functions

        /// <param name="ar">The ar.</param>
        private void AcceptCallback(IAsyncResult ar)
        {
            // The listening socket comes back as async state from StartListening and from every
            // re-arm below.
            Socket listeningSocket = (Socket)ar.AsyncState;
            Socket client = null;
            try
            {
                client = listeningSocket.EndAccept(ar);
                lock (_syncRoot)
                {
                    // Added before the event and the first receive, so Send and the first-socket
                    // check in ReceiveCallback already see it.
                    _sockets.Add(client);
                }

                // Notify
                if (ClientConnected != null)
                    ClientConnected(client.RemoteEndPoint.ToString(), EventArgs.Empty);

                _logger.Log(LoggerSeverity.Information, "NETWORK", "{0}.AcceptCallback: Client [{1}] connected. Start receiving data...", ClassName, client.RemoteEndPoint);
                SocketState readState = new SocketState(client, BufferSize);
                // Each connection gets its own SocketState and buffer; ReceiveCallback re-arms
                // with the same state after every chunk.
                client.BeginReceive(readState.Buffer, 0, readState.Buffer.Length,
                                    SocketFlags.None, _receiveCallback, readState);
                // The next client is awaited only after this one is set up. Several clients can
                // therefore be connected, while the first in the list stays the one raised through
                // DataReceived.
                listeningSocket.BeginAccept(AcceptCallback, listeningSocket);
            }
            catch (ObjectDisposedException)
            {
                // No further BeginAccept is issued, so the accept loop ends here.
                _logger.Log(LoggerSeverity.Information, "NETWORK", "{0}.AcceptCallback: The listening socket has been closed.", ClassName);
            }
            catch (SocketException se)
            {
                // The connection failed as it was taken in (the client reset it): it is dropped and the next client awaited.
                _logger.Log(se, "NETWORK", ClassName, "AcceptCallback");
                if (client != null)
                    DeleteClientListener(client);
                // The accept loop continues after a failed accept.
                listeningSocket.BeginAccept(AcceptCallback, listeningSocket);
            }
        }

        /// <param name="ar">The ar.</param>
        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                SocketState readState = (SocketState)ar.AsyncState;
                var client = readState.Socket;
                // A result of zero means the peer closed its side.
                int bytesRead = client.EndReceive(ar);

                // Copied into an array of exactly bytesRead bytes, because the shared buffer is
                // overwritten by the next receive; handlers may keep this array.
                var copy = new byte[bytesRead];
                Array.Copy(readState.Buffer, 0, copy, 0, bytesRead);

                // The disconnect event fires before the socket is closed, while RemoteEndPoint can
                // still be read.
                if (bytesRead <= 0)
                {
                    if (ClientDisconnected != null)
                        ClientDisconnected(client.RemoteEndPoint.ToString(), EventArgs.Empty);
                    _logger.Log(LoggerSeverity.Information, "NETWORK", "{0}.ReceiveCallback: Client [{1}] had gracefully closed its connection.", ClassName, client.RemoteEndPoint);
                    DeleteClientListener(readState.Socket);
                }
                else
                {
                    // A chunk is raised as validated data when its sender is the first socket, is
                    // not in the list, or when nobody handles UnvalidatedDataReceived. Example:
                    // with A accepted before B, a chunk from B raises UnvalidatedDataReceived with
                    // B's handle, while a chunk from A raises DataReceived.
                    var oldClient = _sockets.FirstOrDefault(s => s.Handle == client.Handle);
                    if (oldClient != null && _sockets.Any() && oldClient.Handle != _sockets.First().Handle &&
                        UnvalidatedDataReceived != null)
                        UnvalidatedDataReceived(this, new UnvalidatedDataReceivedEventArgs(client.Handle));
                    else if (DataReceived != null)
                        DataReceived(copy, EventArgs.Empty);

                    // Re-armed only after the handlers have returned, so chunks of one connection
                    // are delivered in order and never overlap.
                    client.BeginReceive(readState.Buffer, 0, readState.Buffer.Length,
                                        SocketFlags.None, _receiveCallback, readState);
                }
            }
            catch (ObjectDisposedException)
            {
                // Reached when the socket was already closed; no new receive is started, so that
                // connection's loop ends.
                _logger.Log(LoggerSeverity.Information, "NETWORK", "{0}.ReceiveCallback: Server closed while client(s) was connected.", ClassName);
            }
            catch (SocketException se)
            {
                // 10054 is the Windows Sockets connection-reset code, as the log text says; only
                // then is the socket removed. Other socket errors are only logged and start no new
                // receive.
                if (se.ErrorCode == 10054)
                {
                    _logger.Log(LoggerSeverity.Information, "NETWORK", "{0}.ReceiveCallback: Connection reset by peer.", ClassName);
                    DeleteClientListener(((SocketState)ar.AsyncState).Socket);
                }
                else
                {
                    _logger.Log(se, "NETWORK", ClassName, "ReceiveCallback");
                }
            }
        }

        /// <summary>
        /// Removes the client handler.
        /// </summary>
        /// <param name="socket">The socket.</param>
        private void DeleteClientListener(Socket socket)
        {
            // Shutdown, close and removal happen under one lock, so a lookup in Send never sees a
            // socket that is closed but still listed.
            lock(_syncRoot)
            {
                // A connection that the client reset is no longer connected: it is closed without a shutdown.
                if (socket.Connected)
                    socket.Shutdown(SocketShutdown.Both);
                socket.Close();
                _sockets.Remove(socket);
            }
        }

        #endregion
    }

    /// <summary>
    /// Carries the handle of the socket whose chunk was not validated, so a handler can reply to
    /// exactly that socket through Send(handle, ...).
    /// </summary>
    public class UnvalidatedDataReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnvalidatedDataReceivedEventArgs"/> class.
        /// </summary>
        /// <param name="handle">The handle.</param>
        public UnvalidatedDataReceivedEventArgs(IntPtr handle)
        {
            Handle = handle;
        }

        /// <summary>
        /// Gets the handle.
        /// </summary>
        /// <value>The handle.</value>
        public IntPtr Handle { get; private set; }
    }
}
