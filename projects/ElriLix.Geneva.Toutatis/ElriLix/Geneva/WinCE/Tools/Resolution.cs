namespace ElriLix.Geneva.WinCE.Tools
{
    /// <summary>
    /// Resolution.
    /// </summary>
    public enum Resolution
    {
        /// <summary>
        /// Integer resolution.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Description, "integer")]
        Integer = 0,

        /// <summary>
        /// 1 decimal resolution.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Description, "1 decimal")]
        OneDecimal = 1,

        /// <summary>
        /// 2 decimal resolution.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Description, "2 decimals")]
        TwoDecimals = 2,

        /// <summary>
        /// 3 decimal resolution.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Description, "3 decimals")]
        ThreeDecimals = 3,

        /// <summary>
        /// 4 decimal resolution.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Description, "4 decimals")]
        FourDecimals = 4,

        /// <summary>
        /// 5 decimal resolution.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Description, "5 decimals")]
        FiveDecimals = 5,

        /// <summary>
        /// 6 decimal resolution.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Description, "6 decimals")]
        SixDecimals = 6,

        /// <summary>
        /// Max resolution.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Description, "maximum")]
        TooManyDecimals = 7
    }
}
