namespace ElriLix.Geneva.WinCE.Tools
{
    using System;
    using System.Globalization;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Méthodes natives.
    /// </summary>
    public class Native
    {
        /// <summary>
        /// Message for apps close.
        /// </summary>
        public const int WM_HIBERNATE = 0x3FF;

        /// <summary>
        /// Setting by locale as a supported keyboard layout and language.
        /// </summary>
        const uint LCID_INSTALLED = 0x00000001;

        /// <summary>
        /// Clé des régistres.
        /// </summary>
        private const int _hKeyCurrentUserValue = unchecked((int)0x80000002);

        /// <summary>
        /// Clé des régistres.
        /// </summary>
        private const int _hKeyLocalMachineValue = unchecked((int)0x80000001);

        #region SetCurrentUICulture

        /// <summary>
        /// Vérifie si la locale indiquée est valide.
        /// </summary>
        /// <param name="Locale">Locale testée.</param>
        /// <param name="dwFlags">Le type d'installation du language.</param>
        /// <returns>La locale est valide ?.</returns>
        [DllImport("coredll.Dll")]
        private static extern bool IsValidLocale(uint Locale, uint dwFlags);

        /// <summary>
        /// Définir la langue d'utilisation de la locale.
        /// </summary>
        /// <param name="Locale">Locale traitée.</param>
        /// <returns>La locale a bien été associée ?.</returns>
        [DllImport("coredll.Dll")]
        private static extern bool SetUserDefaultLCID(uint Locale);

        /// <summary>
        /// Définir la locale par default pour l'interface utilisateur.
        /// </summary>
        /// <param name="Locale">Locale traitée.</param>
        /// <returns>La locale a bien été associée ?.</returns>
        [DllImport("coredll.Dll")]
        private static extern bool SetUserDefaultUILanguage(uint Locale);

        /// <summary>
        /// Ecrit sur disque les lignes du registre contenus dans la copie du cache en mémoire pour l’ensemble des informations contenues dans la base de registre en mémoire.
        /// </summary>
        /// <param name="hKey">Clé de la base de registre.</param>
        /// <returns>
        /// Returns ERROR_SUCCESS if successful. Otherwise, a nonzero error code defined in
        /// Winerror.h is returned.</returns>
        [DllImport("coredll.dll")]
        public static extern int RegFlushKey(IntPtr hKey);
        #endregion

        #region SetSystemTime

        /// <summary>
        /// Structure qui contient la date.
        /// </summary>
        private struct SystemTime
        {
            /// <summary>
            /// Année.
            /// </summary>
            public UInt16 Year;

            /// <summary>
            /// Mois.
            /// </summary>
            public UInt16 Month;

            /// <summary>
            /// Day of week.
            /// </summary>
            public UInt16 DayOfWeek;

            /// <summary>
            /// Jour.
            /// </summary>
            public UInt16 Day;

            /// <summary>
            /// Heure.
            /// </summary>
            public UInt16 Hour;

            /// <summary>
            /// Minutes.
            /// </summary>
            public UInt16 Minute;

            /// <summary>
            /// Secondes.
            /// </summary>
            public UInt16 Second;

            /// <summary>
            /// Milliseconds.
            /// </summary>
            public UInt16 Milliseconds;
        }

        /// <summary>
        /// Mettre à jour la date de la tablette.
        /// </summary>
        /// <param name="lpSystemTime">Date utc.</param>
        /// <returns>The SetSystemTime function returns TRUE if successful and FALSE otherwise.</returns>
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern UInt32 SetSystemTime(ref SystemTime lpSystemTime);
        #endregion

        #region GetMacAddress

        /// <summary>
        /// Retrieves adapter information for the local computer.
        /// The adapter information is in the IP_ADAPTER_INFO structure.
        /// </summary>
        /// <param name="abyAdaptor">pointer to a buffer that receives a single IP_ADAPTER_INFO structure or
        /// a chain of IP_ADAPTER_INFO structures, which includes an adapter list with information for each network adapter on the local computer</param>
        /// <param name="nSize">on input, the size of the buffer pointed to by the pAdapterInfo parameter.
        /// On output, if the buffer is not large enough to receive the adapter information, the function sets SzBuffer to the required buffer size.</param>
        /// <returns>Error code.</returns>
        [DllImport("iphlpapi.dll", SetLastError = true)]
        private static extern int GetAdaptersInfo(byte[] abyAdaptor, ref int nSize);
        #endregion

