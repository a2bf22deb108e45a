using System.Collections.Generic;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Holds global informations that are used by the MaintenanceTaskEditorPresenter
    /// Those are index and table name to help display "dynamically" those information
    /// </summary>
    public class MaintenanceTaskEditorContext
    {
        private readonly string[] _tableNameSections;     // Name of each section (up to 10)
        public int[] TableIndexSections;                  // Number of task in each section (up to 10)
       
        public MaintenanceTaskEditorContext()
        {
            MaintenanceTasks = new List<MaintenanceTask>();
            TableIndexSections = new int[10]; // Max 10 sections
            _tableNameSections = new string[10]; // Max 10 sections
        }

        internal bool Dirty
        {
            get;
            set;
        }

        public int SelectedSection
        {
            get; set;
        }

        public int SelectedItem
        {
            get; set;
        }

        public List<MaintenanceTask> MaintenanceTasks
        {
            get; set;
        }

        public MaintenanceTask SelectedTask
        {
            get; set;
        }

        /// <summary>
        /// Select a maintenance task into a list regardless its section.
        /// </summary>
        public void SelectTask(int section, int item)
        {
            if (section >= 0 && item >= 0)
            {
                SelectedSection = section;
                SelectedItem = item;
            }
            else
            {
                SelectedSection = 0;
                SelectedItem = 0;
            }

            // Compute the index of the item in regard to section
            int index = SelectedItem;
            if (SelectedSection > 0)
            {
                for (int i = SelectedSection - 1; i >= 0; i--)
                {
                    index = index + TableIndexSections[i];
                }
            }
            SelectedTask = MaintenanceTasks[index];
        }

        public void AddNameSection(int index, string name)
        {
            _tableNameSections[index] = name;
        }

        public string CurrentSectionName
        {
            get
            { return _tableNameSections[SelectedSection]; }
        }
    }
}
