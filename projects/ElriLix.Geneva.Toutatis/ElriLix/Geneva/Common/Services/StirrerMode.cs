namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// The different stirring modes.
    /// Each stirring mode is corresponding to a different type of motorisation.
    /// </summary>
    public enum StirrerMode
    {
        /// <summary>
        /// The Instrument auto detect which stirrer is plugged in.
        /// </summary>
        AutoDetection,

        /// <summary>
        /// The Instrument drives a magnetic stirrer.
        /// </summary>
        MagneticStirrer,

        /// <summary>
        /// The Instrument drives a propeller stirrer.
        /// </summary>
        Propeller
    }
}