        /// <summary>
        /// Définir la position du curseur.
        /// </summary>
        /// <param name="x">Position en x du curseur.</param>
        /// <param name="y">Position en y du curseur.</param>
        /// <returns>If the function succeeds, the return value is TRUE. Otherwise, the return value is FALSE.</returns>
        [DllImport("Coredll.dll")]
        public static extern bool SetCursorPos(int x, int y);

        /// <summary>
        /// Send a message.
        /// </summary>
        /// <param name="hWnd">The window handle.</param>
        /// <param name="Msg">The message.</param>
        /// <param name="wParam">The parameter.</param>
        /// <param name="lParam">The parameter.</param>
        /// <returns>Returns the value of the message.</returns>
        [DllImport("coredll.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Initializes a new instance of the <see cref="Native"/> class.
        /// </summary>
        private Native()
        {
        }

        /// <summary>
        /// Test si la locale est installée sur l'appareil, et permet de se positionner sur cette langue.
        /// </summary>
        /// <param name="cultureLCID">Locale testée.</param>
        /// <returns>La locale est valide ?.</returns>
        public static bool SetCurrentCultureLCID(CultureLCID cultureLCID)
        {
            // Exit if culture not valid.
            if (!IsValidLocale((UInt32)cultureLCID, LCID_INSTALLED))
            {
                return false;
            }

            bool test = SetUserDefaultLCID((UInt32)cultureLCID);
            if (test)
            {
                test = SetUserDefaultUILanguage( (UInt32)cultureLCID );
            }

            System.Globalization.CultureInfo.CurrentCulture.ClearCachedData( );

            IntPtr handleHKCU = new IntPtr( _hKeyCurrentUserValue );
            IntPtr handleHKLM = new IntPtr( _hKeyLocalMachineValue );
            RegFlushKey( handleHKCU );
            RegFlushKey( handleHKLM );

            // Test the result of the last call.
            return test;
        }

        /// <summary>
        /// Mettre à jour la date de la tablette.
        /// </summary>
        /// <param name="dateTime">Date et heure.</param>
        public static void SetSystemTime(DateTime dateTime)
        {
            SystemTime systemTime = new SystemTime();
            systemTime.Year = (UInt16)dateTime.Year;
            systemTime.Month = (UInt16)dateTime.Month;
            systemTime.DayOfWeek = (UInt16)dateTime.DayOfWeek;
            systemTime.Day = (UInt16)dateTime.Day;
            systemTime.Hour = (UInt16)dateTime.Hour;
            systemTime.Minute = (UInt16)dateTime.Minute;
            systemTime.Second = (UInt16)dateTime.Second;
            systemTime.Milliseconds = (UInt16)dateTime.Millisecond; 
            SetSystemTime(ref systemTime);
        }

        /// <summary>
        /// Reads the MAC address.
        /// </summary>
        /// <param name="macAddress">The mac address.</param>
        /// <returns>True if MAC address is read correctly.</returns>
        public static bool ReadMACAddress(byte[] macAddress)
        {
            // The function GetAdaptersInfo call returns error ERROR_BUFFER_OVERFLOW (111) because it need
            // a buffer size to report to the call-back function.
            // Research the needed buffer size.
            int adapterInfoBufferSize = 0;
            int returnValue = GetAdaptersInfo(null, ref adapterInfoBufferSize);
            if (returnValue == 111 && adapterInfoBufferSize == 640)
            {
                // With a buffer size of 640 bytes the function call will return NO_ERROR (0).
                byte[] macAddressBuffer = new byte[adapterInfoBufferSize];
                returnValue = GetAdaptersInfo(macAddressBuffer, ref adapterInfoBufferSize);

                // Adapter info buffer contains, between others, the MAC address at
                // positions between 0x194 (404 starting from 0) and 0x19A (410).
                if (returnValue == 0)
                {
                    const int Start = 0x194;
                    const int End = 0x19A;
                    Array.Copy(macAddressBuffer, Start, macAddress, 0, End - Start);
                }
                else
                {
                    // Give up!
                    return false;
                }
            }
            else
            {
                // Give up!
                return false;
            }

            return true;
        }
    }
}
