using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum SyringeId
    {
        [EnumLocalization(EnumLocalizationType.Localized, "Syringe_One")]
        One,
        [EnumLocalization(EnumLocalizationType.Localized, "Syringe_Two")]
        Two,
        [EnumLocalization(EnumLocalizationType.Localized, "Syringe_Undefined")]
        Undefined
    }
}
