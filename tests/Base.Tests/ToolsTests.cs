/*
 * Tests three helpers: the logger's severity filter writing through a buffered listener into
 * files, enum text lookup in both directions, and messenger delivery by message type until
 * unregistering.
 */
using System;
using System.IO;
using System.Linq;
using ElriLix.Geneva.WinCE.Tools;
using Xunit;

namespace Base.Tests
{
    public class ToolsTests
    {
        [Fact]
        public void LoggerWritesLinesAtOrAboveItsMinimumSeverityToTheTraceFile()
        {
            // A new folder under the temp path per run, so files left by other runs can neither
            // satisfy nor spoil the asserts.
            string folder = Path.Combine(Path.GetTempPath(), "trace-" + Guid.NewGuid().ToString("N"));
            var logger = new BasicLogger { MinimumLoggerSeverity = LoggerSeverity.Information };
            logger.Listeners.Add(new BufferedTraceListener(new FlashWriter(Path.Combine(folder, "Trace")), 10));

            logger.Log(LoggerSeverity.Debug, "TEST", "hidden {0}", 1);
            logger.Log(LoggerSeverity.Warning, "TEST", "shown {0}", 2);
            // The files are read only after Close, so lines held by the buffered listener are
            // expected to be written by then; every file in the folder is read, whatever its name.
            logger.Close();

            string text = string.Join("\n", Directory.GetFiles(folder).Select(File.ReadAllText));
            Assert.Contains("shown 2", text);
            Assert.DoesNotContain("hidden 1", text);
        }

        [Fact]
        public void EnumDescriptionsComeFromTheLocalizationAttribute()
        {
            Assert.Equal("2 decimals", Resolution.TwoDecimals.GetDescription());
            Assert.Equal(Resolution.TwoDecimals, Resolution.Integer.FromDescription("2 decimals"));
            // Text that matches no description is expected to give Integer back.
            Assert.Equal(Resolution.Integer, Resolution.Integer.FromDescription("unknown"));
        }

        [Fact]
        public void MessengerDeliversToLiveRecipientsOfTheMessageTypeOnly()
        {
            var messenger = new Messenger();
            var recipient = new Recipient();
            messenger.Register<ProbeMessage>(recipient, recipient.Receive);

            messenger.Send(new ProbeMessage(ProbeStateMessage.Connected, "COM3"));
            // A string is not a ProbeMessage, so it must not reach the handler registered for
            // ProbeMessage.
            messenger.Send("not a probe message");
            Assert.Equal(new[] { "COM3" }, recipient.Ports);

            // After Unregister the COM4 message is not delivered, leaving only the COM3 entry.
            messenger.Unregister(recipient);
            messenger.Send(new ProbeMessage(ProbeStateMessage.Connected, "COM4"));
            Assert.Single(recipient.Ports);
        }

        private class Recipient
        {
            public readonly System.Collections.Generic.List<string> Ports = new System.Collections.Generic.List<string>();

            public void Receive(ProbeMessage message) => Ports.Add(message.PortComId);
        }
    }
}
