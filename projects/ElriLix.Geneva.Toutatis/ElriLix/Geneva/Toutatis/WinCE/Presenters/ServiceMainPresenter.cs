/*
 * Drives the service menu. ControlItemSelectedHandler describes the highlighted item in
 * View.ActionDetails, and the Select button runs the action for the current Profile. Import copies
 * the database file from the USB drive's import folder over the local SQL CE database file. Export
 * and trace download copy whole folders to the drive. The remaining items launch the inspection
 * test, push the trace level or counter-clearing screens, or exit to Windows Explorer. Every
 * result and error is reported by overwriting View.ActionDetails, so the message replaces the item
 * description.
 */
using System;
using System.IO;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using Embedded_FinalTest;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
	/// <summary>
	/// Presenter for the service main view.
	/// </summary>
	public class ServiceMainPresenter: Presenter<IServiceMainView>
	{
		/// <summary>
		/// Makes the import folder relative to the drive root by cutting off the device path and
		/// the separator after it. For example, "\Hard Disk\Import" minus 10 + 1 characters gives
		/// "Import". The import folder must lie under that device path, or Substring fails when the
		/// type is first used.
		/// </summary>
		private static readonly string DatabaseImportPathOnHardDisk = 
			PathParameters.HardDiskDatabaseImportFolder.Substring(PathHelper.DevicePath(@"\Hard Disk").Length + 1);
		
		#region constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceMainPresenter"/> class.
		/// </summary>
		/// <param name="view">View object related to this presenter.</param>
		/// <param name="instrument">Toutatis instrument.</param>
		public ServiceMainPresenter(IServiceMainView view, ToutatisInstrument instrument)
			:base(view, instrument)
		{
            Persistant = true;
		}
		#endregion

		#region protected methods

		/// <summary>
		/// Initialize the presentation of the service main menu.
		/// </summary>
		protected override void InitializePresentation()
		{
			Logger.Log(LoggerSeverity.Trace, "NAV", "{0}.InitializePresentation", this);
            View.SetTitleIcon(TitleIcon.Setting);
		}

		/// <summary>
		/// Update the buttons state.
		/// </summary>
		protected override void UpdateButtonsState()
		{
			// Only Home and Select are offered; the left button is empty.
			View.SetButtonsState(ButtonState.None, ButtonState.Home, ButtonState.Select);
		}

	    /// <summary>
		/// Process the button selected.
		/// </summary>
		/// <param name="buttonState">Button selected.</param>
		protected override void ProcessButtonSelected(ButtonState buttonState)
		{
			switch (buttonState)
			{
                case ButtonState.Select:
                    // Profile selects the action, and nothing happens for buttons other than
                    // Select.
                    switch (Profile)
			    {
                case NavigationProfile.MainMenuServiceImportDatabase:
			        // CheckUSBDrivePlugged has already written the "not found" message, so the
			        // method just returns.
			        if (!CheckUSBDrivePlugged())
			        {
					     //document not found or improper cable connection.
					     return;
			        }
				    //Copy of file from USB to SQLCE database directory
				    string sourcePath = Path.Combine(PathParameters.HardDiskDatabaseImportFolder, @"ToutatisDatabase.sdf");
				    string destinationPath = Path.Combine(PathParameters.ToutatisDatabaseFolder, @"ToutatisDatabase.sdf");
				    try
				    {
						// The overwrite flag is true, so an existing local database file is
						// replaced without a prompt.
						System.IO.File.Copy(sourcePath, destinationPath, true);
						DisplayInformation("Database file successfully imported.");
					}
				    catch (UnauthorizedAccessException)
				    {
						DisplayInformation("Copy not authorized !");
					}
				    catch (ArgumentException)
				    {
						DisplayInformation(String.Format("Path {0} or {1} invalid", sourcePath, destinationPath));
					}
				    catch (FileNotFoundException)
				    {
						DisplayInformation(String.Format("File {0} not found", sourcePath));
					}
				    catch (IOException)
				    {
						// This handles I/O failures other than a missing file.
						// FileNotFoundException derives from IOException and is caught before this
						// clause.
						DisplayInformation("Error during the copy.");
					}

				    break;
                case NavigationProfile.MainMenuServiceExportDatabase:
				    // Export and trace download share CopyDirectoryOnHardDisk, which does its own
				    // drive check and reports its own messages.
				    CopyDirectoryOnHardDisk(PathParameters.ToutatisDatabaseFolder, PathParameters.HardDiskDatabaseExportFolder);
				    break;
                case NavigationProfile.MainMenuServiceTraceDownload:
				    CopyDirectoryOnHardDisk(PathParameters.ToutatisTracesFolder, PathParameters.HardDiskTracesFolder);
				    break;
                case NavigationProfile.MainMenuServiceInspectionTest:
				    View.LaunchInspectionTest();
				    break;
                case NavigationProfile.MainMenuServiceTraceLevel:
                    OnNavigationRequested(NavigationMode.Push, NavigationProfile.ServiceTraceLevel);
				    break;
                case NavigationProfile.MainMenuServiceClearAnalysisCounter:
                    OnNavigationRequested(NavigationMode.Push, NavigationProfile.ServiceClearCounter);
				    break;
                case NavigationProfile.MainMenuServiceExit:
				    // Explorer is launched first, then the instrument's close action runs, and
				    // then the application closing handler, which receives null arguments.
				    View.LaunchExplorer();
                    Instrument.CloseApplicationAction(false);
				    ApplicationClosingHandler(null, null);
				    break;
			    }
			    break;
			    default:
			        break;

			}
		}

		/// <summary>
		/// Checks if USB drive is pluged or not.
		/// </summary>
		/// <returns>true if drive is pluged else false.</returns>
		private bool CheckUSBDrivePlugged()
		{
			// The presence of the "\Hard Disk" device directory is taken as the sign that the USB
			// drive is plugged in.
			if (Directory.Exists(PathHelper.DevicePath(@"\Hard Disk")))
			{
				return true;
			}
			DisplayInformation("Flash drive not found.");
			return false;
		}

        /// <summary>
        /// Copies sourceFolder to destinationFolder on the drive. The success message is shown only
        /// when no exception was caught. A missing folder shows the exception's own message, and
        /// other I/O errors show a generic one.
        /// </summary>
        private void CopyDirectoryOnHardDisk(string sourceFolder, string destinationFolder)
        {
            if (!CheckUSBDrivePlugged())
            {
                return;
            }

            try
            {
                DirectoryHelper.DirectoryCopy(sourceFolder, destinationFolder, true);
            }
            catch (DirectoryNotFoundException ex)
            {
                DisplayInformation(ex.Message);
                return;
            }
            catch (IOException)
            {
                DisplayInformation("Error during the copy.");
                return;
            }
            DisplayInformation(string.Format("File(s) successfully exported to {0}.", destinationFolder));
        }

		/// <summary>
		/// Occurs when a control item is selected.
		/// </summary>
		/// <remarks>
		/// This notification must arrive on view thread.
		/// </remarks>
		/// <param name="sender">Control object sending this notification.</param>
		/// <param name="args">Item selection notification arguments.</param>
		protected override void ControlItemSelectedHandler(object sender, ControlItemSelectedEventArgs args)
		{
			// Each item's description is written before the base handler runs; profiles not listed
			// here leave the previous text in place.
			switch (args.Profile)
			{
                case NavigationProfile.MainMenuServiceImportDatabase:
					View.ActionDetails = string.Format("Import database from USB flash drive: {0}",
						Path.Combine(DatabaseImportPathOnHardDisk, @"ToutatisDatabase.sdf"));
				    break;
                case NavigationProfile.MainMenuServiceExportDatabase:
					View.ActionDetails = "Export database to USB flash drive";
				    break;
                case NavigationProfile.MainMenuServiceTraceDownload:
					View.ActionDetails = "Export traces to USB flash drive";
				    break;
                case NavigationProfile.MainMenuServiceInspectionTest:
				    View.ActionDetails = "Launch Final Inspection Test";
				    break;
                case NavigationProfile.MainMenuServiceTraceLevel:
					View.ActionDetails = "Modify the trace level";
				    break;
                case NavigationProfile.MainMenuServiceClearAnalysisCounter:
					View.ActionDetails = "Clear Analyses Counters";
				    break;
                case NavigationProfile.MainMenuServiceExit:
					View.ActionDetails = "Exit and launch Windows Explorer";
				    break;
			}
			base.ControlItemSelectedHandler(sender, args);
		}

		/// <summary>
		/// Method to write user information.
		/// </summary>
		/// <param name="information">Desired text information.</param>
		private void DisplayInformation(string information)
		{
			// The text overwrites ActionDetails until the next item selection or message replaces
			// it.
			View.ActionDetails = information;
		}
		#endregion
	}
}
