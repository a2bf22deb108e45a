/*
 * Checks the pumps container built from PumpsParameters flags: which pumps it reports as
 * installed, starting and stopping them, and the timed run. A timed run raises PumpingElapsed with
 * the pump's id and then drops the pump from StartedPumps. The container refuses to start a pump
 * that is not installed or already running, and refuses at construction a pump two configured
 * without pump one.
 */
namespace Hardware.Tests
{
    using System;
    using System.Linq;
    using System.Threading;
    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.Hardware;
    using ElriLix.Geneva.WinCE.Tools;
    using Xunit;

    /// <summary>
    /// The pumps container with its own pump drivers, which reach the board's driver stand-in.
    /// </summary>
    public class PumpsContainerTests
    {
        [Fact]
        public void TimedPumpRunStopsAndTellsWhichPump()
        {
            var pumps = new PumpsContainer(new PumpsParameters { NumberOneInstalled = true, ExternalInstalled = true }, new NullLogger());
            // Only the pumps flagged in the parameters are listed, in the order One then External.
            Assert.Equal(new[] { PumpId.One, PumpId.External }, pumps.InstalledPumps.ToArray());
            Assert.False(pumps.StartPump(PumpId.Two), "pump two is not installed");

            var elapsed = new ManualResetEvent(false);
            PumpId? which = null;
            // The handler records which pump ended, then releases the wait below.
            pumps.PumpingElapsed += (s, e) => { which = e.PumpId; elapsed.Set(); };
            // This timed start is given a duration of 0.2; PumpingElapsed should follow well
            // within the 5 s wait.
            Assert.True(pumps.StartPump(PumpId.One, 0.2));
            Assert.Equal(new[] { PumpId.One }, pumps.StartedPumps.ToArray());
            // Starting a pump that is already running returns false.
            Assert.False(pumps.StartPump(PumpId.One, 1), "already running");

            Assert.True(elapsed.WaitOne(5000));
            Assert.Equal(PumpId.One, which);
            // When the timed run ends, the pump is no longer counted as started.
            Assert.Empty(pumps.StartedPumps);

            // StartAllPumps starts both installed pumps; StopAllPumps empties StartedPumps again.
            Assert.True(pumps.StartAllPumps());
            Assert.Equal(2, pumps.StartedPumps.Count);
            Assert.True(pumps.StopAllPumps());
            Assert.Empty(pumps.StartedPumps);
        }

        [Fact]
        public void PumpTwoWithoutPumpOneIsRefused()
        {
            // The constructor itself throws NotSupportedException for this configuration.
            Assert.Throws<NotSupportedException>(() => new PumpsContainer(new PumpsParameters { NumberTwoInstalled = true }, new NullLogger()));
        }
    }
}
