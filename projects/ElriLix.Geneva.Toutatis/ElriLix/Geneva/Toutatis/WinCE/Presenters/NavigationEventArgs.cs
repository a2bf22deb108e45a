/*
 * Event data pairing a navigation mode with a target profile, both fixed at construction.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Temp")]
    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(NavigationMode mode, NavigationProfile profile)
        {
            Mode = mode;
            Profile = profile;
        }

        public NavigationMode Mode { get; private set; }
        public NavigationProfile Profile { get; private set; }

        /// <summary>
        /// Formats with the invariant culture, for example "Navigation args: mode=GoTo,
        /// profile=Main". An aliased value such as Back may print under any of its names.
        /// </summary>
        public override String ToString()
        {
            return String.Format(CultureInfo.InvariantCulture, "Navigation args: mode={0}, profile={1}", Mode, Profile);
        }
    }
}
