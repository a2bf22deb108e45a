/*
 * Adds a cell constant to a history entry's calibration date, and ToString prints both on one
 * line.
 */
namespace ElriLix.Geneva.Common.Data
{
  public class ConductivityHistory : ElectrodeCalibrationHistory
  {
    public CellConstant CellConstant { get; set; }

    public override string ToString()
    {
      return string.Format("{0} Cell cste: {1}", this.CalibrationDate, this.CellConstant);
    }
  }
}
