using ElriLix.Geneva.WinCE.Tools;
using System;
using System.Net;

namespace ElriLix.Geneva.Network.Services
{
    public class MessageServer : MessageCommunicator
    {
        public event EventHandler ClientConnected;
        public event EventHandler ClientDisconnected;

        private const int DefaultListeningPort = 8829;

        private const string TooManyConnectionsErrorMessage = "ERROR: only one connection is allowed";

        private readonly AsynchronousSocketServer _server;
        private const string ClassName = "MessageServer";

        /// <param name="logger"></param>
        public MessageServer(ILogger logger) : base(logger, new AsynchronousSocketServer(logger))
        {
            _server = (AsynchronousSocketServer)SocketCommunicator;
        }

        public bool Start()
        {
            _server.ClientConnected += ClientConnectedHandler;
            _server.ClientDisconnected += ClientDisconnectedHandler;
            _server.UnvalidatedDataReceived += UnvalidatedDataReceivedHandler;

            return _server.StartListening(ListeningAddress, ListeningPort);
        }

        /// <summary>
        /// Gets the address the server listens on: the setting TOUTATIS_PCLINK_ADDRESS (environment), else this machine only (loopback).
        /// </summary>
        public static IPAddress ListeningAddress
        {
            get
            {
                IPAddress address;
                return IPAddress.TryParse(Environment.GetEnvironmentVariable("TOUTATIS_PCLINK_ADDRESS") ?? string.Empty, out address) ? address : IPAddress.Loopback;
            }
        }

        /// <summary>
        /// Gets the port the server listens on: the setting TOUTATIS_PCLINK_PORT (environment), else 8829.
        /// </summary>
        public static int ListeningPort
        {
            get
            {
                int port;
                return int.TryParse(Environment.GetEnvironmentVariable("TOUTATIS_PCLINK_PORT"), out port) ? port : DefaultListeningPort;
            }
        }

        public void Stop()
        {
            _server.ClientConnected -= ClientConnectedHandler;
            _server.ClientDisconnected -= ClientDisconnectedHandler;
            _server.UnvalidatedDataReceived -= UnvalidatedDataReceivedHandler;

            _server.Close();
        }

        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void UnvalidatedDataReceivedHandler(object sender, UnvalidatedDataReceivedEventArgs args)
        {
            var msgBytes = System.Text.Encoding.UTF8.GetBytes(TooManyConnectionsErrorMessage);
            var msg = PacketProtocol.WrapMessage(MessageType.String, msgBytes, 0, msgBytes.Length);
            _server.Send(args.Handle, msg, 0, msg.Length);
        }

        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ClientConnectedHandler(object sender, EventArgs e)
        {
            Logger.Log(LoggerSeverity.Information, "NETWORK", "{0}.ClientConnectedHandler: Client address= {1}", ClassName, sender);
            if (ClientConnected != null)
                ClientConnected(this, e);
        }

        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ClientDisconnectedHandler(object sender, EventArgs e)
        {
            Logger.Log(LoggerSeverity.Information, "NETWORK", "{0}.ClientDisconnectedHandler: Client address= {1}", ClassName, sender);
            if (ClientDisconnected != null)
                ClientDisconnected(this, e);
        }
    }
}
