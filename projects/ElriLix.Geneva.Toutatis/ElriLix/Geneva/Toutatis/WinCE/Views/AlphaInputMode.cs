/*
 * Character set options for text entry. UppercaseOnly is zero and the default.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public enum AlphaInputMode
    {
        UppercaseOnly,
        LowercaseOnly,
        BothCases,
        Alphanumeric,
        AlphaNumericalAndSymbol,
        TouchKeyBoardOutsideTarget,
        Unicode,
        UpperCaseLatinAlphabet,
        UpperCaseLatinAlphabetExtended
    }
}
