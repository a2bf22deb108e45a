namespace ElriLix.Geneva.WinCE.Tools
{
    /// <summary>
    /// Culture with it's selected LCID supported by the Geneva.
    /// </summary>
    public enum CultureLCID
    {
        /// <summary>
        /// English / United States.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "LanguageEnglish")]
        EnglishUnitedStates = 1033,

       /// <summary>
        /// French / France.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "LanguageFrancaise")]
        FrenchFrance = 1036,

        /// <summary>
        /// German / Germany.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "LanguageDeutsch")]
        GermanGermany = 1031,

        /// <summary>
        /// Spanish / Spain(Traditional Sort).
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "LanguageSpanish")]
        SpanishSpainTraditionalSort = 1034,

        /// <summary>
        /// Italian / Italy.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "LanguageItaliano")]
        ItalianItaly = 1040,

        /// <summary>
        /// Chinese / Simplified.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "LanguageChinese")]
        ChineseSimplified = 2052,

        /// <summary>
        /// Japanese / Japan.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "LanguageJapanese")]
        JapaneseJapan = 1041,

        /// <summary>
        /// Portuguese / Brazil.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "LanguagePortuguese")]
        PortugueseBrazil = 1046,

        /// <summary>
        /// Polish / Poland.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "LanguagePolish")]
        PolishPoland = 1045
    }
}
