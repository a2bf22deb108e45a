/*
 * Supplies the IUPAC12 buffer type and its four fixed coefficients A to D through pHBuffer
 * overrides. It also supplies a maximum temperature that replaces the base one.
 */
namespace ElriLix.Geneva.Common.Data
{
    public sealed class IUPACBufferPH12 : pHBuffer 
    {
        public override pHBufferType BufferType
        {
            get { return pHBufferType.IUPAC12; }
        }

        public override double MaximumTemperatureCelsius { get { return 60; } }

        public override double A
        {
            get { return 7613.65; }
        }

        public override double B
        {
            get { return -38.5892; }
        }

        public override double C
        {
            get { return 0.119217; }
        }

        public override double D
        {
            get { return -0.000112918; }
        }
    }
}
