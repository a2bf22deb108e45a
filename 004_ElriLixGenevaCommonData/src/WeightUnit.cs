using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum WeightUnit
    {
        [EnumLocalization(EnumLocalizationType.NotLocalized, "kg")]
        kg,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "g")]
        g,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mg")]
        mg,
    }
}
