using System;
using System.Collections.Generic;
using System.Globalization;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Generic class used to store a list of properties as a group. Derives from List&lt;EditableProperty>
    /// </summary>
    public class PropertiesGroup : List<EditableProperty>
    {

        /// <summary>
        /// Gets or sets the group name (used as the subtitle in the presentation)
        /// </summary>
        public string Name { get; set; }


        /// <summary>
        /// Gets or sets the type of property group for presentation purposes
        /// </summary>
        public Views.TypeOfPropertyGroup Type { get; set; }


        /// <summary>
        /// Returns the string that represents this instance
        /// </summary>
        /// <returns>String representation</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "PropertGroup: {0}, {1} properties", this.Name, this.Count);
        }

    }
}
