/*
 * Exercises the PC-link messaging over loopback TCP: a MessageServer and a MessageClient exchange
 * string messages both ways, a client that drops its connection with a reset must not stop the
 * server from serving the next client, and PacketProtocol must rebuild one framed message fed to
 * it in two pieces. Each server test first finds a free port and leaves its number in
 * TOUTATIS_PCLINK_PORT before starting the server, and every wait for a received message or
 * connection goes through a ManualResetEvent with a five-second limit.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ElriLix.Geneva.Network.Services;
using ElriLix.Geneva.WinCE.Tools;
using Xunit;

namespace Base.Tests
{
    public class NetworkTests
    {
        [Fact]
        public void MessageServerAndClientExchangeFramedMessagesOverLoopback()
        {
            // Binding port 0 makes the system pick a free port; the probe is stopped at once so
            // that port is open again for the server.
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            System.Environment.SetEnvironmentVariable("TOUTATIS_PCLINK_PORT", ((IPEndPoint)probe.LocalEndpoint).Port.ToString());
            probe.Stop();
            var server = new MessageServer(new NullLogger());
            Assert.True(server.Start());
            try
            {
                string received = null;
                var arrived = new ManualResetEvent(false);
                // The handler only stores the text and sets the event; WaitOne below returns false
                // after 5000 ms if nothing came, so the test fails instead of hanging.
                server.MessageReceived += (s, e) => { received = e.MessageString; arrived.Set(); };

                var client = new MessageClient();
                Assert.True(client.Connect(MessageServer.ListeningAddress, MessageServer.ListeningPort));
                string reply = null;
                var replied = new ManualResetEvent(false);
                client.MessageReceived += (s, e) => { reply = e.MessageString; replied.Set(); };

                // The é and the angle brackets check that non-ASCII text and markup arrive
                // unchanged.
                Assert.True(client.Send("PING::<x>é</x>"));
                Assert.True(arrived.WaitOne(5000));
                Assert.Equal("PING::<x>é</x>", received);

                Assert.True(server.Send("PONG"));
                Assert.True(replied.WaitOne(5000));
                Assert.Equal("PONG", reply);
                client.DisConnect();
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void AClientThatResetsItsConnectionLeavesTheServerToTheNextClient()
        {
            var server = StartServerOnAFreePort();
            try
            {
                var connected = new ManualResetEvent(false);
                // Waiting for ClientConnected makes sure the server has taken the connection in
                // before it is reset; the next test resets without this wait.
                server.ClientConnected += (s, e) => connected.Set();
                var leaving = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                leaving.Connect(MessageServer.ListeningAddress, MessageServer.ListeningPort);
                Assert.True(connected.WaitOne(5000));
                Reset(leaving);

                AssertTheNextClientIsServed(server);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void AClientThatResetsItsConnectionBeforeItIsTakenInLeavesTheServerToTheNextClient()
        {
            var server = StartServerOnAFreePort();
            try
            {
                var leaving = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                leaving.Connect(MessageServer.ListeningAddress, MessageServer.ListeningPort);
                // The reset follows Connect at once, so the server may meet it while the
                // connection is still waiting to be accepted.
                Reset(leaving);

                AssertTheNextClientIsServed(server);
            }
            finally
            {
                server.Stop();
            }
        }

        /// <summary>
        /// Same free-port probe as the first test: the port goes into TOUTATIS_PCLINK_PORT and the
        /// probe is stopped before Start.
        /// </summary>
        private static MessageServer StartServerOnAFreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            System.Environment.SetEnvironmentVariable("TOUTATIS_PCLINK_PORT", ((IPEndPoint)probe.LocalEndpoint).Port.ToString());
            probe.Stop();
            var server = new MessageServer(new NullLogger());
            Assert.True(server.Start());
            return server;
        }

        /// <summary>Closes the client's side of the connection with a reset, as a PC program that ends abruptly.</summary>
        private static void Reset(Socket client)
        {
            // Linger on with a zero timeout makes Close abort the connection with a TCP reset
            // instead of the normal close handshake; the one-second sleep gives the server time to
            // meet the reset before the next client arrives.
            client.LingerState = new LingerOption(true, 0);
            client.Close();
            Thread.Sleep(1000);
        }

        private static void AssertTheNextClientIsServed(MessageServer server)
        {
            string received = null;
            var arrived = new ManualResetEvent(false);
            server.MessageReceived += (s, e) => { received = e.MessageString; arrived.Set(); };
            var client = new MessageClient();
            // A fresh client must connect and have its PING delivered, which shows the server left
            // the reset connection behind.
            Assert.True(client.Connect(MessageServer.ListeningAddress, MessageServer.ListeningPort));
            Assert.True(client.Send("PING"));
            Assert.True(arrived.WaitOne(5000));
            Assert.Equal("PING", received);
            client.DisConnect();
        }

        [Fact]
        public void PacketProtocolReassemblesAMessageSplitAcrossReads()
        {
            byte[] payload = System.Text.Encoding.UTF8.GetBytes("hello");
            // The five UTF-8 bytes of "hello" are framed as a String message, and the frame is
            // then cut after 3 bytes.
            byte[] packet = PacketProtocol.WrapMessage(MessageType.String, payload, 0, payload.Length);
            byte[] got = null;
            var protocol = new PacketProtocol(1024, (data, type) => got = data);

            // Three bytes are not a whole frame, so nothing may be delivered yet; the remaining
            // bytes complete it and the callback gets the original payload.
            protocol.DataReceived(packet.Take(3));
            Assert.Null(got);
            protocol.DataReceived(packet.Skip(3));
            Assert.Equal(payload, got);
        }
    }

    /// <summary>
    /// Byte-array Take and Skip returning arrays; this file does not import System.Linq, so
    /// packet.Take(3) binds to these.
    /// </summary>
    internal static class ArrayExtensions
    {
        public static byte[] Take(this byte[] data, int count) => System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Take(data, count));

        public static byte[] Skip(this byte[] data, int count) => System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Skip(data, count));
    }
}
