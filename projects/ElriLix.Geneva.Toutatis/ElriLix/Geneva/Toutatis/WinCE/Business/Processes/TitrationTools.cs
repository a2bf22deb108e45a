#region

using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

#endregion

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
  #region TitrationTools

  public static class TitrationTools
  {
    #region Constants

    // ReSharper disable once InconsistentNaming
    private const string DefaultDoubleFormat = "0.000";
    #endregion
    
    #region Public Methods and Operators

    /// <summary>
    ///   ArcSinh function
    /// </summary>
    public static double Arsinh(double x)
    {
      return Math.Log(x + Math.Sqrt((x * x) + 1));
    }

    /// <summary>
    ///   Processes the abscissa values by connecting two points with a segment and returns the sine direction value of this
    ///   segment in the scaled space.
    /// </summary>
    private static double SineSegmentAbscissa(XYPoint p0, XYPoint p1, XYPoint scale)
    {
      // the direction of those two points in scaled space.
      double x = scale.X * (p1.X - p0.X);
      double y = scale.Y * (p1.Y - p0.Y);
      double norm = Math.Sqrt((x * x) + (y * y));
      if (MathHelper.AlmostZero(x))
      {
        return 0;
      }
      if (!MathHelper.AlmostZero(norm))
      {
        // returns the sine of the angle
        return y / norm;
      }
      return 0;
    }

    /// <summary>
    ///   Calculates the angle with a scaled space between two points in the natural space.
    /// </summary>
    internal static double TwoPointsAngle(CurvePoint p0, CurvePoint p1, XYPoint scale, TitrationDirection titrationDirection)
    {
      var point0 = new XYPoint { X = p0.Volume, Y = p0.Ordinate };
      var point1 = new XYPoint { X = p1.Volume, Y = p1.Ordinate };

      // Asin returns the angle that belongs to the sine
      double degree = SineSegmentAbscissa(point0, point1, scale);
      if (titrationDirection == TitrationDirection.Decreasing)
      {
        degree = -degree;
      }
      degree = Math.Asin(degree);

      // convert the angle to degrees.
      return (180 * degree) / Math.PI;
    }

    /// <summary>
    ///   Creates the ordinate.
    /// </summary>
    public static MeasurementMagnitude CreateOrdinate(double value, TitrationMeasurementType measurementType)
    {
      switch (measurementType)
      {
        case TitrationMeasurementType.pH:
          return new pH(value);
        case TitrationMeasurementType.mV:
          return new Voltage(value, VoltageUnit.mV);
        case TitrationMeasurementType.uA:
          return new Current(value, CurrentUnit.uA);
        case TitrationMeasurementType.uSperCm:
          return new Conductivity(value, ConductivityUnit.uSPerCm, Resolution.ThreeDecimals);
        default:
          return null;
      }
    }

    public static EquivalencePoint CreateDefaultOrdinate(TitrationMeasurementType measurementType)
    {
      return new EquivalencePoint(CreateOrdinate(Double.NaN, measurementType));
    }

    #endregion

    #region Extension Methods (Double)

    /// <summary>
    ///   Formats the given double value into a default string format.
    /// </summary>
    /// <param name="value"> The value to format. </param>
    /// <returns> The formatted string. </returns>
    public static string Format(this double value)
    {
      return value.ToString(DefaultDoubleFormat, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    ///   Formats the given double value with the given format.
    /// </summary>
    /// <param name="value"> The value to format. </param>
    /// <param name="format"> The format to use. </param>
    /// <returns> The formatted string. </returns>
    public static string Format(this double value, string format)
    {
      return value.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
    }

    #endregion
  }

  #endregion
}
