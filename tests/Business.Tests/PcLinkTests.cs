/*
 * Drives the shared link through a real local client. Each received command raises
 * CommandReceived; the handler takes it off the queue with a peek then a remove, records its type,
 * and answers Ping with a Ready device status and Lock with a locked status. The test sends Ping,
 * then Lock, and waits up to 5 s for each queued type and each reply, then checks a message the
 * manager sends with no command. BlockingCollections carry values from the event threads to the
 * test thread.
 */
using System;
using System.Collections.Concurrent;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Network.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
using ElriLix.Geneva.WinCE.Tools;
using Xunit;

namespace Business.Tests
{
    /// <summary>
    /// The PC link: a client on this machine sends commands to ExternalCommunicationManager (over the network services' socket server);
    /// the commands are queued for the user interface, which answers through the manager.
    /// </summary>
    public class PcLinkTests
    {
        [Fact]
        public void PingAndLockSentByAClientAreQueuedAndAnswered()
        {
            var manager = Instruments.Link;
            var queued = new BlockingCollection<ExternalCommandType>();
            EventHandler answer = (s, e) =>
            {
                var command = manager.PeekCommandToProcess();
                // Removing right after the peek keeps the same command from being taken again by
                // the next event.
                manager.RemoveCommandToProcess();
                queued.Add(command.Type);
                if (command.Type == ExternalCommandType.Ping)
                    manager.SendDeviceStatus(DeviceStatus.Ready);
                else if (command.Type == ExternalCommandType.Lock)
                    manager.SendLockStatus(true);
            };
            manager.CommandReceived += answer;

            var client = new MessageClient();
            var answers = new BlockingCollection<string>();
            client.MessageReceived += (s, e) => answers.Add(e.MessageString);
            // Connects to the address and port the message server listens on.
            Assert.True(client.Connect(MessageServer.ListeningAddress, MessageServer.ListeningPort));
            try
            {
                Assert.True(client.Send(ExternalCommandParser.BuildMessage(ExternalCommandType.Ping)));
                Assert.True(queued.TryTake(out var type, 5000));
                Assert.Equal(ExternalCommandType.Ping, type);
                Assert.True(answers.TryTake(out var reply, 5000));
                // The reply is parsed back into its command type and then into the payload object.
                Assert.Equal(ExternalCommandType.DeviceStatus, ExternalCommandParser.GetCommandType(reply));
                Assert.Equal(DeviceStatus.Ready, ExternalCommandParser.GetObject<DeviceStatus>(reply));

                Assert.True(client.Send(ExternalCommandParser.BuildMessage(ExternalCommandType.Lock)));
                Assert.True(queued.TryTake(out type, 5000));
                Assert.Equal(ExternalCommandType.Lock, type);
                Assert.True(answers.TryTake(out reply, 5000));
                Assert.Equal(ExternalCommandType.LockStatus, ExternalCommandParser.GetCommandType(reply));
                Assert.True(ExternalCommandParser.GetObject<bool>(reply));

                // Sends an amount of 1 g with a range of 0.5 to 2 with no command from the client;
                // only the reply's type is checked.
                Assert.True(manager.SendAmountRequired("Weight", new Amount(1, AmountUnit.g), new Range { Minimum = 0.5, Maximum = 2 }));
                Assert.True(answers.TryTake(out reply, 5000));
                Assert.Equal(ExternalCommandType.AmountRequired, ExternalCommandParser.GetCommandType(reply));
            }
            finally
            {
                // Disconnecting and unsubscribing matter because the manager is shared and
                // outlives the test.
                client.DisConnect();
                manager.CommandReceived -= answer;
            }
        }
    }
}
