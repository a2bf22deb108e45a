namespace ElriLix.Geneva.WinCE.Tools
{
    using System;
    using System.IO;

    /// <summary>
    /// Classe statique pour détécter La presence d'une clé USB sur la tablette.
    /// </summary>
    public static class USBDetector
    {
        /// <summary>
        /// Statut de connection.
        /// </summary>
        public static event EventHandler<EventArgs> FlashDriveConnectionModified;

        /// <summary>
        /// Obtenir ou définir si une clé USB est raccordée ?
        /// </summary>
        public static bool IsUSBConnected { get; private set; }

        /// <summary>
        /// Mettre à jour l'état de connection.
        /// </summary>
        public static void UpdateConnectionState()
        {
            bool state = Directory.Exists(PathHelper.DevicePath("\\Hard Disk"));
            if (state == IsUSBConnected)
            {
                return;
            }

            IsUSBConnected = state;
            OnFlashDriveConnectionModified();
        }

        /// <summary>
        /// Raise the event "Flash Drive Connection Modified".
        /// </summary>
        private static void OnFlashDriveConnectionModified()
        {
            EventHandler<EventArgs> handler = FlashDriveConnectionModified;
            if (handler != null)
            {
                handler(null, EventArgs.Empty);
            }
        }
    }
}
