using System;

namespace ElriLix.Geneva.WinCE.Tools
{
    /// <summary>
    /// Type of localization used for enum.
    /// </summary>
    public enum EnumLocalizationType
    {
        /// <summary>
        /// <see cref="Geneva.Resources.Strings"/> resource manager.
        /// </summary>
        ResourceName,

        /// <summary>
        /// Geneva.Resources.Strings resource manager, uses the value at
        /// index - defined in AppResManager class.
        /// </summary>
        Description
    }
}
