namespace ElriLix.Geneva.WinCE.Tools
{
    /*Add a logger in the same library and namespace as the class that belongs
     * to the category in which the instance of the logger is used for logging.
     * It improves performance and the logger has complete method access for logging.*/

    /// <summary>
    /// Categories to be used when logging.
    /// </summary>
    public static class LoggerCategory
    {
        /// <summary>
        /// Log category 
        /// </summary>
        public const string System = "SYSTEM";
        public const string Run = "RUN";
        public const string Key = "KEY";
        public const string Navigator = "NAV";
        public const string Constructor = "CTOR";
        public const string Measure = "MEAS";
        public const string Modbus = "MODBUS";
        public const string Serialize = "SER";
        public const string Burette = "BURETTE";
        public const string Probe = "PROBE";
        public const string Stirrer = "STIR";
        public const string Pump = "PUMP";
        public const string Motor = "MOTOR";
        public const string View = "VIEW";
        public const string Application = "APP";
        public const string ComGraph = "COMGRAPH";
        public const string RawData = "RAWDATA";
        public const string Database = "DATABASE";
        public const string Network = "NETWORK";
        public const string Sound = "SOUND";
        public const string Debug = "BUGTRACKING";
        public const string Hardware = "HARDWARE";
        public const string Balance = "Balance";
    }
}
