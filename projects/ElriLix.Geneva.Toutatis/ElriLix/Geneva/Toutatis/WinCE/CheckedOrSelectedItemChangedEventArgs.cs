/*
 * Wraps a single integer item position as event arguments for handlers.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE
{
    public class CheckedOrSelectedItemChangedEventArgs : EventArgs
    {
        public CheckedOrSelectedItemChangedEventArgs(int index)
        {
            Index = index;
        }

        /// <summary>
        /// Set only by the constructor and never range-checked, so any int passes through.
        /// </summary>
        public int Index { get; private set; }
    }
}
