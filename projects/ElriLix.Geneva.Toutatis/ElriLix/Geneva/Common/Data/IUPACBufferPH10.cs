/*
 * Supplies the IUPAC10 buffer type and fixed coefficients A to D through pHBuffer overrides, with
 * D set to zero.
 */
namespace ElriLix.Geneva.Common.Data
{
    public sealed class IUPACBufferPH10 : pHBuffer
    {
        public override pHBufferType BufferType
        {
            get { return pHBufferType.IUPAC10; }
        }

        /// <summary>
        /// Replaces the base maximum temperature, as IUPACBufferPH12 and DinPH9 also do.
        /// </summary>
        public override double MaximumTemperatureCelsius { get { return 50; } }


        public override double A
        {
            get { return 2557.1; }
        }

        public override double B
        {
            get { return -4.2846; }
        }

        public override double C
        {
            get { return 0.019185; }
        }

        public override double D
        {
            get { return 0; }
        }
    }
}
