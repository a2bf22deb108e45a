namespace ElriLix.Geneva.WinCE.Tools
{
    using System;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Paths of the running program.
    /// </summary>
    public static class PathHelper
    {
        /// <summary>
        /// Gets the folder that holds the program's assemblies (where its settings and data files lie).
        /// </summary>
        /// <returns>The folder's full path.</returns>
        public static string GetApplicationPath()
        {
            return Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
        }

        /// <summary>
        /// Resolves a path of the device. On the device it stays as is; elsewhere the application folder
        /// (\IFLASH\Toutatis) is the program's folder and the other roots, such as the USB stick (\Hard Disk),
        /// are folders in it.
        /// </summary>
        /// <param name="path">The path on the device.</param>
        /// <returns>The path on this machine.</returns>
        public static string DevicePath(string path)
        {
            const string ApplicationFolder = @"\IFLASH\Toutatis";
            if (SystemHelper.IsWinCEDevice)
            {
                return path;
            }

            if (path.StartsWith(ApplicationFolder, StringComparison.OrdinalIgnoreCase))
            {
                path = path.Substring(ApplicationFolder.Length);
            }

            return Path.Combine(GetApplicationPath(), path.TrimStart('\\').Replace('\\', Path.DirectorySeparatorChar));
        }
    }
}
