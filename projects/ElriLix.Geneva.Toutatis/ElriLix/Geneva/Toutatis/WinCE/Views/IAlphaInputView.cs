/*
 * Text entry view. The mode and length limit are write-only, and Value can be read back.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface IAlphaInputView : IInputView
    {
        AlphaInputMode InputMode { set; }
        String Value { get; set; }
        int MaximumNumberOfCharacter { set; }
    }
}
