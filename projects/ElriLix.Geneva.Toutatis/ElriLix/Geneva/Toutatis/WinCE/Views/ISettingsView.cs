/*
 * Settings view whose legacy section can be enabled and shown independently.
 */
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Views {
    public interface ISettingsView : IView {
        bool LegacySettingsEnabled { get; set; }
        bool LegacySettingsVisible { get; set; }
    }
}
