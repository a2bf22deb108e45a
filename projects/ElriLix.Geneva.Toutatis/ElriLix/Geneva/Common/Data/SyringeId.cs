/*
 * Identifies syringe One or Two, or Undefined. Its labels are resource names rather than literal
 * text. Undefined is 2, so a default SyringeId is One.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum SyringeId
    {
        [EnumLocalization(EnumLocalizationType.ResourceName, "Syringe_One")]
        One,
        [EnumLocalization(EnumLocalizationType.ResourceName, "Syringe_Two")]
        Two,
        [EnumLocalization(EnumLocalizationType.ResourceName, "Syringe_Undefined")]
        Undefined
    }
}
