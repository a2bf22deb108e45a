/*
 * Exports a pH electrode calibration application named PhCal to an empty stick folder and checks
 * that the import manager lists it back in the Undefined state, as an unaltered file. Setup and
 * cleanup follow the same steps as the file export test: an empty database from Compose, a
 * recreated folder, and a detector refresh before and after.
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
    /// Applications that the code's own export writes to the USB stick are imported back as they were.
    /// </summary>
    public class ImportTests
    {
        [Fact]
        public void ExportedApplicationWithAPhCalibrationIsImportedBack()
        {
            var kernel = Instruments.Compose();
            kernel.Bind<IApplicationSorter>().To<ApplicationSorter>().InSingletonScope();
            var stick = PathHelper.DevicePath(@"\Hard Disk");
            if (Directory.Exists(stick))
                Directory.Delete(stick, true);
            Directory.CreateDirectory(stick);
            USBDetector.UpdateConnectionState();
            try
            {
                var application = SharedTests.SimulatedTitration.CreateElectrodeCalibrationApplication();
                application.Name = "PhCal";
                // Stamped with the current data model version before export, as the other export
                // test does.
                application.DataModelVersion = ToutatisApplication.CurrentDataModelVersion;
                var messages = new ApplicationExportManager(Instruments.Logger).Export(new[] { application });
                Assert.True(string.IsNullOrEmpty(messages.Error), messages.Error);

                var importer = kernel.Get<ApplicationImportManager>();
                Assert.True(importer.UpdateLoadableApplicationsFromUsbFlashDrive());
                // Single holds because the folder was empty before, so this export wrote the only
                // loadable application.
                Assert.Equal(LoadableState.Undefined, importer.LoadableApplications.Single().State);
            }
            finally
            {
                Directory.Delete(stick, true);
                USBDetector.UpdateConnectionState();
            }
        }
    }
}
