/*
 * Keypad-test parameter set; adds nothing to the TestParameters base.
 */
namespace Embedded_FinalTest
{
    public class KeypadTestParameters : TestParameters
    {
        public KeypadTestParameters()
            : base()
        { }
    }
}
