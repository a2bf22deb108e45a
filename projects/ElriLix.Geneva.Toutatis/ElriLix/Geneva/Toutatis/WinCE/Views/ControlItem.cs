/*
 * Describes one selectable entry that leads to a navigation profile, with an index and an enabled
 * flag.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public class ControlItem
    {
        /// <summary>
        /// Chains to the two-argument form with index -1, which in turn makes the item enabled.
        /// </summary>
        public ControlItem(NavigationProfile profile)
            : this(profile, -1)
        {

        }

        [SuppressMessage("Microsoft.Performance", "CA1801:AvoidUnusedParameters", Justification = "Temp")]
        public ControlItem(NavigationProfile profile, int index)
            : this(profile, index, true)
        {
        }

        /// <summary>
        /// Every constructor ends here. Index can only be set now, while Profile, Enabled and
        /// Description stay writable. Description starts null.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1801:AvoidUnusedParameters", Justification = "Temp")]
        public ControlItem(NavigationProfile profile, int index, bool isEnable)
        {
            Profile = profile;
            Index = index;
            Enabled = isEnable;
        }

        public NavigationProfile Profile { get; set; }
        public int Index { get; private set; }
        public bool Enabled { get; set; }
        public String Description { get; set; }

        /// <summary>
        /// Shows only the profile and index, for example "ControlItem: profile=Main, index=-1".
        /// </summary>
        public override String ToString()
        {
            return String.Format(CultureInfo.InvariantCulture, "ControlItem: profile={0}, index={1}", Profile, Index);
        }
    }
}
