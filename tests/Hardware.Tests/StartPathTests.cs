namespace Hardware.Tests
{
    using System.Threading;
    using ElriLix.Geneva.Toutatis.WinCE.Hardware;
    using ElriLix.Geneva.WinCE.Tools;
    using Xunit;

    /// <summary>
    /// What the instrument program's start calls into Windows CE (coredll stand-in): the cursor
    /// placement and the power button watch of the supervisor.
    /// </summary>
    public class StartPathTests
    {
        [Fact]
        public void StartCallsIntoCoreDllWithoutFailing()
        {
            Assert.True(Native.SetCursorPos(640, 480));
            var powerOff = new PowerOffManagement(new NullLogger());
            Thread.Sleep(500);
            Assert.False(powerOff.IsShutdownAsked);
        }
    }
}
