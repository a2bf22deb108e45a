/*
 * Tests the Stirrer over the fake stirrer driver: speed adjustments that would leave the 0 to 100
 * range, the speed reported by a disabled stirrer, and the round trip of the AutoDetection mode
 * through its operating-system form. AdjustStirrerSpeed returns the speed that results, so each
 * assertion reads off the new speed.
 */
namespace Hardware.Tests
{
    using System.Threading;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.Hardware;
    using ElriLix.Geneva.WinCE.Tools;
    using Xunit;

    /// <summary>
    /// The stirrer over the fake stirrer driver.
    /// </summary>
    public class StirrerTests
    {
        [Fact]
        public void SpeedChangesStayWithinZeroToHundredPercent()
        {
            var stirrer = new Stirrer(new FakeStirrerDriver(), new NullLogger());
            stirrer.StartStirring(50);
            // Starting at 50, an adjustment of +10 gives 60.
            Assert.Equal(60, stirrer.AdjustStirrerSpeed(10));
            // 60 + 50 would be 110, above 100, so the speed stays at 60.
            Assert.Equal(60, stirrer.AdjustStirrerSpeed(50));
            // 60 − 70 would be −10, below 0, so the speed again stays at 60.
            Assert.Equal(60, stirrer.AdjustStirrerSpeed(-70));
            stirrer.StartStirring(150);
            // After a start at 150, an adjustment of +5 returns 5.
            Assert.Equal(5, stirrer.AdjustStirrerSpeed(5));
            stirrer.StopStirring();
            // After the stop, GetCEF reads 1000.
            Assert.Equal(1000, stirrer.GetCEF());
        }

        [Fact]
        public void DisabledStirrerReportsTheSpeedInsteadOfDrivingIt()
        {
            // Disabled, the stirrer is expected to raise SpeedModified with the requested speed
            // instead of driving the motor.
            var stirrer = new Stirrer(new FakeStirrerDriver(), new NullLogger()) { Enabled = false };
            var modified = new ManualResetEvent(false);
            // Only an event carrying speed 30 releases the wait.
            stirrer.SpeedModified += (s, e) => { if (e.Speed == 30) modified.Set(); };
            stirrer.StartStirring(30);
            Assert.True(modified.WaitOne(5000));
        }

        [Fact]
        public void AutoDetectionSelectedIsReadBack()
        {
            // The mode converted to its operating-system value and back must come out unchanged.
            Assert.Equal(StirrerMode.AutoDetection, StirrerMode.AutoDetection.ToOperatingSystem().FromOperatingSystem());
        }
    }
}
