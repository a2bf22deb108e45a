/*
 * Reads application definitions from the GARLAVIA\APPS folder under the device's \Hard Disk path,
 * gives each one a LoadableState, and later imports selected ones into the instrument.
 * UpdateLoadableApplicationsFromUsbFlashDrive refills the shared LoadableApplications list and
 * LoadApplications reads it, so the scan has to run first. LoadApplications imports only entries
 * whose State is Loadable, a value the scan itself never assigns: entries that pass every check
 * get Undefined, and State has a public setter. Each import renames the application on a name
 * clash, asks the sorter for a position, saves it through the repository and gathers the outcomes
 * in one Messages object.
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
    /// Pairs one application read from the drive with the verdict of the scan about whether it can
    /// be imported.
    /// </summary>
    public class LoadableApplication
    {
        /// <summary>
        /// Set by the scan, but writable by any caller; LoadApplications imports an entry only when
        /// this equals Loadable.
        /// </summary>
        public LoadableState State { get; set; }

        public ToutatisApplication Application { get; set; }

        public LoadableApplication()
        {

        }
    }

    /// <summary>
    /// Imports new applications from a USB flash drive.
    /// </summary>
    public class ApplicationImportManager : IApplicationImportManager
    {
        /// <summary>
        /// Relative folder that is combined with the device path for "\Hard Disk" to find the
        /// application files.
        /// </summary>
        private const string ApplicationsFolderOnFlashDrive = @"GARLAVIA\APPS";
        private const String ClassName = "AppImportMgr";
        private readonly ILogger _logger;
        /// <summary>
        /// Applications already on the instrument; used both to detect name clashes and to save
        /// imported applications.
        /// </summary>
        private readonly IApplicationsRepository _applicationsLoaded;
        /// <summary>
        /// Source of the model parameters (syringe count, KF type), the syringe check and the
        /// communication flag raised after a successful save.
        /// </summary>
        private readonly ToutatisInstrument _instrument;
        /// <summary>
        /// Decides where an imported application is placed, or why it cannot be placed.
        /// </summary>
        private readonly IApplicationSorter _applicationSorter;

        #region Constructor
        /// <summary>
        /// Contructeur initialisant les variables globales de la classe.
        /// </summary>
        /// <param name="instrument">Instrument.</param>
        /// <param name="applicationsLoaded">Applications already loaded on the instrument.</param>
        /// <param name="applicationSorter">Application sparser/sorter.</param>
        /// <param name="logger">Logger object.</param>
        public ApplicationImportManager(ToutatisInstrument instrument, IApplicationsRepository applicationsLoaded, 
            IApplicationSorter applicationSorter, ILogger logger)
        {
            _logger = logger;
            LoadableApplications = new List<LoadableApplication>();
            _instrument = instrument;
            _applicationsLoaded = applicationsLoaded;
            _applicationSorter = applicationSorter;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Updates the list of loadable applications found in the USB flash drive.
        /// </summary>
        /// <returns>
        /// True if the applications could be read from the USB flash drive; otherwise false.
        /// </returns>
        public bool UpdateLoadableApplicationsFromUsbFlashDrive()
        {
            // The list is cleared before the try block, so after a failure it holds only the
            // entries classified before the exception, possibly none.
            _logger.Log(LoggerSeverity.Verbose, LoggerCategory.Application, "{0}.UpdateLoadableApplicationsFromUSBFlashDrive", ClassName);

            // Clear list from previous executions
            LoadableApplications.Clear();

            try
            {
                // With the device path resolved as, for example, D:\, the folder read is
                // D:\GARLAVIA\APPS.
                var applicationPath = Path.Combine(PathHelper.DevicePath(@"\Hard Disk"), ApplicationsFolderOnFlashDrive);
                var serializer = new ApplicationXmlSerializer(_logger, applicationPath);
                var applicationsFound = serializer.ReadApplications();
                foreach (var application in applicationsFound)
                {
                    LoadableState state;
                    // The checks run in a fixed order and the first one that fails decides the
                    // state; an application with both an invalid signature and a newer data model
                    // is reported only as UnvalidSignature.
                    if (!application.IsSignatureValid)
                    {
                        state = LoadableState.UnvalidSignature;
                    }
                    else if (application.IsCorrupted)
                    {
                        state = LoadableState.Corrupted;
                    }
                    else if ((application.Titrants.Count > _instrument.ModelParameters.NumberOfSyringes) || 
                            (DataHelper.HasKfMethod(application) != (_instrument.ModelParameters.InstrumentType == InstrumentType.KF)))
                    {
                        state = LoadableState.HardwareIncompatible;
                    }
                    else if (ToutatisApplication.CurrentDataModelVersion > application.DataModelVersion)
                    {
                        state = LoadableState.Obsolete;
                    }
                    else if (ToutatisApplication.CurrentDataModelVersion < application.DataModelVersion)
                    {
                        state = LoadableState.DataModelTooRecent;
                    }
                    else if (!_instrument.SyringesMatchesApplicationExpectation(application))
                    {
                        state = LoadableState.BadSyringe;
                    }
                    else
                    {
                        // Passing every check yields Undefined, not Loadable.
                        state = LoadableState.Undefined;
                    }
                    _logger.Log(LoggerSeverity.Debug, LoggerCategory.Run, "{0}.UpdateLoadableApplicationsFromUsbFlashDrive: App. LoadableState= {1}", ClassName, state);
                    LoadableApplications.Add(new LoadableApplication { Application = application, State = state });
                }
            }
            catch (IOException exception)
            {
                _logger.Log(LoggerSeverity.Error, LoggerCategory.Application, "{0}.UpdateLoadableApplicationsFromUSBFlashDrive - Error '{1}'", ClassName, exception.Message);
                _logger.Log(exception, LoggerCategory.Application);
                return false;
            }
            catch (Exception exception)
            {
                _logger.Log(LoggerSeverity.Error, LoggerCategory.Application, "{0}.UpdateLoadableApplicationsFromUSBFlashDrive - Error '{1}'", ClassName, exception.Message);
                _logger.Log(exception, LoggerCategory.Application);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The same list instance lives as long as the manager, because the scan clears it instead
        /// of replacing it.
        /// </summary>
        public IList<LoadableApplication> LoadableApplications { get; private set; }

        /// <summary>
        /// Loads the successfully parsed applications into the instrument.
        /// </summary>
        /// <returns>
        /// Returns a 'Messages' object containing a complete description of the status of the operation.
        /// If 'Messages.Error' is non empty, it means that some applications were not imported
        /// because all titrant positions were already full.
        /// These cases must be fixed by the operator and the applications concerned imported again.
        /// </returns>
        public Messages LoadApplications()
        {
            var messages = new Messages();
            // Set only for FullLine and NonCompatibleWithInstalledApplications, which decides
            // whether the general advice is appended at the end.
            var placementError = false;
            foreach (var application in LoadableApplications.Where(loadableApplication => loadableApplication.State == LoadableState.Loadable).Select(loadableApplication => loadableApplication.Application))
            {
                _logger.Log(LoggerSeverity.Debug, LoggerCategory.Application, "Load application {0}", application.Name);

                // check if an application with the same name already exist
                var newName = application.Name;
                // Suffixes are built from the original name, so if "pH" and "pH (2)" both exist
                // the application becomes "pH (3)". The new name is written to the application
                // object even if the sorter or the save then fails.
                var i = 2;
                while (_applicationsLoaded.AllItems.Any(app => app.Name == newName)) newName = string.Format(CultureInfo.InvariantCulture, "{0} ({1})", application.Name, i++);
                application.Name = newName;
                var sortResult = _applicationSorter.AddApplication(application);
                switch (sortResult)
                {
                    case SortResult.Success:
                        // A save returning Int32.MinValue counts as a failure; the modified flag
                        // is raised only after a successful save.
                        if (_applicationsLoaded.Save(application) != Int32.MinValue)
                        {
                            messages.Information += string.Format(CultureInfo.CurrentCulture, WinCEDataResources.LoadApplicationSuccess, application.Name) + Environment.NewLine;
                            _instrument.CommunicationManager.ApplicationsModified = true;
                        }
                        else
                        {
                            messages.Error += string.Format(CultureInfo.CurrentCulture, WinCEDataResources.LoadApplicationSavingApplicationError, application.Name)+ Environment.NewLine;
                        }
                        break;
                    case SortResult.FullLine:
                        messages.Error += string.Format(CultureInfo.CurrentCulture, WinCEDataResources.LoadApplicationErrorFullLine, application.Name)+ Environment.NewLine;
                        placementError = true;
                        break;
                    case SortResult.NonCompatibleWithInstalledApplications:
                        messages.Error += string.Format(CultureInfo.CurrentCulture, WinCEDataResources.LoadApplicationErrorNonCompatible, application.Name)+ Environment.NewLine;
                        placementError = true;
                        break;
                    // Reported as an error, but it does not set placementError, so it alone does
                    // not add the general advice.
                    case SortResult.TooManyTitrantsRequired:
                        messages.Error += string.Format(CultureInfo.CurrentCulture, WinCEDataResources.LoadApplicationErrorTooManyTitrants, application.Name)+ Environment.NewLine;
                        break;
                }
            }
            // The general advice is appended once, after all per-application lines, however many
            // placement errors occurred.
            if (placementError) messages.Error += WinCEDataResources.LoadApplicationErrorGeneral;
            return messages;
        }

        #endregion
    }
}
