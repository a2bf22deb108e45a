namespace ElriLix.Geneva.Common.Data
{
  public static class Extensions
  {
    public static bool IsInRange(this double value, Range range)
    {
      return range.Include(value);
    }

    /// <summary>
    /// Tells whether a value is a number (neither NaN nor infinite).
    /// </summary>
    public static bool HasValue(this double value)
    {
      return !double.IsNaN(value) && !double.IsInfinity(value);
    }

    public static bool IsWeight(this AmountUnit unit)
    {
      return(unit == AmountUnit.g || unit == AmountUnit.mg);
    }

    public static bool IsVolume(this AmountUnit unit)
    {
      return(unit == AmountUnit.mL || unit == AmountUnit.uL);
    }
  }
}
