namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    using  ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Type of a titration solution.
    /// </summary>
    public enum SolutionType
    {
        /// <summary>
        /// Solution is a sample.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "SolutionType_Sample")]
        Sample,

        /// <summary>
        /// Solution is a standard.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "SolutionType_Standard1")]
        Standard1,

        /// <summary>
        /// Solution is a second standard.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "SolutionType_Standard2")]
        Standard2
    }
}
