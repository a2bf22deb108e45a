/*
 * Carries the text shown before and after a choice-list selection changes; both values are fixed
 * at construction and read-only afterwards.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    public class ChoiceListEventArgs : EventArgs
    {
        public string PreviousText { get; private set; }
        public string PresentText { get; private set; }

        public ChoiceListEventArgs(string previousText, string presentText)
        {
            PresentText = presentText;
            PreviousText = previousText;
        }
    }
}
