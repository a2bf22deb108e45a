/*
 * Keeps a process-wide list of navigation requests. Each entry holds its mode, profile, the id of
 * the presenter handling it and an analysis state. One lock guards every read and write of the
 * list. Add records a request unless a matching entry already exists. Update then stamps a
 * presenter id on entries with a given mode and profile, and Remove drops every entry with a given
 * presenter id. IsPending reports whether any entry carries a given analysis state. Entries from
 * the mode overload of Add always carry AnalysisState.None.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    internal static class NavigationRequestMonitor
    {
        private class NavigationInformation
        {
            #region Constructors (1) 

            public NavigationInformation()
            {
                // An entry keeps the Unknown id until Update stamps it, so
                // Remove(PresentableId.Unknown) drops every entry not yet stamped.
                PresenterId = PresentableId.Unknown;
            }

            #endregion Constructors 

            #region Methods (1) 

            // Public Methods (1) 

            public override string ToString()
            {
                return string.Format(CultureInfo.InvariantCulture,"Nav watch: nav.={0}.{1}, presenter={2}, analysis={3}", NavigationMode,
                                     NavigationProfile, PresenterId, AnalysisState);
            }

            #endregion Methods 

            #region Fields (4) 

            public AnalysisState AnalysisState;
            public NavigationMode NavigationMode;
            public NavigationProfile NavigationProfile;
            public PresentableId PresenterId;

            #endregion Fields 
        }

        /// <summary>
        /// Shared static list; every method reads or changes it only while holding Lock.
        /// </summary>
        private static readonly List<NavigationInformation> Navigations = new List<NavigationInformation>();
        private static readonly object Lock = new object();

        public static void Add(NavigationProfile profile, AnalysisState state)
        {
            lock (Lock)
            {
                // The duplicate test compares only the profile. An automatic request is skipped
                // when any entry, of any mode, already has that profile.
                if (Navigations.Any(watch => watch.NavigationProfile == profile))
                {
                    return;
                }

                Navigations.Add(new NavigationInformation
                {
                    NavigationMode = NavigationMode.Automatic,
                    NavigationProfile = profile,
                    AnalysisState = state
                });
            }
        }

        public static void Add(NavigationMode mode, NavigationProfile profile)
        {
            lock (Lock)
            {
                // Here both profile and mode must match for the request to count as a duplicate.
                if (Navigations.Any(watch => watch.NavigationProfile == profile &&
                                             watch.NavigationMode == mode))
                {
                    return;
                }

                Navigations.Add(new NavigationInformation
                {
                    NavigationMode = mode,
                    NavigationProfile = profile,
                    AnalysisState = AnalysisState.None
                });
            }
        }

        public static void Remove(PresentableId id)
        {
            lock (Lock)
            {
                Navigations.RemoveAll(watch => watch.PresenterId == id);
            }
        }

        public static void Update(NavigationMode mode, NavigationProfile profile, PresentableId id)
        {
            lock (Lock)
            {
                // Where is lazy, but it is enumerated inside the lock. Every matching entry
                // receives the id, and no match leaves the list unchanged.
                var entries = Navigations.Where(watch => watch.NavigationProfile == profile &&
                                                         watch.NavigationMode == mode);

                foreach (var entry in entries)
                {
                    entry.PresenterId = id;
                }
            }
        }

        public static bool IsPending(AnalysisState state)
        {
            lock (Lock)
            {
                // An empty list returns false.
                return Navigations.Any(watch => watch.AnalysisState == state);
            }
        }
    }
}
