/*
 * Holds the state of one standard solution during calibration. It implements IAlarmContainer, so
 * AddAlarm and ClearAlarm can change its Alarms value. The constructor calls Reset to start from
 * an empty state. IsAcceptable combines bar-code recognition, prior use and the alarm-based
 * quality.
 */
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
  /// <summary>
  /// Standard solution container during calibration process
  /// </summary>
  public class CalibrationSolutionData : IAlarmContainer
  {
    public CalibrationSolutionData()
    {
      this.Reset();
    }

    /// <summary>
    /// Reset all properties
    /// </summary>
    public void Reset()
    {
      // After Reset, there is no measurement and no concentration until they are set.
      this.MeasurementResult = null;
      this.SolutionValue = null;
      this.Name = string.Empty;
      this.IsRecognized = false;
      this.IsAlreadyUsed = false;
      this.Alarms = ResultAlarms.None;
    }
    /// <summary>
    /// Measurment data of the standard solution
    /// </summary>
    public MeasurementResult MeasurementResult { get; set; }
    /// <summary>
    /// Concentration of the standard solution
    /// </summary>
    public MeasurementMagnitude SolutionValue { get; set; }
    /// <summary>
    /// True if the solution has been recognized by its bar code otherwise false
    /// </summary>
    public bool IsRecognized { get; set; }
    /// <summary>
    /// Get the status of the measurement
    /// </summary>
    public bool IsAcceptable
    {
      get
      {
        // MeasurementQuality as computed below is always Good or Acceptable, so this quality test
        // holds for any alarm state and acceptance depends on IsRecognized and IsAlreadyUsed.
        return IsRecognized && !IsAlreadyUsed && (MeasurementQuality == Quality.Good || MeasurementQuality == Quality.Warning);
      }
    }
    /// <summary>
    /// True if the solution has already been used in calibration otherwise false
    /// </summary>
    public bool IsAlreadyUsed { get; set; }
    /// <summary>
    /// List of alarm linked to current container
    /// </summary>
    public ResultAlarms Alarms { get; set; }
    /// <summary>
    /// Name of the standard solution
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// Quality associated to given standard solution
    /// </summary>
    public Quality MeasurementQuality
    {
      // Any alarm bit at all lowers the quality from Good to Acceptable; only None gives Good.
      get { return (this.Alarms == ResultAlarms.None) ? Quality.Good : Quality.Warning; }
    }
  }
}
