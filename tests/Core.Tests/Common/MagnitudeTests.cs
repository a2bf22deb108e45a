/*
 * Checks conversions between temperature, volume, weight, duration and conductivity units,
 * duration sums and comparisons, and text output with resolution and unit. The constructor sets
 * the invariant culture on the test thread, so the decimal points in expected strings hold
 * whatever the machine's culture.
 */
using System.Globalization;
using System.Threading;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;
using Xunit;

namespace Core.Tests.Common
{
    /// <summary>
    /// Units and magnitudes the whole program shows and computes with.
    /// </summary>
    public class MagnitudeTests
    {
        public MagnitudeTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void UnitsConvert()
        {
            var temperature = new Celsius(25);
            // 25 °C × 9/5 + 32 = 77 °F and 25 + 273.15 = 298.15 K; building from 77 °F gives 25
            // back.
            Assert.Equal(77, temperature.ConvertTo(TemperatureUnit.Fahrenheit), 6);
            Assert.Equal(298.15, temperature.ConvertTo(TemperatureUnit.Kelvin), 6);
            Assert.Equal(25, new Celsius(77, TemperatureUnit.Fahrenheit).Value, 6);

            Assert.Equal(2500, new Volume(2.5, VolumeUnit.mL).TouL(), 6);
            Assert.Equal(0.25, new Volume(250, VolumeUnit.uL).TomL(), 6);
            Assert.Equal(1.5, new Weight(1500, WeightUnit.mg).Tog(), 6);

            var duration = new Duration(90, DurationUnit.s);
            Assert.Equal(90000, duration.Toms());
            Assert.Equal(1.5, duration.ConvertTo(DurationUnit.min).Value, 6);
            // 90 s + 1 min = 150 s, and 90 s equals 1.5 min, so it is not less.
            Assert.Equal(150, (duration + new Duration(1, DurationUnit.min)).ToSeconds(), 6);
            Assert.False(duration < new Duration(1.5, DurationUnit.min));
            Assert.True(new Duration(1, DurationUnit.min) < duration);

            var conductivity = new Conductivity(1413, ConductivityUnit.uSPerCm, Resolution.Integer);
            // 1413 µS/cm = 1.413 mS/cm = 0.1413 S/m.
            Assert.Equal(1.413, conductivity.ConvertTo(ConductivityUnit.mSPerCm), 6);
            Assert.Equal(0.1413, conductivity.ConvertTo(ConductivityUnit.SPerM), 6);
        }

        [Fact]
        public void MagnitudesShowTheirResolutionAndUnit()
        {
            Assert.Equal("1.500 mL", new Volume(1.5, VolumeUnit.mL, Resolution.ThreeDecimals).ToString());
            Assert.Equal("77.0 °F", new Celsius(25).ToString(TemperatureUnit.Fahrenheit));
            // A NaN value shows as an empty string.
            Assert.Equal(string.Empty, new Volume(double.NaN).ToString());

            // Names from the part's resources.
            Assert.Equal("Pump 1", PumpId.One.GetDescription());
            Assert.Equal("Volume", new Volume(1).TypeName);
        }
    }
}
