/*
 * Value records for one balance reading and one electrode temperature sample.
 */
namespace Embedded_FinalTest
{
    public struct BalanceInfo
    {
        public double Weigth;
        public bool StabilityIsOK;
    };

    public struct ElectrodeInfo
    {
        public double Temperature;
        public int TickCount;
    };
}
