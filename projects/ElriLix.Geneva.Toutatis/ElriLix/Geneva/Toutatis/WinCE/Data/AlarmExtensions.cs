/*
 * Extension methods that turn a ResultAlarms flag value into readable text and change the Alarms
 * value of any IAlarmContainer. GetLocalizedValues walks the single-bit flags from bit 0 upward,
 * keeps the description of each flag that is set, and joins them with either the default separator
 * or "/". The one-argument overload calls it with withSlashSeparator false. AddAlarm merges new
 * flags into the existing ones, and ClearAlarm resets them to None.
 */
using System;
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
  /// <summary>
  /// Extension method for the class ResultAlarms
  /// </summary>
  public static class AlarmExtensions
  {
    public static string GetLocalizedValues(this ResultAlarms alarm)
    {
      return alarm.GetLocalizedValues(false);
    }
    /// <summary>
    /// Return the list of the alarms localized as a csv text
    /// </summary>
    /// <param name="alarm">Target measurment data</param>
    /// <returns>Alarms as csv text</returns>
    public static string GetLocalizedValues(this ResultAlarms alarm, bool withSlashSeparator)
    {
      // With no alarm set, the result is empty text and no scan runs.
      if (alarm == ResultAlarms.None)
      {
        return string.Empty;
      }

      var alarms = new List<string>();
      for (int i = 0; i < 32; i++) // Int32 flags
      {
        var flag = 1 << i;
        var alarmBit = (ResultAlarms)flag;
        // The scan stops at the first bit that is not a defined member, so only flags defined
        // without gaps from bit 0 are ever listed; if bits 0 to 3 are defined and bit 4 is not,
        // bit 5 is never checked.
        if (!Enum.IsDefined(typeof(ResultAlarms), alarmBit))
        {
          break;
        }

        if (AlarmExtensions.HasFlag(alarm, alarmBit))
        {
          alarms.Add(alarmBit.GetDescription());
        }
      }

      return !withSlashSeparator
        ? alarms.ToCsvText()
        : alarms.ToCsvText("/");
    }
    /// <summary>
    /// Test presence of alarm flag
    /// </summary>
    /// <param name="alarm">Source alarm</param>
    /// <param name="flag">Flag to be tested</param>
    /// <returns>True in case of present status, otherwise false</returns>
    public static bool HasFlag(this ResultAlarms alarm, ResultAlarms flag)
    {
      // True only when every bit of flag is present in alarm, so a multi-bit flag needs all of its
      // bits; passing None always gives true.
      return (alarm & flag) == flag;
    }
    /// <summary>
    /// Add the current alarm to the alarm container
    /// </summary>
    /// <param name="alarmContainer">Target alarm container</param>
    /// <param name="alarm">Alarm to be added</param>
    public static void AddAlarm(this IAlarmContainer alarmContainer, ResultAlarms alarm)
    {
      // Bitwise OR keeps the alarms already present, so adding a flag twice changes nothing.
      alarmContainer.Alarms = alarmContainer.Alarms | alarm;
    }
    /// <summary>
    /// Clear all alarms
    /// </summary>
    public static void ClearAlarm(this IAlarmContainer alarm)
    {
      alarm.Alarms = ResultAlarms.None;
    }
  }
}
