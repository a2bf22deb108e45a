/*
 * Feeds single balance lines to FormatValue. A sign, a number with a decimal point and a unit give
 * a weight; a comma decimal, a status line without a number, or an empty string give null. The
 * provider is made with null as its second argument, and only FormatValue is called.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.WinCE.Tools;
using Xunit;

namespace Core.Tests.Common
{
    /// <summary>
    /// The balance's printed lines turned into weights (balance test, syringe test).
    /// </summary>
    public class BalanceTests
    {
        [Fact]
        public void BalanceLinesGiveWeightsOrNothing()
        {
            var provider = new WeightProvider(new NullLogger(), null);

            // A leading letter and spaces, a plus sign and trailing spaces are accepted around
            // 12.3456 g.
            var weight = provider.FormatValue("N     +12.3456 g  \r\n");
            Assert.Equal(12.3456, weight.Value, 6);
            Assert.Equal(WeightUnit.g, weight.Unit);
            Assert.Equal(-250, provider.FormatValue("-250 mg\r\n").Value, 6);
            Assert.Equal(WeightUnit.mg, provider.FormatValue("-250 mg\r\n").Unit);

            Assert.Null(provider.FormatValue("12,3456 g\r\n"));
            Assert.Null(provider.FormatValue("S I\r\n"));
            Assert.Null(provider.FormatValue(string.Empty));
        }
    }
}
