/*
 * Supplies the DIN9 buffer type and fixed coefficients A to D through pHBuffer overrides. Unlike
 * DinPH1 and DinPH4, it also replaces the base maximum temperature.
 */
namespace ElriLix.Geneva.Common.Data
{
  public sealed class DinPH9 : pHBuffer
  {
    public override pHBufferType BufferType
    {
      get { return pHBufferType.DIN9; }
    }

    public override double MaximumTemperatureCelsius { get { return 60; } }

    public override double A
    {
      get { return 0; }
    }

    public override double B
    {
      get { return 14.265; }
    }

    public override double C
    {
      get { return -0.02423; }
    }

    public override double D
    {
      get { return 0.000024575; }
    }
  }
}
