namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Structure defining the current editor context
    /// </summary>
    public class SyringeConfigurationEditorContext
    {
        #region PUBLIC PROPERTIES

        /// <summary>
        /// Gets or sets the current expert warning message displaying state
        /// </summary>
        public bool DisplayExpertWarningMessage { get; set; }

        /// <summary>
        /// Gets or sets the Dirty flag. Indicating that the user has tentionned to modify a field.
        /// The modification is becoming real only when the user has exited the section and select "Modify".
        /// </summary>
        internal bool Dirty { get; set; }

        /// <summary>
        /// Gets or sets the dirty flag that indicates if at least one changed property
        /// was a marked as application modified
        /// </summary>
        internal bool ModifiedStatus { get; set; }

        /// <summary>
        /// Gets or sets the current property being edited
        /// </summary>
        public EditableProperty CurrentProperty { get; set; }

        /// <summary>
        /// Gets or sets the current section selected
        /// </summary>
        public int SelectedSection { get; set; }

        /// <summary>
        /// Gets or sets the current item selected
        /// </summary>
        public int SelectedItem { get; set; }

        #endregion
    }
}
