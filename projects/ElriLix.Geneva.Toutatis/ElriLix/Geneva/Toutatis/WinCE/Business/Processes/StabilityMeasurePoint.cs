/*
 * A measured value paired with its time, printed to three decimals in mV with the time in seconds.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal struct StabilityMeasurePoint
    {
        public double Measure;
        public double Time;

        public override string ToString()
        {
            return string.Format("meas: value={0:0.000} mV, time={1} s", Measure, Time);
        }
    }
}
