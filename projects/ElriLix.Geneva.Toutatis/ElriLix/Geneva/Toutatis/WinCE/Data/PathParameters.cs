using System.IO;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Path parameters.
    /// </summary> 
    public static class PathParameters
    {
        /// <summary>
        /// The name of the database file.
        /// </summary>
        public const string ToutatisDatabaseFileName = "ToutatisDatabase.sdf";

        /// <summary>
        /// Hard disk folder for the traces
        /// </summary>
        public static readonly string HardDiskTracesFolder = Path.Combine(PathHelper.DevicePath(@"\Hard Disk"), @"GARLAVIA\SERVICE\TRACES");

        /// <summary>
        /// Hard disk folder for the raw data files
        /// </summary>
        public static readonly string HardDiskRawDataFolder = Path.Combine(PathHelper.DevicePath(@"\Hard Disk"), @"GARLAVIA\SERVICE\RAWDATA");

        /// <summary>
        /// Hard disk folder where database file will be taken to be imported into Toutatis.
        /// </summary>
        public static readonly string HardDiskDatabaseImportFolder = Path.Combine(PathHelper.DevicePath(@"\Hard Disk"), @"GARLAVIA\SERVICE\DATABASE\IMPORT"); 

        /// <summary>
        /// Hard disk folder where database file will be placed after being exported from Toutatis.
        /// </summary>
        public static readonly string HardDiskDatabaseExportFolder = Path.Combine(PathHelper.DevicePath(@"\Hard Disk"), @"GARLAVIA\SERVICE\DATABASE\EXPORT");

        /// <summary>
        /// Folder for Toutatis Traces.
        /// </summary> 
        public static readonly string ToutatisTracesFolder = Path.Combine(PathHelper.GetApplicationPath(), "Traces");

        /// <summary>
        /// Folder for database files.
        /// </summary>
        public static readonly string ToutatisDatabaseFolder = Path.Combine(PathHelper.GetApplicationPath(), "Database");
    }
}
