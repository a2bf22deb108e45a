/*
 * Check-box list built by AddChoice with integer ids. The checked choices come back as an integer
 * list, and separate events report check changes and selection changes.
 */
using System;
using System.Collections.Generic;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface ICheckBoxSelectionView : ISelectionView
    {
        void AddChoice(int choiceId, String choice, ChoiceAppearence appearance, bool checkedValue);

        IList<int> ChoicesSelected { get; }

        ButtonState ActionButtonState { set; }
        bool ActionButtonStatePersistant { set; }
        int SelectedIndex { get; set; }

        event EventHandler<CheckedOrSelectedItemChangedEventArgs> CheckedChanged;

        event EventHandler<CheckedOrSelectedItemChangedEventArgs> SelectedItemChanged;
    }
}
