/*
 * Property editor view built from sections and items, which are addressed by an integer section
 * and item index. SelectItem takes that same pair and SelectedParameterChanged reports it.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface IApplicationEditorView : IView
    {
        String Description { get; set; }

        int AddSection(String name, TypeOfPropertyGroup type);

        void AddItem(int sectionIndex, String name, String value, String unit, bool editable);

        void ClearProperties();

        event EventHandler<SelectedParameterChangedEventArgs> SelectedParameterChanged;
        void SelectItem(int sectionIndex, int itemIndex);
    }
}
