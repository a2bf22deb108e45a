/*
 * Plays every SoundId value through the SoundsPlayer from the Sounds folder beside the test
 * assembly. It then requires that the logger wrote nothing. Error-level log output is captured
 * into a StringWriter through a trace listener, so any sound that fails to load or play and logs
 * an error makes the final comparison fail.
 */
namespace Hardware.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Hardware;
    using ElriLix.Geneva.WinCE.Tools;
    using Xunit;

    /// <summary>
    /// The sounds player over the Sounds folder that ships beside the program.
    /// </summary>
    public class SoundsPlayerTests
    {
        [Fact]
        public void EverySoundPlaysFromTheSoundsFolder()
        {
            // Only messages of Error severity or above reach the listener.
            var logger = new BasicLogger { MinimumLoggerSeverity = LoggerSeverity.Error };
            var errors = new StringWriter();
            var listener = new TextWriterTraceListener(errors);
            logger.Listeners.Add(listener);
            try
            {
                // The folder path is built from the test assembly's own location, not from the
                // current directory.
                var player = new SoundsPlayer(new SystemSettings(), logger, Path.Combine(Path.GetDirectoryName(typeof(SoundsPlayerTests).Assembly.Location), "Sounds"));
                foreach (SoundId sound in Enum.GetValues(typeof(SoundId)))
                {
                    player.ForcePlaySound(sound);
                    // Gives each sound a moment to start before the next one is forced.
                    Thread.Sleep(100);
                }
            }
            finally
            {
                // The listener is removed even when playing throws, so later logging does not
                // write into this writer.
                logger.Listeners.Remove(listener);
            }

            Assert.Equal(string.Empty, errors.ToString());
        }
    }
}
