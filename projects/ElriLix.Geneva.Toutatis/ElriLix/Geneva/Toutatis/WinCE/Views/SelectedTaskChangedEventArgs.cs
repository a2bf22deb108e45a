/*
 * Event data holding a section index and an item index, passed section first and both settable
 * after construction.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public class SelectedTaskChangedEventArgs : EventArgs
    {
        public SelectedTaskChangedEventArgs(int sectionIndex, int itemIndex)
        {
            SelectedSectionIndex = sectionIndex;
            SelectedItemIndex = itemIndex;
        }

        public int SelectedItemIndex { get; set; }
        public int SelectedSectionIndex { get; set; }
    }
}
