/*
 * Declares the P/Invoke entry points into ToutatisWrapper.dll for valves, pumps, stepper motor,
 * stirrer, power, backlight, OS version and RTC battery, plus the CoreDLL event functions used to
 * watch for shutdown. The driver classes call these directly and add only enum conversion, logging
 * or exception handling. Enums cross as their int values, so their numbering must match the native
 * side. Bool results are marshalled as one byte where U1 is given and as the default four-byte
 * BOOL elsewhere, and each form has to agree with its native export.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Native methods.
    /// </summary>
    public class NativeMethods
    {
        /// <summary>
        /// PowerOffManagement compares the WaitForSingleObject result against this value, and its
        /// polling loop continues only while this value comes back.
        /// </summary>
        internal const int WaitTimeout = 0x00000102; // returned on software and hardware timeout

        #region  ElectrovalveDriver

        /// <summary>
        /// Location and position cross as the int values of LocationIdentifier and
        /// PositionIdentifier. Nothing is returned, so a failed switch is not visible here.
        /// </summary>
        [DllImport("ToutatisWrapper.dll", EntryPoint = "SetElectrovalve")]
        internal static extern void SetElectrovalve(LocationIdentifier location, PositionIdentifier position);

        #endregion

        #region PumpDriver

        /// <summary>
        /// Drive pump.
        /// </summary>
        /// <param name="identifier">pump number.</param>
        /// <param name="activate">true to activate, false to desactivate.</param>
        /// <returns>true if pump is driven, false otherwise.</returns>
        [DllImport("ToutatisWrapper.dll", EntryPoint = "Drive")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool Drive(PumpIdentifier identifier, [MarshalAs(UnmanagedType.U1)]bool activate);

        #endregion

        #region  StepperMotorDriver

        /// <summary>
        /// Open the motor driver.
        /// </summary>
        /// <returns>true if the driver has been opened, false otherwise.</returns>
        [DllImport("ToutatisWrapper.dll", EntryPoint = "OpenMotorDriver")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool OpenMotorDriver();

        /// <summary>
        /// Close the motor driver.
        /// </summary>
        [DllImport("ToutatisWrapper.dll", EntryPoint = "CloseMotorDriver")]
        internal static extern void CloseMotorDriver();

        /// <summary>
        /// Send a command to the motor driver.
        /// </summary>
        /// <param name="command">command.</param>
        /// <param name="arg">argument of the command.</param>
        /// <param name="answer">answer of the driver.</param>
        /// <returns>true if the command reached the driver.</returns>
        [DllImport("ToutatisWrapper.dll", EntryPoint = "SendCommandToMotor")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool SendCommandToMotor(byte command, int arg, out int answer);

        #endregion

        #region StirrerDriver
        /// <summary>
        /// No range check is made here; the value goes through as given.
        /// </summary>
        [DllImport("ToutatisWrapper.dll", EntryPoint = "SetStirrerSpeed")]
        internal static extern void SetStirrerSpeed(int stirrerSpeedPercent);

        /// <summary>
        /// Takes the native StirrerChoiceIdentifier that StirrerDriver gets from Converter.
        /// </summary>
        [DllImport("ToutatisWrapper.dll", EntryPoint = "SetStirrerType")]
        internal static extern void SetStirrerType(StirrerChoiceIdentifier stirrerChoice);

        /// <summary>
        /// A native value outside the three defined members still comes back as an undefined
        /// StirrerChoiceIdentifier, since C# does not range-check enums.
        /// </summary>
        [DllImport("ToutatisWrapper.dll", EntryPoint = "GetStirrerType")]
        internal static extern StirrerChoiceIdentifier GetStirrerType();

        /// <summary>
        /// Returned as a raw int with no scaling applied here.
        /// </summary>
        [DllImport("ToutatisWrapper.dll", EntryPoint = "GetStirrerCEF")]
        internal static extern int GetStirrerCEF();
        #endregion

        #region PowerOffManagement
        /// <summary>
        /// Restart the device.
        /// </summary>
        [DllImport("ToutatisWrapper.dll", EntryPoint = "RestartDevice")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool RestartDevice();

        #endregion

        #region ShutDown
        /// <summary>
        /// Takes and returns nothing; PowerOffManagement.SendShutdownCommand is its caller.
        /// </summary>
        [DllImport("ToutatisWrapper.dll", EntryPoint = "ShutDown")]
        internal static extern void ShutDown();
        #endregion

        #region Backlight
        /// <summary>
        /// Unlike the U1-marshalled methods, this bool uses the default four-byte BOOL marshalling,
        /// and Brightness discards the result.
        /// </summary>
        [DllImport("ToutatisWrapper.dll", EntryPoint = "SetBacklight")]
        internal static extern bool SetBacklight(int backlightLevelPercent);

        /// <summary>
        /// Brightness returns this value unchanged.
        /// </summary>
        [DllImport("ToutatisWrapper.dll", EntryPoint = "GetBacklight")]
        internal static extern int GetBacklight();

        /// <summary>
        /// Both the argument and the result use the default four-byte BOOL marshalling, not the
        /// single byte used by the pump and motor exports.
        /// </summary>
        [DllImport("ToutatisWrapper.dll", EntryPoint = "BacklightONOFF")]
        internal static extern bool BacklightONOFF(bool on);
        #endregion

        #region MotherBoardInformation
        /// <summary>
        /// read OS version from RAM.
        /// </summary>
        /// <param name="osVersion">OS version read.</param>
        /// <returns>true if OS version has been read, false otherwise.</returns>
        [DllImport("ToutatisWrapper.dll", EntryPoint = "ReadOSVersion")]
        internal static extern bool ReadOSVersion(byte[] osVersion);
        #endregion

        #region BatteryVoltageDriver
        /// <summary>
        /// read battery value from RTC.
        /// </summary>
        /// <returns> voltage * 1000 (V* 1000).</returns>
        [DllImport("ToutatisWrapper.dll", EntryPoint = "GetRTCBatteryValue")]
        internal static extern Int32 GetRTCBatteryValue();
        #endregion

        #region Event

        /// <summary>
        /// Creates or opens a named or unnamed event object.
        /// By setting bInheritHandle to TRUE, the chils process inherit it.
        /// </summary>
        /// <param name="alwaysNull0">Ignored; set to NULL.</param>
        /// <param name="manualReset">If TRUE, manual reset; if FALSE autom. reset.</param>
        /// <param name="bInitialState">If TRUE, the initial state is signaled.</param>
        /// <param name="name">Points to a null-terminated string.</param>
        /// <returns>non-null on success; NULL on error; To get extended error informations, call GetLastError (MSC_EXT_GetLastError).</returns>
        [DllImport("CoreDLL", SetLastError = true)]
        private static extern IntPtr CreateEvent(IntPtr alwaysNull0, [In][MarshalAs(UnmanagedType.Bool)] bool manualReset, [In][MarshalAs(UnmanagedType.Bool)] bool bInitialState, [In][MarshalAs(UnmanagedType.BStr)] string name);

        /// <summary>
        /// Waits until the speciefied Object is in the signaled state.
        /// </summary>
        /// <param name="hEvent">Handle to the object.</param>
        /// <param name="timeout">Time out interval in miliseconds. If 0, the function return immediatly (specifying 0 for this parameter has no impact on the function result). If INFINITE, the time out interval is never elapsed.</param>
        /// <returns>WAIT_TIMEOUT if time out; WAIT_FAILED; Otherwise, the aignaled object state.</returns>
        [DllImport("CoreDLL", SetLastError = true)]
        internal static extern int WaitForSingleObject(IntPtr hEvent, int timeout);

        /// <summary>
        /// Creates or opens a named or unnamed event object.
        /// By setting bInheritHandle to TRUE, the chils process inherit it.
        /// </summary>
        /// <param name="manualReset">If TRUE, manual reset; if FALSE autom. reset.</param>
        /// <param name="bInitialState">If TRUE, the initial state is signaled.</param>
        /// <param name="name">Points to a null-terminated string.</param>
        /// <returns>IntPtr event handle</returns>
        internal static IntPtr CreateEvent(bool manualReset, bool bInitialState, string name)
        {
            // IntPtr.Zero fills the security-attributes slot. When a name is given, Win32
            // CreateEvent opens the existing event of that name if one exists, so another
            // component can signal the same object.
            IntPtr result = CreateEvent(IntPtr.Zero, manualReset, bInitialState, name);

            // A zero handle is the failure value. It is turned into a NativeHardwareException so
            // callers never go on to wait on an invalid handle.
            if (result == IntPtr.Zero)
            {
                throw new NativeHardwareException("Error CreateEvent");
            }

            return result;
        }
        #endregion
    }
}
