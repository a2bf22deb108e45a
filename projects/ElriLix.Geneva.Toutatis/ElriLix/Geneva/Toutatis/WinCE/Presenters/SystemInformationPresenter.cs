/*
 * Builds the system information screen and a matching record that can be printed.
 * InitializePresentation reads the instrument, motherboard, database, registry, battery and system
 * settings, writes label/value rows to the view, then adds sections for each connected smart
 * probe, for the syringes with their titrants, and for the analysis counters. Most of the same
 * values are copied into the ToutatisSystemInformation field as the rows are built.
 * ProcessButtonSelected sends that field to the instrument's printer when Print is chosen, so it
 * relies on InitializePresentation having run first. Any other button goes to the base presenter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.Printer;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using ButtonState = ElriLix.Geneva.Toutatis.WinCE.ButtonState;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Presenter of the system information view
    /// </summary>
    public class SystemInformationPresenter : Presenter<IInformationView>
    {
        /// <summary>
        /// The toutatis system information object associated to this view
        /// </summary>
        private ToutatisSystemInformation _toutatisSystemInformation;

        /// <summary>
        /// The probe connector
        /// </summary>
        private readonly ISmartProbeConnector _probeConnector;

        /// <summary>
        /// The system settings
        /// </summary>
        private readonly SystemSettings _systemSettings;

        /// <summary>
        /// The MotherBoard Information
        /// </summary>
        private readonly IMotherBoardInformation _motherBoardInfo;

        /// <summary>
        /// The Database version manager
        /// </summary>
        private readonly IDatabaseVersionManager _databaseVersionManager;

        /// <summary>
        /// ApplicationSorter
        /// </summary>
        private readonly IApplicationSorter _applicationSorter;

        /// <summary>
        /// Initializes a new instance of the SystemInformationPresenter class using the given view and model.
        /// </summary>
        /// <param name="view">The view of this presenter</param>
        /// <param name="probeConnector">The probe connector</param>
        /// <param name="motherBoardInfo">The motherboard information service</param>
        /// <param name="systemSettings">The system settings</param>
        /// <param name="instrument">The current instrument</param>
        /// <param name="databaseVersionManager">The database version manager</param>
        /// <param name="applicationSorter">The application sorter</param>
        public SystemInformationPresenter(
            IInformationView view,
            ISmartProbeConnector probeConnector,
            IMotherBoardInformation motherBoardInfo,
            SystemSettings systemSettings,
            ToutatisInstrument instrument,
            IDatabaseVersionManager databaseVersionManager,
            IApplicationSorter applicationSorter)
            : base(view, instrument)
        {
            // The constructor only stores its dependencies; nothing is read from them until
            // InitializePresentation runs.
            _probeConnector = probeConnector;
            _systemSettings = systemSettings;
            _motherBoardInfo = motherBoardInfo;
            _databaseVersionManager = databaseVersionManager;
            _applicationSorter = applicationSorter;
        }

        /// <summary>
        /// Initialize the view
        /// </summary>
        protected override void InitializePresentation()
        {
            // Logs the navigation, with the presenter's ToString as the argument.
            Logger.Log(LoggerSeverity.Information, "NAV", "{0} - InitializePresentation", this);

            // Turns on the Home and Print button flags before any content is built.
            HomeButtonState = true;
            PrintButtonState = true;
            View.SetTitleIcon(TitleIcon.Information);
            // Starts the printable record. Its lists start empty and its counters start at zero;
            // the steps below fill them. The battery text is the voltage, a space, then the
            // low-voltage warning or an empty string, so a normal reading ends with a trailing
            // space.
            _toutatisSystemInformation = new ToutatisSystemInformation
                {
                    InstrumentInformation = new InstrumentInfo
                        {
                            ModelName = Instrument.ModelParameters.ModelName,
                            SoftwareVersion = Instrument.SoftwareVersion,
                            OsVersion = _motherBoardInfo.OsVersion,
                            MacAddress = _motherBoardInfo.MacAddress,
                            IpAddress = _motherBoardInfo.IpAddress,
                            DataBaseVersion = _databaseVersionManager.Version.ToString(CultureInfo.CurrentCulture),
                            DeviceName = RegistryHelper.GetDeviceName(),
                            BatteryVoltage = BatteryVoltageDriver.BatteryVoltage + " " + (BatteryVoltageDriver.IsBatteryVoltageLow ? Resources.BatteryVoltageLow : string.Empty)
                        },
                    ProbeInformations = new List<ProbeDetails>(),
                    ReagentInformations = new List<ReagentDetails>(),
                    SyringeInformations = new List<SyringeDetails>(),
                    TotalAnalyzesSinceLastService = 0,
                    TotalAnalyzes = 0
                };

            // The view gets its own rows, built from the same sources as the record. The software
            // row here joins both versions as "version (OS x)", while the record keeps the two
            // values separate.
            View.AddTitle(Resources.InstrumentInformation);
            View.AddPairs(1, Resources.ModelName, Instrument.ModelParameters.ModelName);
            View.AddPairs(1, Resources.SWVersion, Instrument.SoftwareVersion + " (OS " + _motherBoardInfo.OsVersion + ")");
            View.AddPairs(1, Resources.MacAddress, _motherBoardInfo.MacAddress);
            View.AddPairs(1, Resources.IpAddress, _motherBoardInfo.IpAddress);
            View.AddPairs(1, Resources.DatabaseVersion, _databaseVersionManager.Version.ToString(CultureInfo.CurrentCulture));
            View.AddPairs(1, Resources.SystemDeviceName, RegistryHelper.GetDeviceName());
            // On screen the low-voltage warning goes in a separate argument rather than being
            // appended to the voltage as it is in the record.
            View.AddPairsWithWarning(1, Resources.BatteryVoltage, BatteryVoltageDriver.BatteryVoltage, BatteryVoltageDriver.IsBatteryVoltageLow ? Resources.BatteryVoltageLow : string.Empty);
            // The code from PasswordForgottenCodeCalculator is zero-padded to nine digits, so 1234
            // shows as "000001234". It is shown only and never stored in the record, so it is not
            // printed.
            View.AddPairs(1, Resources.SystemSecurityPFC, string.Format("{0:000000000}", PasswordForgottenCodeCalculator.Calculate(_systemSettings.SecurityPassword)));
            // Each probe from the connector's enumeration becomes one ProbeDetails entry.
            foreach (ISmartProbe smartProbeDescription in _probeConnector)
            {
                var probeDetail = new ProbeDetails
                    {
                        Electrode = new ElectrodeSelectionParameters
                            {
                                PreferredName = smartProbeDescription.Name
                            },
                        FirstUsedDate = smartProbeDescription.FirstUsedDate,
                        SerialNumber = smartProbeDescription.SerialNumber,
                        SoftwareVersion = smartProbeDescription.SoftwareVersion
                    };
                // Stays Unknown when no instrument COM port has the probe's ComName. When several
                // match, the break keeps the first.
                ComOrder comOrder = ComOrder.Unknown;
                foreach (ComPort port in Instrument.ComPorts.Where(port => smartProbeDescription.ComName == port.Name))
                {
                    comOrder = port.Order;
                    break;
                }

                // Port labels are strings: First gives "1", Second gives "2", and any other order
                // gives the localized unknown-port text.
                switch (comOrder)
                {
                    case ComOrder.First:
                        probeDetail.Port = "1";
                        break;
                    case ComOrder.Second:
                        probeDetail.Port = "2";
                        break;
                    default:
                        probeDetail.Port = Resources.ElectrodePortUnknown;
                        break;
                }

                _toutatisSystemInformation.ProbeInformations.Add(probeDetail);
            }

            // The probes are shown ordered by their port string, so port "1" comes before "2". An
            // unknown port sorts by its resource text. The title format puts the port before the
            // probe name.
            foreach (ProbeDetails probeDetails in _toutatisSystemInformation.ProbeInformations.OrderBy(probeDetails => probeDetails.Port))
            {
                View.AddTitle(string.Format(CultureInfo.InvariantCulture, "{0} {2}: {1}", Resources.Probe, probeDetails.Electrode.PreferredName, probeDetails.Port));
                // The first-used date is optional. When it is present it is shown as a
                // culture-specific short date; when it is absent the row is left out.
                if (probeDetails.FirstUsedDate != null)
                {
                    string firstUsedString = probeDetails.FirstUsedDate.Value.ToString("d", CultureInfo.CurrentCulture);
                    View.AddPairs(1, Resources.FirstUsed, firstUsedString);
                }

                View.AddPairs(1, Resources.SerialNumber, probeDetails.SerialNumber);
                View.AddPairs(1, Resources.SWVersion, probeDetails.SoftwareVersion);
            }

            // Only a count of exactly one takes the single-syringe branch, which uses the generic
            // syringe label and the first titrant line. Any other count takes the second branch,
            // which reads parameters at index 0 and 1.
            if (Instrument.ModelParameters.NumberOfSyringes == 1)
            {
                View.AddTitle(string.Format(CultureInfo.InvariantCulture, "{0}: {1}", Resources.Syringe, Instrument.ModelParameters.SyringesParameters[0]));

                // The titrant row appears only when a first-line titrant is set.
                if (_applicationSorter.TitrantFirstLine != null)
                {
                    View.AddPairs(1, Resources.TitrantTitle, _applicationSorter.TitrantFirstLine.ToString());
                }


                // The record's syringe name is built with the same format and values as the title
                // shown above it.
                var syringeDetail = new SyringeDetails { Name = string.Format(CultureInfo.InvariantCulture, "{0}: {1}", Resources.Syringe, Instrument.ModelParameters.SyringesParameters[0]) };
                _toutatisSystemInformation.SyringeInformations.Add(syringeDetail);
            }
            else
            {
                //Syringe 1
                View.AddTitle(string.Format(CultureInfo.InvariantCulture, "{0}: {1}", SyringeId.One.GetDescription(), Instrument.ModelParameters.SyringesParameters[0]));

                // In the two-syringe layout the first titrant line belongs to syringe one.
                if (_applicationSorter.TitrantFirstLine != null)
                {
                    View.AddPairs(1, Resources.TitrantTitle, _applicationSorter.TitrantFirstLine.ToString());
                }

                //Syringe 2
                View.AddTitle(string.Format(CultureInfo.InvariantCulture, "{0}: {1}", SyringeId.Two.GetDescription(), Instrument.ModelParameters.SyringesParameters[1]));
                // The second titrant line belongs to syringe two and is shown only when it is set.
                if (_applicationSorter.TitrantSecondLine != null)
                {
                    View.AddPairs(1, Resources.TitrantTitle, _applicationSorter.TitrantSecondLine.ToString());
                }

                // Two syringe entries are added in order, one then two, and each reuses the text
                // of its view title.
                var syringeDetail1 = new SyringeDetails { Name = string.Format(CultureInfo.InvariantCulture, "{0}: {1}", SyringeId.One.GetDescription(), Instrument.ModelParameters.SyringesParameters[0]) };
                _toutatisSystemInformation.SyringeInformations.Add(syringeDetail1);
                var syringeDetail2 = new SyringeDetails { Name = string.Format(CultureInfo.InvariantCulture, "{0}: {1}", SyringeId.Two.GetDescription(), Instrument.ModelParameters.SyringesParameters[1]) };
                _toutatisSystemInformation.SyringeInformations.Add(syringeDetail2);
            }

            // The reagent list is built from both titrant lines whatever the syringe count,
            // skipping nulls. With one syringe, a non-null second titrant still goes into the
            // printed record even though it is not shown on screen.
            Titrant[] titrants = new[] { _applicationSorter.TitrantFirstLine, _applicationSorter.TitrantSecondLine };
            foreach (Titrant titrant in titrants.Where(titrant => titrant != null))
            {
                _toutatisSystemInformation.ReagentInformations.Add(new ReagentDetails { Reagent = titrant });
            }

            // A blank line separates the counters from the syringe sections. The counters are
            // written with level 0, while the rows above use 1.
            View.AddNewLine();
            // The counters are formatted with the invariant culture, unlike the dates and database
            // version, which use the current culture.
            View.AddPairs(0, Resources.AnalysesBetweenService, _systemSettings.NumberOfAnalysisSinceLastService.ToString(CultureInfo.InvariantCulture));
            View.AddPairs(0, Resources.TotalAnalyses, _systemSettings.TotalNumberOfAnalysis.ToString(CultureInfo.InvariantCulture));

            // The counters are copied into the record last, so a print shows the same values as
            // the screen.
            _toutatisSystemInformation.TotalAnalyzesSinceLastService = _systemSettings.NumberOfAnalysisSinceLastService;
            _toutatisSystemInformation.TotalAnalyzes = _systemSettings.TotalNumberOfAnalysis;
            // Called after every row has been added, so the view is shown with its full content.
            View.DisplayInformation();
        }

        /// <summary>
        /// Updates the state of the buttons
        /// </summary>
        protected override void UpdateButtonsState()
        {
            // The second button shows Scroll only when the view reports that its content is
            // scrollable; otherwise it shows None.
            View.SetButtonsState(ButtonState.Home, View.IsScrollable ? ButtonState.Scroll : ButtonState.None, ButtonState.None);
        }

        /// <summary>
        /// Processes the button selected by the end user
        /// </summary>
        /// <param name="buttonState">The button selected</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            // Print passes the record built in InitializePresentation to the instrument's printer,
            // not the rows shown in the view.
            switch (buttonState)
            {
                case ButtonState.Print:
                    Instrument.Printer.PrintSystemInformations(_toutatisSystemInformation);
                    break;
                default:
                    // Every other button, such as Home, is handled by the base presenter.
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
