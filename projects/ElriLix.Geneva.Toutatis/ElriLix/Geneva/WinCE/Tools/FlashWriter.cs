using System.Collections.Generic;

namespace ElriLix.Geneva.WinCE.Tools
{
    using System;
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// Classes d'écriture sur disque flash.
    /// </summary>
    public class FlashWriter : ILinesWriter
    {
        /// <summary>
        /// Maximum number of files.
        /// </summary>
        private const int NumberMaxOfFiles = 5;

        /// <summary>
        /// Maximum file size.
        /// </summary>
        private const int MaxFileSize = 200000;

        /// <summary>
        /// Extension.
        /// </summary>
        private const string Extension = ".txt";

        /// <summary>
        /// Counter of file.
        /// </summary>
        private int _count;

        /// <summary>
        /// Path for file output.
        /// </summary>
        private readonly string _path;

        /// <summary>
        /// Initializes a new instance of the <see cref="FlashWriter"/> class.
        /// </summary>
        /// <param name="path">The path for file output.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException" />
        /// <exception cref="T:System.ArgumentOutOfRangeException" />
        public FlashWriter(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentOutOfRangeException("path", "Is null or empty");
            }

            // Verify existing folder.
            string folder = Path.GetDirectoryName(path);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            // Init default value.
            this._path = path;
            this._count = 1;

            // Search for existing latest file.
            OldestAndLatest oldestAndLatest = this.GetOldestAndLatestFiles();
            if (!string.IsNullOrEmpty(oldestAndLatest.Latest))
            {
                try
                {
                    string cleanedLatest = oldestAndLatest.Latest.Replace(path, string.Empty).Replace(Extension, string.Empty);
                    this._count = int.Parse(cleanedLatest, CultureInfo.InvariantCulture.NumberFormat);
                }
                catch (ArgumentNullException)
                {
                    this._count = 1;
                }
                catch (FormatException)
                {
                    this._count = 1;
                }
                catch (OverflowException)
                {
                    this._count = 1;
                }
            }
        }

        /// <summary>
        /// Retourner les fichiers de sortie les plus vieux et le plus anciens
        /// </summary>
        /// <returns>Objet contenant le plus vieux et le plus anciens</returns>
        private OldestAndLatest GetOldestAndLatestFiles()
        {
            // Search for matching min and max date.
            DateTime oldest = DateTime.MaxValue;
            DateTime latest = DateTime.MinValue;

            OldestAndLatest result = new OldestAndLatest();
            string[] files = this.GetOutputFiles();
            foreach (string file in files)
            {
                try
                {
                    DateTime now = File.GetCreationTime(file);
                    if (now < oldest)
                    {
                        oldest = now;
                        result.Oldest = file;
                    }

                    if (now > latest)
                    {
                        latest = now;
                        result.Latest = file;
                    }
                }
                catch (ArgumentException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
                catch (PathTooLongException)
                {
                }
                catch (NotSupportedException)
                {
                }
            }

            return result;
        }

        /// <summary>
        /// Retourner les fichiers de sortie.
        /// </summary>
        /// <returns>Liste de fichier.</returns>
        private string[] GetOutputFiles()
        {
            string file = Path.GetFileName(this._path);
            string[] files = Directory.GetFiles(Path.GetDirectoryName(this._path), string.Concat(file, "*.txt"));
            return files;
        }

        /// <summary>
        /// Write line to file.
        /// </summary>
        /// <param name="line">Line.</param>
        public void WriteLine(string line)
        {
            this.WriteLines(new [] { line });
        }

        /// <summary>
        /// Write multiples lines to file.
        /// </summary>
        /// <param name="lines">Lignes.</param>
        public void WriteLines(IEnumerable<string> lines)
        {
            if (lines == null)
            {
                throw new ArgumentNullException("lines", "Is null");
            }

            StreamWriter stream = null;
            bool opened = false;
            long length = 0;

            // Write all lines.
            try
            {
                foreach (string line in lines)
                {
                    if (string.IsNullOrEmpty(line))
                    {
                        continue;
                    }

                    // If file is not open, open it and retreive length if exit
                    if (!opened)
                    {
                        string currentFile = this._path + this._count + Extension;
                        stream = new StreamWriter(currentFile, true);
                        opened = true;
                        FileInfo file = new FileInfo(currentFile);
                        length = file.Length;
                    }

                    // Write the new message.
                    stream.WriteLine(line);
                    length += line.Length;

                    // If file is to large, close it and prepare the next file
                    if (length > MaxFileSize)
                    {
                        // Close target file and reopen new file path.
                        stream.Close();
                        opened = false;

                        // Prepare the new file index for log.
                        if (this._count == int.MaxValue)
                        {
                            this._count = 1;
                        }
                        else
                        {
                            this._count++;
                        }

                        // Delete the previous oldest file.
                        if (this.GetOutputFiles().Length >= NumberMaxOfFiles)
                        {
                            OldestAndLatest oldest = this.GetOldestAndLatestFiles();
                            try
                            {
                                // Remove the file.
                                File.Delete(oldest.Oldest);
                            }
                            catch (ArgumentException)
                            {
                            }
                            catch (DirectoryNotFoundException)
                            {
                            }
                            catch (IOException)
                            {
                            }
                            catch (NotSupportedException)
                            {
                            }
                            catch (UnauthorizedAccessException)
                            {
                            }
                        }
                    }
                }
            }
            finally
            {
                // Close file
                if (opened)
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Contient les chemin vers le plus vieux et le plus anciens fichiers de sortie.
        /// </summary>
        private struct OldestAndLatest
        {
            /// <summary>
            /// Oldest file.
            /// </summary>
            public string Oldest;

            /// <summary>
            /// Las file.
            /// </summary>
            public string Latest;
        }
    }
}
