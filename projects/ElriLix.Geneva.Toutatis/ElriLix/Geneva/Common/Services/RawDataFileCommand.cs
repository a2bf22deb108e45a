namespace ElriLix.Geneva.Common.Services
{
    using System;

    /// <summary>
    ///     Contains the commands used for raw data file.
    /// </summary>
    public static class RawDataFileCommand
    {
        private const string RawDataFilecommandPrefixe = "RawDataCmd-";

        /// <summary>
        ///     Command to create a new log for a new operation.
        /// </summary>
        public const String NewAnalysis = RawDataFilecommandPrefixe + "NewAnalysis";

        /// <summary>
        ///     Command to enable the logger
        /// </summary>
        public const String EnabledTrue = RawDataFilecommandPrefixe + "Enabledtrue";

        /// <summary>
        ///     Command to disable the logger
        /// </summary>
        public const String EnabledFalse = RawDataFilecommandPrefixe + "Enabledfalse";

        /// <summary>
        ///     Command to flush the data into USB
        /// </summary>
        public const String FlushToUsb = RawDataFilecommandPrefixe + "FlushToUsb";

        /// <summary>
        ///     Command with an argument to update the variable part of the name of the log
        /// </summary>
        public const String VariablePartOfName = RawDataFilecommandPrefixe + "VariablePartOfName:{0}";

        /// <summary>
        ///     Command with an argument to update the name of the logno log will be create the infomation will be added to
        ///     the current log
        /// </summary>
        public const String AppFileName = RawDataFilecommandPrefixe + "AppFileName:{0}";

        /// <summary>
        ///     Checks if the command is a command which is used by raw data file.
        /// </summary>
        /// <param name="command"> Command to check </param>
        /// <returns> True if this command is a raw data file command. </returns>
        public static bool IsThisCommandIsARawFileCommand(string command)
        {
            if (string.IsNullOrEmpty(command))
            {
                return false;
            }
            return command.Contains(RawDataFilecommandPrefixe);
        }
    }
}
