using System.Collections.Generic;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Places the applications on the two lines of the main screen, by titrant.
    /// </summary>
    public interface IApplicationSorter
    {
        /// <summary>Applications of the first line.</summary>
        IList<ToutatisApplication> ApplicationsFirstLine { get; }

        /// <summary>Applications of the second line.</summary>
        IList<ToutatisApplication> ApplicationsSecondLine { get; }

        /// <summary>Titrant of the first line.</summary>
        Titrant TitrantFirstLine { get; }

        /// <summary>Titrant of the second line.</summary>
        Titrant TitrantSecondLine { get; }

        /// <summary>Places all the applications again.</summary>
        SortResult ReloadApplications(IEnumerable<ToutatisApplication> applications);

        /// <summary>Places one more application.</summary>
        SortResult AddApplication(ToutatisApplication application);
    }
}
