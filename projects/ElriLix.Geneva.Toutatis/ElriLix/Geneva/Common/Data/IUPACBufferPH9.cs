/*
 * Supplies the IUPAC9 buffer type and four fixed coefficients A to D through pHBuffer overrides.
 * Unlike IUPACBufferPH10 and IUPACBufferPH12, it keeps the base maximum temperature.
 */
namespace ElriLix.Geneva.Common.Data
{
    public sealed class IUPACBufferPH9 : pHBuffer
    {
        public override pHBufferType BufferType
        {
            get { return pHBufferType.IUPAC9; }
        }

        public override double A
        {
            get { return 5259.02; }
        }

        public override double B
        {
            get { return -33.1064; }
        }

        public override double C
        {
            get { return 0.114826; }
        }

        public override double D
        {
            get { return -0.00010786; }
        }
    }
}
