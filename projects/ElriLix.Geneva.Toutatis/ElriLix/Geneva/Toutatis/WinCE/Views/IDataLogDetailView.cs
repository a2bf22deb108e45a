/*
 * Shows one data log entry as a single write-only Detail string.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface IDataLogDetailView : IView
    {
        String Detail { set; }
    }
}
