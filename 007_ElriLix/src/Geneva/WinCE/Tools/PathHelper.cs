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
    }
}
