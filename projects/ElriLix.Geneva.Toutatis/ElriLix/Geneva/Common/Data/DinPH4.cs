/*
 * Supplies the DIN4 buffer type and fixed coefficients A to D through pHBuffer overrides, without
 * replacing the base maximum temperature.
 */
namespace ElriLix.Geneva.Common.Data
{
  public sealed class DinPH4 : pHBuffer
  {
    public override pHBufferType BufferType
    {
      get { return pHBufferType.DIN4; }
    }

    public override double A
    {
      get { return 548.36; }
    }

    public override double B
    {
      get { return 1.9469; }
    }

    public override double C
    {
      get { return -0.000593; }
    }

    public override double D
    {
      get { return 0.000011731; }
    }
  }
}
