using ElriLix.Geneva.WinCE.Tools;
using System;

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

            return _server.StartListening(DefaultListeningPort);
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
