/*
 * Pairs a syringe's parameters with the electrovalve that serves it; both are fixed at
 * construction and stored as given, including null.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using Common.Data;
    using Common.Services;

    public class Syringe
    {
        public Syringe(SyringeParameters parameters, IElectrovalve electrovalve)
        {
            Parameters = parameters;
            Electrovalve = electrovalve;
        }

        public SyringeParameters Parameters { get; private set; }
        public IElectrovalve Electrovalve { get; private set; }
    }
}
