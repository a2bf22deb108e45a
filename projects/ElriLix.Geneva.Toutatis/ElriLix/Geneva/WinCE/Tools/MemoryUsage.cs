namespace ElriLix.Geneva.WinCE.Tools
{
    using System.Text;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Classe de gestion de la mémoire
    /// </summary>
    public static class MemoryUsage
    {
        /// <summary>
        /// The memory status structure.
        /// </summary>
        private struct MEMORYSTATUS
        {
            /// <summary>
            /// Structure size.
            /// </summary>
            public int dwLength;                 // sizeof(MEMORYSTATUS)

            /// <summary>
            /// Load of memory.
            /// </summary>
            public int dwMemoryLoad;             // percent of memory in use

            /// <summary>
            /// Total physical memory.
            /// </summary>
            public int dwTotalPhys;              // bytes of physical memory

            /// <summary>
            /// Available physical memory.
            /// </summary>
            public int dwAvailPhys;              // free physical memory bytes

            /// <summary>
            /// Total page file.
            /// </summary>
            public int dwTotalPageFile;          // bytes of paging file

            /// <summary>
            /// Available page file.
            /// </summary>
            public int dwAvailPageFile;          // free bytes of paging file

            /// <summary>
            /// Total virtual memory.
            /// </summary>
            public int dwTotalVirtual;           // user bytes of address space

            /// <summary>
            /// Available virtual memory.
            /// </summary>
            public int dwAvailVirtual;           // free user bytes
        }

        /// <summary>
        /// Get the memory status information.
        /// </summary>
        /// <param name="lpBuffer">Memory status structure.</param>
        [DllImport("CoreDll.dll")]
        private static extern void GlobalMemoryStatus(ref MEMORYSTATUS lpBuffer);

        /// <summary>
        /// Returns the number of pages that are backed by the storage RAM and the number of pages that are backed by the paging RAM.
        /// Pages are of a fixed size and the size of a page can be determined by calling this function.
        /// </summary>
        /// <param name="lpdwStorePages">The number of pages that are backed by the storage RAM.</param>
        /// <param name="lpdwRamPages">The number of pages that are backed by the paging RAM.</param>
        /// <param name="lpdwPageSize">The size, in bytes, of one page. Each of the values generated should be multiplied by this size.</param>
        /// <returns>If the function succeeds, the return value is the number of pages that are actually backed by storage RAM.
        /// If the function fails, the return value is -1. Use GetLastError to retrieve extended error information about the failure.</returns>
        [DllImport("CoreDll.dll")]
        private static extern int GetSystemMemoryDivision(ref int lpdwStorePages, ref int lpdwRamPages, ref int lpdwPageSize);

        /// <summary>
        /// Changes the number of pages that are backed by the storage RAM and the number of pages that are backed by the physical RAM.
        /// </summary>
        /// <param name="dwStorePages">The number of pages that are backed away by the storage RAM, they are first rounded down
        /// to the nearest system storage granularity and then limited by what the system can support 
        /// and then the retrieved system number of storage pages is reduced by that amount.
        /// To implement this process, the RAM size is divided by the page value. All of its system count values,
        /// except for the paging file, incorporate all of the remainder. This value is picked as the size category and the value is reduced by the supplied value.
        /// If the value supplied is rounded down to the nearest 16 or 64 KB granularity, this process produces an RAM high performance situation.</param>
        /// <returns>If the function succeeds, the return value is nonzero.
        /// If the function fails, the return value is zero. Use GetLastError to retrieve extended error information about the failure.</returns>
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool SetSystemMemoryDivision(int dwStorePages);

        /// <summary>
        /// Log memory usage.
        /// </summary>
        /// <param name="fullData">Log all data.</param>
        /// <param name="logger">Logger.</param>
        public static void LogMemoryUsage(bool fullData, ILogger logger)
        {
            // Create a new memory status instance.
            MEMORYSTATUS memorystatus = new MEMORYSTATUS();

            // Get information.
            GlobalMemoryStatus(ref memorystatus);

            // Create backup string for logging.
            StringBuilder buffer = new StringBuilder("Memory load: ");
            buffer.Append(memorystatus.dwMemoryLoad + "%");            
            if (fullData)
            {
                buffer.Append(", total physical=" + memorystatus.dwTotalPhys);
                buffer.Append(", avail physical=" + memorystatus.dwAvailPhys);
                buffer.Append(", total page=" + memorystatus.dwTotalPageFile);
                buffer.Append(", avail page=" + memorystatus.dwAvailPageFile);
                buffer.Append(", total virtual=" + memorystatus.dwTotalVirtual);
                buffer.Append(", avail virtual=" + memorystatus.dwAvailVirtual);
            }

            logger.Log(LoggerSeverity.Verbose, buffer.ToString(), "DATABASE");
        }

        /// <summary>
        /// Get/Set the size Windows CE file system.
        /// </summary>
        public static int SystemStorageMemory
        {
            get
            {
                int store = 0;
                int main = 0;
                int size = 0;
                GetSystemMemoryDivision(ref store, ref main, ref size);
                return store * (size >> 10);
            }

            set
            {
                int store = 0;
                int main = 0;
                int size = 0;
                GetSystemMemoryDivision(ref store, ref main, ref size);
                SetSystemMemoryDivision((value << 10) / size);
            }
        }
    }
}
