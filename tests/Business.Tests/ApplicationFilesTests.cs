/*
 * Exports two titration applications to a freshly made stick folder, alters the name text inside
 * one exported file, then imports them and checks that only the unaltered one is accepted and
 * loaded. The kernel comes from Instruments.Compose on an empty database. The stick folder is
 * recreated before the test and deleted after it, and USBDetector is refreshed each time so the
 * import manager sees the current connection state. The file is edited between export and import,
 * so the signature written at export no longer matches the file's content.
 */
using System.IO;
using System.Linq;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;
using Ninject;
using Xunit;

namespace Business.Tests
{
    /// <summary>
    /// Applications exported to the USB stick and imported from it: an application file whose content no longer
    /// matches its signature is refused.
    /// </summary>
    public class ApplicationFilesTests
    {
        [Fact]
        public void ExportedApplicationIsImportedBackAndATamperedOneIsRefused()
        {
            var kernel = Instruments.Compose();
            // The import manager resolved below takes an application sorter, bound here as a
            // single instance for this kernel.
            kernel.Bind<IApplicationSorter>().To<ApplicationSorter>().InSingletonScope();
            // Starting from an empty folder means the import finds only the two files this export
            // writes.
            var stick = PathHelper.DevicePath(@"\Hard Disk");
            if (Directory.Exists(stick))
                Directory.Delete(stick, true);
            Directory.CreateDirectory(stick);
            // Refreshed after the folder exists, so the detector reports the stick as connected
            // before export and import.
            USBDetector.UpdateConnectionState();
            try
            {
                var acidity = SequencerTests.CreateTitrationApplication();
                acidity.DataModelVersion = ToutatisApplication.CurrentDataModelVersion;
                var hardness = SequencerTests.CreateTitrationApplication();
                hardness.DataModelVersion = ToutatisApplication.CurrentDataModelVersion;
                hardness.Name = "Hardness";
                var messages = new ApplicationExportManager(Instruments.Logger).Export(new[] { acidity, hardness });
                Assert.True(string.IsNullOrEmpty(messages.Error), messages.Error);
                var file = Directory.GetFiles(stick, "Hardness.xml", SearchOption.AllDirectories).Single();
                // Only the name text changes and the signature written at export stays, so the
                // content no longer matches it; the imported name becomes "Hardness 2", the key
                // checked below.
                File.WriteAllText(file, File.ReadAllText(file).Replace("<Name>Hardness</Name>", "<Name>Hardness 2</Name>"));

                var importer = kernel.Get<ApplicationImportManager>();
                Assert.True(importer.UpdateLoadableApplicationsFromUsbFlashDrive());
                var states = importer.LoadableApplications.ToDictionary(a => a.Application.Name, a => a.State);
                // The unaltered file gets Undefined and the altered one UnvalidSignature.
                Assert.Equal(LoadableState.Undefined, states["Acidity"]);
                Assert.Equal(LoadableState.UnvalidSignature, states["Hardness 2"]);

                // Only the unaltered application is marked Loading; afterwards the repository
                // holds it alone, so the refused one is not stored.
                importer.LoadableApplications.Single(a => a.Application.Name == "Acidity").State = LoadableState.Loading;
                importer.LoadApplications();
                Assert.Equal(new[] { "Acidity" }, kernel.Get<IApplicationsRepository>().AllItems.Select(a => a.Name));
            }
            finally
            {
                // Removing the folder and refreshing the detector leaves no stick behind for the
                // next test.
                Directory.Delete(stick, true);
                USBDetector.UpdateConnectionState();
            }
        }
    }
}
