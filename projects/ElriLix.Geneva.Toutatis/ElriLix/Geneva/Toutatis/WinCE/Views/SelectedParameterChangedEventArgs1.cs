/*
 * Has the same fields and constructor order as SelectedParameterChangedEventArgs but is a distinct
 * type, so a handler for one cannot receive the other.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public class SelectedParameterChangedEventArgs1 : EventArgs
    {
        public SelectedParameterChangedEventArgs1(int sectionIndex, int itemIndex)
        {
            SelectedSectionIndex = sectionIndex;
            SelectedItemIndex = itemIndex;
        }

        public int SelectedItemIndex { get; set; }
        public int SelectedSectionIndex { get; set; }
    }
}
