/*
 * Names single pH buffers, each tagged with a label giving its family and value: three
 * color-coded, then seven IUPAC, then three DIN members, numbered 0 to 12 in that order. The seven
 * IUPAC members cover every value in pHBufferSet's four IUPAC sets, here shown to three decimals.
 * For example, IUPAC6 shows 6.865 where the set labels show 6.86. The number in each name is the
 * integer part of its value, so IUPAC10 is 10.012.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum pHBufferType
    {
        [EnumLocalization(EnumLocalizationType.Description, "Color-coded 4.01")]
        ColorCoded4,
        [EnumLocalization(EnumLocalizationType.Description, "Color-coded 7.00")]
        ColorCoded7,
        [EnumLocalization(EnumLocalizationType.Description, "Color-coded 10.01")]
        ColorCoded10,
        [EnumLocalization(EnumLocalizationType.Description, "IUPAC 1.679")]
        IUPAC1,
        [EnumLocalization(EnumLocalizationType.Description, "IUPAC 4.005")]
        IUPAC4,
        [EnumLocalization(EnumLocalizationType.Description, "IUPAC 6.865")]
        IUPAC6,
        [EnumLocalization(EnumLocalizationType.Description, "IUPAC 7.000")]
        IUPAC7,
        [EnumLocalization(EnumLocalizationType.Description, "IUPAC 9.180")]
        IUPAC9,
        [EnumLocalization(EnumLocalizationType.Description, "IUPAC 10.012")]
        IUPAC10,
        [EnumLocalization(EnumLocalizationType.Description, "IUPAC 12.454")]
        IUPAC12,
        [EnumLocalization(EnumLocalizationType.Description, "DIN 1.09")]
        DIN1,
        [EnumLocalization(EnumLocalizationType.Description, "DIN 4.65")]
        DIN4,
        [EnumLocalization(EnumLocalizationType.Description, "DIN 9.23")]
        DIN9
    }
}
