/*
 * License entry screen: address and version are shown, two messages are set, and the license typed
 * into a spin button is read back.
 */
using System;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface ISyringeTestLicense : IView
    {
        string MacAddress { set; }
        string Version { set; }
        string License { get; set; }
        string DisplayMessage1 { set; }
        string DisplayMessage2 { set; }

        void SpinButtonInFocus();
        string SpinButtonValue { get; set; }
    }
}
