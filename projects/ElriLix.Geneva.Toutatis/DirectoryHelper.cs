using System;
using System.IO;

/// <summary> Directory helper class. </summary>
public static class DirectoryHelper
{
    /// <summary> Directory copy. </summary>
    ///
    /// <param name="sourceDirName"> Name of the source directory. </param>
    /// <param name="destDirName">   Name of the destination directory. </param>
    /// <param name="copySubDirs">   true to copy sub directories. </param>
    /// <exception cref="DirectoryNotFoundException"> Thrown when the source directory does not exist or
    ///  could not be found: . </exception>
    public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
    {
        DirectoryInfo dir = new DirectoryInfo(sourceDirName);
        DirectoryInfo[] dirs = dir.GetDirectories();

        if (!dir.Exists)
        {
            throw new DirectoryNotFoundException(
                "Source directory does not exist or could not be found: "
                + sourceDirName);
        }

        // If the destination directory doesn't exist, create it.
        if (!Directory.Exists(destDirName))
        {
            Directory.CreateDirectory(destDirName);
        }

        // Get the files in the directory and copy them to the new location.
        FileInfo[] files = dir.GetFiles();
        foreach (FileInfo file in files)
        {
            string destFilePath = Path.Combine(destDirName, file.Name);
            file.CopyTo(destFilePath, true);
        }

        // If copying subdirectories, copy them and their contents to new location.
        if (copySubDirs)
        {
            foreach (DirectoryInfo subdir in dirs)
            {
                string destSubDirPath = Path.Combine(destDirName, subdir.Name);
                DirectoryCopy(subdir.FullName, destSubDirPath, true);
            }
        }
    }
}
