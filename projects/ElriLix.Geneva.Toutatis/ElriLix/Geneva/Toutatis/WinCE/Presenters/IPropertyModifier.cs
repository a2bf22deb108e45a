using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Interface used by the UISettingsPropertyEditor to register to the modification event of the different property that are edited
    /// </summary>
    public interface IPropertyModifier
    {
        #region Properties

        /// <summary>
        /// Gets the description
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets the name
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets the text value
        /// </summary>
        string TextValue { get; set; }
    
        /// <summary>
        /// Gets the units
        /// </summary>
        string Unit { get; set; }

        /// <summary>
        /// Gets the getter if the property is read only
        /// </summary>
        bool IsReadOnly { get; }

        /// <summary>
        /// Gets the getter if the application is modified
        /// </summary>
        bool IsApplicationModified { get; }

        #endregion
    }
}
