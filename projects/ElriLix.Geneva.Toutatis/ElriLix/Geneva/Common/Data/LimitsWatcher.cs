/*
 * Holds a fixed minimum and maximum and tells whether a value lies outside them.
 */
namespace ElriLix.Geneva.Common.Data
{
  public class LimitsWatcher
  {
    private readonly double _minimum;
    private readonly double _maximum;

    public LimitsWatcher(double minimum, double maximum)
    {
      _minimum = minimum;
      _maximum = maximum;
    }

    public bool IsOutOfRange(double value)
    {
      // Both bounds are inclusive, so with limits 0 and 10 the value 10 is in range. NaN compares
      // false both ways and also counts as in range.
      return ((value < _minimum) || (value > _maximum));
    }

    public double Minimum
    {
      get
      {
        return _minimum;
      }
    }

    public double Maximum
    {
      get
      {
        return _maximum;
      }
    }
  }
}
