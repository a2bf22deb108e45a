/*
 * Turns the RTC battery reading from the native wrapper into volts, and exposes it both as a
 * display string and as a low-battery flag. It also reads a registry flag for lost real time. Each
 * property catches exceptions and falls back to a fixed value.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using System;
    using System.Globalization;
    using Microsoft.Win32;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Battery voltage driver.
    /// </summary>
    public static class BatteryVoltageDriver
    {
        /// <summary>
        /// Battery voltage low level (Volt).
        /// </summary>
        private const double BatteryVoltageLowLevel = 2.2;

        /// <summary>
        /// Gets format string containing battery value read from mother board.
        /// </summary>
        public static string BatteryVoltage
        {
            get
            {
                try
                {
                    return string.Format(CultureInfo.InvariantCulture, " {0} V", ResolutionHelper.ToString(GetBatteryVoltage(), Resolution.ThreeDecimals));
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Gets a value indicating whether the battery level is lower that BatteryVoltageLowLevel.
        /// </summary>
        public static bool IsBatteryVoltageLow
        {
            get
            {
                try
                {
                    // Off Windows CE, the && skips the native read and gives false. A failed read
                    // gives true, so an unreadable battery counts as low. Example: a reading of
                    // 2150 becomes 2.15 V, which is below 2.2, so the result is true.
                    return SystemHelper.IsWinCEDevice && GetBatteryVoltage() < BatteryVoltageLowLevel;
                }
                catch (Exception)
                {
                    return true;
                }
            }
        }

        public static bool IsRealTimeLost
        {
            get
            {
                var rootLocalMachine = Registry.LocalMachine;
                try
                {
                    using (RegistryKey key = rootLocalMachine.OpenSubKey(@"Drivers\BuiltIn\BattStatus\Battery\"))
                    {
                        object value = key.GetValue("FlagUserSoft");
                        // Equals compares against a boxed int 0, so the flag must be stored as a
                        // number. A missing key or value throws, and the catch returns false.
                        return value.Equals(0);
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// get the Mother Board battery state
        /// </summary>
        /// <returns>voltage (V)</returns>
        private static double GetBatteryVoltage()
        {
            Int32 batteryValue = NativeMethods.GetRTCBatteryValue();
            // Dividing by 1000.0 keeps the fraction: 2200 becomes 2.2 V, not 2.
            double volt = batteryValue / 1000.0;
            return volt;
        }
    }
}
