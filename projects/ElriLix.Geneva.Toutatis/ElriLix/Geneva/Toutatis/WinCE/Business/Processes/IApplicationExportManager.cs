using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Exports applications to a USB flash drive.
    /// </summary>
    public interface IApplicationExportManager
    {
        /// <summary>Reads again the applications on the flash drive.</summary>
        void RefreshApplicationsFromHardDisk();

        /// <summary>Whether exporting this application overwrites one on the flash drive.</summary>
        bool NeedsConfirmation(ToutatisApplication application);

        /// <summary>Exports the applications.</summary>
        Messages Export(IEnumerable<ToutatisApplication> applications);
    }
}
