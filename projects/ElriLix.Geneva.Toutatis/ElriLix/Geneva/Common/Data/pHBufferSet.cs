/*
 * Names sets of pH buffers, each label listing the buffer values in the set. The four IUPAC sets
 * share 1.68, 4.01 and 12.45. They differ only in two choices, 6.86 or 7.00 and 9.18 or 10.01,
 * which the Six/Seven and Nine/Ten parts of their names encode. Colored is 0, so it is the default
 * set.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum pHBufferSet
    {
        [EnumLocalization(EnumLocalizationType.Description, "Color-coded 4.01, 7.00, 10.01")]
        Colored,        // 4.01, 7.00, 10.01
        [EnumLocalization(EnumLocalizationType.Description, "DIN 1.09, 4.65, 9.23")]
        DIN,            // 1.09, 4.65, 9.23
        [EnumLocalization(EnumLocalizationType.Description, "IUPAC 1.68, 4.01, 6.86, 10.01, 12.45")]
        IUPACSixTen,    // 1.68, 4.01, 6.86, 10.01, 12.45
        [EnumLocalization(EnumLocalizationType.Description, "IUPAC 1.68, 4.01, 6.86, 9.18, 12.45")]
        IUPACSixNine,   // 1.68, 4.01, 6.86, 9.18, 12.45
        [EnumLocalization(EnumLocalizationType.Description, "IUPAC 1.68, 4.01, 7.00, 9.18, 12.45")]
        IUPACSevenNine, // 1.68, 4.01, 7.00, 9.18, 12.45
        [EnumLocalization(EnumLocalizationType.Description, "IUPAC 1.68, 4.01, 7.00, 10.01, 12.45")]
        IUPACSevenTen,  // 1.68, 4.01, 7.00, 10.01, 12.45
    }
}
