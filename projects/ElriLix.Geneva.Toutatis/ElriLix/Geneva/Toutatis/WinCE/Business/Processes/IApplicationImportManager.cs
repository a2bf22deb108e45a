using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Imports applications from a USB flash drive.
    /// </summary>
    public interface IApplicationImportManager
    {
        /// <summary>Applications found on the flash drive, with their state.</summary>
        IList<LoadableApplication> LoadableApplications { get; }

        /// <summary>Reads the applications of the flash drive; false when they could not be read.</summary>
        bool UpdateLoadableApplicationsFromUsbFlashDrive();

        /// <summary>Loads the applications chosen by the user.</summary>
        Messages LoadApplications();
    }
}
