/*
 * Exports applications as signed files through ApplicationXmlSerializer into the GARLAVIA\APPS
 * folder below the path PathHelper.DevicePath gives for \Hard Disk, and reports what happened to
 * each application. A caller can ask NeedsConfirmation whether a name already exists, which reads
 * the serializer's cached list, and can call RefreshApplicationsFromHardDisk to drop that cache.
 * Export itself saves with overwrite on, so an existing file is replaced unless it is read-only.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data.Properties;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Classe qui permet d'exporter les applications vers une clé USB.
    /// </summary>
    public class ApplicationExportManager : IApplicationExportManager
    {
        private const string ApplicationsFolderOnFlashDrive = @"GARLAVIA\APPS";

        private readonly ApplicationXmlSerializer _serializer;
        private readonly ILogger _logger;

        /// <summary>
        /// Créé une instance de l'ApplicationExportManager
        /// </summary>
        public ApplicationExportManager(ILogger logger)
        {
            _logger = logger;
            // The serializer is made once and keeps the list it has read. NeedsConfirmation
            // therefore sees a changed drive only after a refresh or a successful save, which also
            // clears that list.
            _serializer = new ApplicationXmlSerializer(logger, Path.Combine(PathHelper.DevicePath(@"\Hard Disk"), ApplicationsFolderOnFlashDrive));
        }

        public void RefreshApplicationsFromHardDisk()
        {
            _serializer.ForceRefreshOfApplicationsList();
        }

        public bool NeedsConfirmation(ToutatisApplication application)
        {
            var existingApps = _serializer.ReadApplications();
            // Names are compared exactly; a file that could not be read counts under its file name
            // without extension.
            return existingApps.Any(appli => application.Name == appli.Name);
        }


        public Messages Export(IEnumerable<ToutatisApplication> applications)
        {
            var messages = new Messages();

            // With no USB drive the result holds this single error line and nothing is written.
            if (!USBDetector.IsUSBConnected)
            {
                messages.Error += WinCEDataResources.ExportApplicationUSBUnplugged + Environment.NewLine;
                return messages;
            }

            foreach (var application in applications)
            {
                // Each result adds one line to Error or Information: three applications with one
                // read-only file give one error line and two success lines, and an empty sequence
                // gives an empty Messages.
                switch (_serializer.Save(application, true))
                {
                    case SerializerError.AccessForbidden:
                        messages.Error += string.Format(CultureInfo.CurrentCulture,
                                                        WinCEDataResources.ExportApplicationAccessError, application.Name) +
                                          Environment.NewLine;
                        break;
                    case SerializerError.ReadOnly:
                        messages.Error += string.Format(CultureInfo.CurrentCulture,
                                                        WinCEDataResources.ExportApplicationReadonlyError, application.Name) +
                                          Environment.NewLine;
                        break;
                    case SerializerError.Serialization:
                        messages.Error += string.Format(CultureInfo.CurrentCulture,
                                                        WinCEDataResources.ExportApplicationWriteError, application.Name) +
                                          Environment.NewLine;
                        break;
                    case SerializerError.NoError:
                        _logger.Log(LoggerSeverity.Information,"SER","Application {0} exported", application.Name);
                        messages.Information += string.Format(CultureInfo.CurrentCulture,
                                                              WinCEDataResources.ExportApplicationSuccess, application.Name) +
                                                Environment.NewLine;
                        break;
                }

            }

            return messages;
        }

    }
}
