using System.Linq;
using System.Net;
using System.Net.Sockets;
using ElriLix.Geneva.WinCE.Tools;
using System;

namespace ElriLix.Geneva.Network.Services
{
    public class MessageClient : MessageCommunicator
    {
        private readonly SocketClient _socketClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageClient"/> class.
        /// </summary>
        public MessageClient() : this(new NullLogger())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageClient"/> class.
        /// </summary>
        public MessageClient(ILogger logger) : base(logger, new SocketClient())
        {
            _socketClient = (SocketClient)SocketCommunicator;
        }

        /// <param name="address">The address.</param>
        /// <param name="port">The port.</param>
        public bool Connect(IPAddress address, int port)
        {
            return _socketClient.Connect(address, port);
        }

        /// <param name="deviceName">Name of the device.</param>
        /// <param name="port">The port.</param>
        public bool Connect(string deviceName, int port)
        {
            try
            {
                var addresses = Dns.GetHostEntry(deviceName).AddressList;
                return (addresses.Any() && _socketClient.Connect(addresses[0], port));
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void DisConnect()
        {
            _socketClient.Close();
        }

        /// <value><c>true</c> if this instance is connected; otherwise, <c>false</c>.</value>
        public bool IsConnected
        {
            get { return _socketClient != null && _socketClient.IsConnected; }
        }
    }
}
