/*
 * Box kinds accepted by ShowPersistentInformationBox; None is value 0, the default.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views {
    public enum PersistentInformationBoxType {
        None,
        Information,
        InformationWithoutSound,
        Warning,
        Question,
        Error
    }
}
