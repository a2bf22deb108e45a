/*
 * Pump-test parameter set; adds nothing to the TestParameters base.
 */
namespace Embedded_FinalTest
{
    public class PumpTestParameters : TestParameters
    {
        public PumpTestParameters()
            : base()
        { }
    }
}
