/*
 * Supplies the DIN1 buffer type and fixed coefficients A to D through pHBuffer overrides, and
 * keeps the base maximum temperature.
 */
namespace ElriLix.Geneva.Common.Data
{
  public sealed class DinPH1 : pHBuffer
  {
    public override pHBufferType BufferType
    {
      get { return pHBufferType.DIN1; }
    }

    public override double A
    {
      get { return 0; }
    }

    public override double B
    {
      get { return 1.0148; }
    }

    public override double C
    {
      get { return 0.000062; }
    }

    public override double D
    {
      get { return 0.000000678; }
    }
  }
}
