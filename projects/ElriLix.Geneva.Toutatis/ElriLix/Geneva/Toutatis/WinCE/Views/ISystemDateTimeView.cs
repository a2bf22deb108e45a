/*
 * Date and time screen whose single added member returns the current DateTime.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Views {
    public interface ISystemDateTimeView : IView {
        DateTime CurrentDateTime { get; }
    }
}
