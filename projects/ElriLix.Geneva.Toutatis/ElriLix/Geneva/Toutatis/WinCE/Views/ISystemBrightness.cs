/*
 * Brightness screen that exposes an integer level and an event for level changes.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Views {
    public interface ISystemBrightness : IView{
        string HelpMessage { set; }
        Int32 Brightness { get; set; }
        event EventHandler<BrightnessEventArgs> BrightnessChanged;
    }
}
