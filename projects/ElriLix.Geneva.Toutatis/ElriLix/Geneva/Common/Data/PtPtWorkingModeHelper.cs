/*
 * Converts between the combined PtPtWorkingMode and the separate current and voltage mode enums
 * through extension methods. The two methods that take a string turn a description into a mode
 * with EnumHelper.FromDescription and then map it member by member. The reverse methods fall back
 * to a continuous mode for anything outside their own family.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public static class PtPtWorkingModeHelper
  {
    public static PtPtWorkingMode PtPtCurrentModeToPtPtWorkingMode(this PtPtCurrentMode currentMode, string mode)
    {
      // The receiver is used only as an argument to FromDescription. The result is then compared
      // member by member rather than cast, because the enums number their members differently.
      var pMode = (PtPtCurrentMode)(EnumHelper.FromDescription(currentMode, mode));

      if (pMode == PtPtCurrentMode.AlternatingImposedCurrent)
      {
        return PtPtWorkingMode.AlternatingImposedCurrent;
      }

      if (pMode == PtPtCurrentMode.ContinuousImposedCurrent)
        return PtPtWorkingMode.ContinuousImposedCurrent;

      return PtPtWorkingMode.NoImposedSignal;
    }

    public static PtPtCurrentMode PtPtWorkingModeToPtPtCurrentMode(this PtPtWorkingMode workingMode)
    {
      // Every other mode, including voltage modes and NoImposedSignal, becomes
      // ContinuousImposedCurrent, so NoImposedSignal does not survive a round trip.
      return workingMode == PtPtWorkingMode.AlternatingImposedCurrent
               ? PtPtCurrentMode.AlternatingImposedCurrent
               : PtPtCurrentMode.ContinuousImposedCurrent;
    }

    public static PtPtWorkingMode PtPtVoltageModeToPtPtWorkingMode(this PtPtVoltageMode currentMode, string mode)
    {
      var pMode = (PtPtVoltageMode)(EnumHelper.FromDescription(currentMode, mode));

      if (pMode == PtPtVoltageMode.AlternatingImposedVoltage)
      {
        return PtPtWorkingMode.AlternatingImposedVoltage;
      }

      if (pMode == PtPtVoltageMode.ContinuousImposedVoltage)
        return PtPtWorkingMode.ContinuousImposedVoltage;

      if (pMode == PtPtVoltageMode.ContinuousSwitchImposedVoltage)
        return PtPtWorkingMode.ContinuousSwitchImposedVoltage;

      return PtPtWorkingMode.NoImposedSignal;
    }

    public static PtPtVoltageMode PtPtWorkingModeToPtPtVoltageMode(this PtPtWorkingMode workingMode)
    {
      switch (workingMode)
      {
        case PtPtWorkingMode.AlternatingImposedVoltage:
          return PtPtVoltageMode.AlternatingImposedVoltage;

        case PtPtWorkingMode.ContinuousImposedVoltage:
          return PtPtVoltageMode.ContinuousImposedVoltage;

        case PtPtWorkingMode.ContinuousSwitchImposedVoltage:
          return PtPtVoltageMode.ContinuousSwitchImposedVoltage;

          // NoImposedSignal, and through the default case the current modes, map to
          // ContinuousImposedVoltage.
          case PtPtWorkingMode.NoImposedSignal:
          return PtPtVoltageMode.ContinuousImposedVoltage;

        default:
          return PtPtVoltageMode.ContinuousImposedVoltage;
      }
    }
  }
}
