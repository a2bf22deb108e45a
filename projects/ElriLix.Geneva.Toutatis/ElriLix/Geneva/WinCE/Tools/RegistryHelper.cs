namespace ElriLix.Geneva.WinCE.Tools
{
    using Microsoft.Win32;

    /// <summary>
    /// Class qui gère des opérations liées au regisre.
    /// </summary>
    public static class RegistryHelper
    {
        /// <summary>
        /// Chemin de base de la clé de Windows CE pour le nom d'appareil.
        /// </summary>
        private const string Ident = "Ident";

        /// <summary>
        /// Chemin de la clé de Windows CE pour le nom d'appareil.
        /// </summary>
        private const string Name = "Name";

        /// <summary>
        /// Device Name.
        /// </summary>
        private static string _deviceName;

        /// <summary>
        /// Retourner le nom de l'appareil
        /// </summary>
        /// <returns>Nom</returns>
        public static string GetDeviceName()
        {
            // Read device name from memory.
            if (_deviceName != null)
            {
                return _deviceName;
            }

            // Read device name from registry.
            RegistryKey keyIdent = Registry.LocalMachine.OpenSubKey(Ident);
            if (keyIdent == null)
            {
                return string.Empty;
            }

            _deviceName = (string)keyIdent.GetValue(Name);
            return _deviceName;
        }

        /// <summary>
        /// Définir le nom de l'appareil.
        /// </summary>
        /// <param name="deviceName">Nom</param>
        public static void SetDeviceName(string deviceName)
        {
            _deviceName = deviceName;

            // Opened writable, created where the host lacks it.
            RegistryKey keyIdent = Registry.LocalMachine.CreateSubKey(Ident);
            keyIdent.SetValue(Name, deviceName);
            keyIdent.Flush();
            keyIdent.Close();
        }
    }
}
