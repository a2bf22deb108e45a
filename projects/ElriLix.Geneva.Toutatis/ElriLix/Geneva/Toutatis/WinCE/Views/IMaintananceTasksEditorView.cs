/*
 * Maintenance task editor contract. AddSection returns an index that later AddItem and SelectItem
 * calls use to address items; ClearProperties empties the editor, and SelectedTaskChanged reports
 * selection changes.
 */
using System;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Views {
    /// <summary>
    /// Category attached to each section. None is declared first, so it is value 0, the default.
    /// </summary>
    public enum TypeOfTaskGroup {
        None,
        Syringe1,
        Syringe2,
        Pump1,
        Pump2,
        PumpExternal,
        Bottles,
        Probe,
        Kf,
        Burette,
        Burette2,
        Chemical,
        Flush,
        InputLevel,
        InputLevelWithPooling,
        Isolate,
        KFAccessory,
        Mtc695Probe,
        PeristalticPump,
        Physical,
        Replace
    }

    public interface IMaintananceTasksEditorView : IView {
        event EventHandler<SelectedTaskChangedEventArgs> SelectedTaskChanged;

        string Description { get; set; }
        bool DescriptionVisible { get; set; }

        int AddSection( string name, TypeOfTaskGroup type );
        void AddItem( int sectionIndex, string name, string value, string unit, bool editable );
        void ClearProperties();
        void SelectItem( int sectionIndex, int itemIndex );
    }
}
