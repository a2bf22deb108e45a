using System;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    #region ApplicationEditorContext

    /// <summary>
    /// Application editor context, holds the current application for the application editor (including its scale factors)
    /// Also holds the indexes for the properties view (selected section and selected item inside it)
    /// </summary>
    public class ApplicationEditorContext
    {
        /// <summary>
        /// Internal variable holding the current application, will be used by the editor
        /// </summary>
        private ToutatisApplication _currentApplication;

        /// <summary>
        /// Gets or sets the application currently being edited
        /// </summary>
        public ToutatisApplication CurrentApplication
        {
            get
            {
                return this._currentApplication;
            }

            set
            {
                if (!value.Equals(this._currentApplication))
                {
                    this.CurrentProperty = null;
                    this.SelectedItem = 0;
                    this.SelectedSection = 0;
                }

                this._currentApplication = value;
                this.Dirty = false;               // The CurrentApplication was removed and therefore the editor does not have Dirty changes until one of them is done
                this.ModifiedStatus = false;      // The CurrentApplication was removed and therefore the editor does not have ModifiedStatus changes until one of them is done
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the display expert mode warning message
        /// </summary>
        public bool DisplayExpertWarningMessage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether gets or sets a value indicating whether the application was modified
        /// </summary>
        internal bool Dirty { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether the ModifiedStatus is dirty
        /// </summary>
        internal bool ModifiedStatus { get; set; }

        /// <summary>
        /// Gets or sets the current property to be edited
        /// </summary>
        public EditableProperty CurrentProperty { get; set; }

        /// <summary>
        /// Gets or sets the selected section (index) inside the current application
        /// </summary>
        public int SelectedSection { get; set; }

        /// <summary>
        /// Gets or sets the selected item (index) inside the selected section
        /// </summary>
        public int SelectedItem { get; set; }
    }
    #endregion
}
