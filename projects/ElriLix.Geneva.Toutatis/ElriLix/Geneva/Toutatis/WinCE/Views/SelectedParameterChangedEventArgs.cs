/*
 * Event data holding a section index and an item index. The constructor takes the section first,
 * and both stay settable afterward.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public class SelectedParameterChangedEventArgs : EventArgs
    {
        public SelectedParameterChangedEventArgs(int sectionIndex, int itemIndex)
        {
            SelectedSectionIndex = sectionIndex;
            SelectedItemIndex = itemIndex;
        }

        public int SelectedItemIndex { get; set; }
        public int SelectedSectionIndex { get; set; }
    }
}
