using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using Xunit;

namespace Core.Tests.Data
{
    /// <summary>
    /// The syringe test configuration that the first start writes for the syringe in place.
    /// </summary>
    public class SyringeTestConfigurationTests
    {
        [Fact]
        public void DefaultsHoldThePercentLimitsOfTheSyringeSize()
        {
            var configuration = new SyringeTestConfiguration();
            configuration.RestoreDefaults(true, 0.5, 2.5, 5, TemperatureUnit.Celsius);

            Assert.Equal(0.3, configuration.SystematicErrorLimitInPercent);
            Assert.Equal(0.1, configuration.RandonErrorLimitInPercent);
        }
    }
}
