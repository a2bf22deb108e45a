using System;

namespace ElriLix.Geneva.WinCE.Tools
{
    /// <summary>
    /// Localization of an enumeration member: a plain description or the name of a resource string.
    /// Read by <see cref="EnumHelper.GetDescription"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class EnumLocalizationAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EnumLocalizationAttribute"/> class.
        /// </summary>
        /// <param name="localizationType">How <paramref name="value"/> is read.</param>
        /// <param name="value">The description, or the name of the resource string.</param>
        public EnumLocalizationAttribute(EnumLocalizationType localizationType, string value)
        {
            LocalizationType = localizationType;
            Value = value;
        }

        /// <summary>
        /// Gets how <see cref="Value"/> is read.
        /// </summary>
        public EnumLocalizationType LocalizationType { get; private set; }

        /// <summary>
        /// Gets the description, or the name of the resource string.
        /// </summary>
        public string Value { get; private set; }
    }
}
