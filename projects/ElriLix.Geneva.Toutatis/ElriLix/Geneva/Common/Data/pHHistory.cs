/*
 * Adds a slope and an offset to a calibration date, and ToString joins all three on one line.
 */
namespace ElriLix.Geneva.Common.Data
{
  public class pHHistory : ElectrodeCalibrationHistory
  {
    public pHSlope Slope { get; set; }
    public Voltage Offset { get; set; }

    public override string ToString()
    {
      return string.Format("{0} Slope: {1} Offset: {2}", this.CalibrationDate, this.Slope, this.Offset);
    }
  }
}
