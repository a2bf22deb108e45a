/*
 * Result codes returned by IPrinterTool operations, a general error enum, and integer constants
 * that repeat some of those codes. The status enums reuse a number wherever a meaning matches,
 * such as Success 0 and ErrorTimeout 1460. A raw int can therefore be cast to any of them or
 * compared with the constants.
 */
namespace ElriLix.Geneva.Toutatis.Printer.Tools
{
    /// <summary>
    /// These values run in order from 0 and are separate from the status enums below. For example,
    /// InvalidPortName is 1 while ConnectionStatus.ErrorInvalidName is 123, so casting one to the
    /// other does not keep the meaning.
    /// </summary>
    public enum ErrorCode
    {
        None = 0,
        InvalidPortName = 1,
        PrintContentIsEmpty = 2,
        PrinterContentSizeOutOfRange = 3,
        DataFileSizeOutOfRange = 4,
        PrinterPortNotOpen = 5,
        DeviceNotConnected = 6,
        AccessDenied = 7,
        SharingViolation = 8,
        TimedOut = 9,
        PrinterInitializationFailed = 10
    }


    public enum PrinterGetStatus
    {
        Success = 0,
        ErrorInvalidFunction = 1,
        PrinterError = 2,
        /// <summary>
        /// 1167 matches GetStatusErrorDeviceNotConnected below.
        /// </summary>
        ErrorDeviceNotConnected = 1167
    }


    public enum DisconnectionStatus
    {
        Success = 0,
        ErrorInvalidFunction = 1,
        ErrorAccessDenied = 5,
    }


    public enum ConnectionStatus
    {
        Success = 0,
        ErrorAccessDenied = 5,
        ErrorSharingViolation = 32,
        ErrorInvalidName = 123,
        ErrorTimeout = 1460,
    }


    public enum AbortStatus
    {
        Success = 0,
        ErrorInvalidFunction = 1,
        ErrorTimeout = 1460,
    }


    public enum PrinterSendDataStatus
    {
        Success = 0,
        ErrorInvalidFunction = 1,
        ErrorFileNotFound = 2,
        ErrorOutOfMemory = 14,
        ErrorInvalidParameter = 87,
        ErrorTimeout = 1460
    }


    /// <summary>
    /// Plain int constants grouped by the enum they sit beside. ConnectErrorDeviceNotConnected 1167
    /// has no ConnectionStatus member, so casting it gives an unnamed enum value.
    /// </summary>
    public static class PrinterMessageConstants
    {
        // ConnectionStatus
        public const int ConnectErrorSuccess = 0;
        public const int ConnectErrorAccessDenied = 5;
        public const int ConnectErrorSharingViolation = 32;
        public const int ConnectErrorInvalidName = 123;
        public const int ConnectErrorDeviceNotConnected = 1167;
        public const int ConnectErrorTimeout = 1467;
        // DisconnectionStatus
        public const int DisconnectErrorSuccess = 0;
        public const int DisconnectErrorInvalidFunction = 1;
        public const int DisconnectErrorAccessDenied = 5;
        // PrinterGetStatus
        public const int GetStatusErrorSuccess = 0;
        public const int GetStatusErrorInvalidFunction = 1;
        public const int GetStatusErrorDeviceNotConnected = 1167;
    }
}
