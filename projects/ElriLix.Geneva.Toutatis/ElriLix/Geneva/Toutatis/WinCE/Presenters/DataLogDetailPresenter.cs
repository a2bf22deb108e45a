/*
 * Builds a read-only detail page for one stored result and prints that result on request.
 * InitializePresentation picks one of two paths using the results repository's filter. Syringe
 * verification results come from the syringe repository and show general data, then statistics per
 * volume result and their replicates. Every other result type comes from the results repository
 * and shows general data, the solution, the blank, titrants, and then the final and replicate
 * values with their equivalence point, temperature, conductivity, alarm and rejection details.
 * Rows are queued on the view in call order and shown by one DisplayInformation call at the end; a
 * missing result returns before that call. ProcessButtonSelected makes the same branch choice for
 * Print and fetches the result again.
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
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;

using ElriLix.Geneva.WinCE.Tools;


namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Presenter over an IInformationView that shows the entry whose id the repositories hold in
    /// SelectedResultId, so that id must be set before the presentation is initialized.
    /// </summary>
    public class DataLogDetailPresenter : Presenter<IInformationView>
    {
        #region Fields

        private const TemperatureUnit _temperatureUnit = TemperatureUnit.Celsius;
        /// <summary>
        /// Source of results used instead of _repository whenever the repository filter's
        /// ResultType is SyringeVerification, both for display and for printing.
        /// </summary>
        private readonly ISyringeVerificationResultsRepository _syringeVerificationResultsRepository;
        /// <summary>
        /// CurrentSettings.VolumeUnit decides how each final-volume title is written, and the
        /// provider is also handed to the printer for syringe printouts.
        /// </summary>
        private readonly ISyringeTestConfigurationProvider _syringeTestConfigurationProvider;
        private readonly ToutatisPrinter _printer;
        /// <summary>
        /// Supplies the Filter that selects the display branch, the ordinary results, and the blank
        /// referenced by a result's BlankDatabaseId.
        /// </summary>
        private readonly IResultsRepository _repository;
        /// <summary>
        /// Its TemperatureUnit formats equivalence point, measured and reference temperatures;
        /// several conductivity rows ignore it and always use Celsius.
        /// </summary>
        private readonly SystemSettings _settings;
        /// <summary>
        /// Gives the syringe size used to turn a current volume into a percentage.
        /// </summary>
        private readonly IBurette _burette;
        #endregion

        #region Constructor

        public DataLogDetailPresenter(IInformationView view,
            IResultsRepository repository,
            IBurette burette,
            SystemSettings settings,
            ToutatisInstrument instrument,
            ISyringeVerificationResultsRepository syringeVerificationResultsRepository,
            ISyringeTestConfigurationProvider syringeTestConfigurationProvider,
            ISystemSettingsProvider settingsProvider)
            : base(view, instrument)
        {
            _syringeTestConfigurationProvider = syringeTestConfigurationProvider;
            _syringeVerificationResultsRepository = syringeVerificationResultsRepository;
            _repository = repository;

            HomeButtonState = true;
            _settings = settings;
            _burette = burette;
            // The printer is captured once from the instrument here, and every later Print press
            // uses that same instance.
            _printer = instrument.Printer;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Queues every row on the view in display order and then shows them; the order of the
        /// calls below is the order the user sees.
        /// </summary>
        protected override void InitializePresentation()
        {            
            View.SetTitleIcon(TitleIcon.Results);
            View.Text = Resources.DataLogViewTitle;

            // The branch depends on the repository filter, not on the selected result itself;
            // ProcessButtonSelected uses the same test so that the screen and the printout come
            // from the same source.
            if (_repository.Filter.ResultType == ResultType.SyringeVerification)
            {
                // Looked up by the syringe repository's own SelectedResultId, not by
                // _repository.SelectedResultId.
                var syringeTestResults = _syringeVerificationResultsRepository.GetSyringeResultsByIdForDetaildatalog(
                    _syringeVerificationResultsRepository.SelectedResultId);
                // Returning here also skips DisplayInformation, so the view shows nothing for a
                // missing syringe result.
                if (syringeTestResults == null) return;
                View.AddTitle(Resources.DataLogDetailGeneral);
                // The general rows are all read from the first volume result, so syringe type,
                // operator, volume and ambient values from later volume results are never shown.
                View.AddPairs(1, Resources.DatalogSyringeDetail,
                    syringeTestResults._syringeTestVolumeResults.FirstOrDefault().SyringeType.ToString());

                View.AddPairs(1, Resources.DataLogDetailOperator,
                    syringeTestResults._syringeTestVolumeResults.FirstOrDefault().Operator);

                View.AddPairs(1, Resources.DatalogSyringeVolume,
                    syringeTestResults._syringeTestVolumeResults.FirstOrDefault().SyringeVolume);

                View.AddPairs(1, Resources.DatalogBarometricPressure,
                    syringeTestResults._syringeTestVolumeResults.FirstOrDefault().BarometricPressure);

                View.AddPairs(1, Resources.DatalogRoomTemperature,
                    syringeTestResults._syringeTestVolumeResults.FirstOrDefault().RoomTemperature);

                View.AddPairs(1, Resources.DatalogRoomHumidity,
                    syringeTestResults._syringeTestVolumeResults.FirstOrDefault().RoomHumidity);

                // Each volume result gets its own section: a final-volume title, five statistic
                // rows, then one titled block per replicate.
                foreach (var syringeTestResult in syringeTestResults._syringeTestVolumeResults)
                {
                    // The size is only needed by the Percent case below.
                    var size = _burette.GetSyringeSize(syringeTestResult.SyringeType);

                    switch (_syringeTestConfigurationProvider.CurrentSettings.VolumeUnit)
                    {
                        // Percent divides the current volume by the syringe size and scales by
                        // 100; a current volume of 2.5 with a size of 5 gives 50, followed by the
                        // unit's description.
                        case SyringeVolumeUnit.Percent:
                            View.AddTitle(Resources.DataLogSyringeDetailFinal +
                                          (syringeTestResult.CurrentVolume/size*100) +
                                          EnumHelper.GetDescription(_syringeTestConfigurationProvider.CurrentSettings.VolumeUnit));
                            break;
                        // mL appends the unit value itself rather than its description; any unit
                        // other than these two adds no title, but the statistic rows still follow.
                        case SyringeVolumeUnit.mL:
                            View.AddTitle(Resources.DataLogSyringeDetailFinal + syringeTestResult.CurrentVolume +
                                          _syringeTestConfigurationProvider.CurrentSettings.VolumeUnit);
                            break;
                    }
                    // Averages use six decimals, the µL error limits two, and the percent error
                    // limits three.
                    View.AddPairs(1, Resources.DatalogAverageMeasurement,
                        ResolutionHelper.ToString(syringeTestResult.AverageVolume, Resolution.SixDecimals));

                    View.AddPairs(1, Resources.DatalogAverageSysErrorInuL,
                        ResolutionHelper.ToString(syringeTestResult.AverageSystematicErrorLimitInuL, Resolution.TwoDecimals));

                    View.AddPairs(1, Resources.DatalogAverageSysErrorInPer,
                        ResolutionHelper.ToString(syringeTestResult.AverageSystematicErrorLimitInPer, Resolution.ThreeDecimals));

                    View.AddPairs(1, Resources.DatalogRandomErrorInuL,
                        ResolutionHelper.ToString(syringeTestResult.RandomErrorInuL, Resolution.TwoDecimals));

                    View.AddPairs(1, Resources.DatalogRandomErrorInPer,
                        ResolutionHelper.ToString(syringeTestResult.RandomErrorInPer, Resolution.ThreeDecimals));

                    // Replicate numbering starts at 1 and restarts for each volume result.
                    if (syringeTestResult.SyringeTestOneReplicateResults.Count > 0)
                    {
                        int count = 1;
                        foreach (var verificationOneReplicateResult in syringeTestResult.SyringeTestOneReplicateResults)
                        {
                            View.AddTitle(Resources.DataLogDetailReplicate + count);
                            View.AddPairs(1, Resources.DatalogReplicateVolume,
                                verificationOneReplicateResult.DispensedVolume.CompleteRepresentation);
                            View.AddPairs(1, Resources.DatalogReplicateTemperature,
                                verificationOneReplicateResult.ProbeTemperature);
                            count++;
                        }
                    }
                }
            }
            else
            {
                // Every non-syringe result type comes through this path.
                var result = _repository.GetItemById(_repository.SelectedResultId);
                if (result == null)
                {
                    return;
                }

                // With exactly one replicate this is false, and the layout drops the Final and
                // Replicate headings and writes each value as its own title.
                var hasReplicates = result.AnalysisResults.Replicates.Count() > 1;
                // For weight-based solutions the header shows only the solution name, and the full
                // solution text is added per analysis further down.
                var weightUnit = result.AnalysisResults.Final.Solution.Amount.IsWeight;
                View.AddTitle(Resources.DataLogDetailGeneral);
                View.AddPairs(1, Resources.DataLogDate, result.Date.ToLongDateString() + " " + result.Date.ToLongTimeString());
                View.AddPairs(1, Resources.DataLogDetailOperator, result.User.Name);
                View.AddPairs(1, Resources.DataLogDetailType, EnumHelper.GetDescription(result.Type));
                View.AddPairs(1, Resources.DataLogDetailApplicationName, result.ApplicationName);                
                // TitrantCalibration always shows the full solution text under the Standard label,
                // QC uses the Standard label, and every other type uses the Sample label.
                switch (result.Type)
                {
                    case ResultType.TitrantCalibration:
                        View.AddPairs(1, Resources.DataLogDetailStandard,
                            result.AnalysisResults.Final.Solution.ToString());
                        break;
                    case ResultType.QC:
                        View.AddPairs(1, Resources.DataLogDetailStandard,
                            weightUnit ? result.AnalysisResults.Final.Solution.Name : result.AnalysisResults.Final.Solution.ToString());
                        break;
                    default:
                        View.AddPairs(1, Resources.DataLogDetailSample,
                            weightUnit ? result.AnalysisResults.Final.Solution.Name : result.AnalysisResults.Final.Solution.ToString());
                        break;
                }

                // Zero means no linked blank; a nonzero id whose record can no longer be found
                // shows the removed-from-database text instead of the blank value.
                if (result.BlankDatabaseId != 0)
                {
                    var blank = _repository.GetItemById(result.BlankDatabaseId);
                    View.AddPairs(1, "Blank", blank != null ? blank.AnalysisResults.Final.ToBlankDisplay() : Resources.DataLogDetailBlankRemovedFromDatabase);
                }

                // QC lists only the first operation that has a titrant; other types list each
                // distinct titrant together with its titer.
                if (result.Type == ResultType.QC)
                {
                    var firstTitrant = result.AnalysisResults.Final.FirstOrDefault(operationResults => operationResults.Titrant != null);
                    if (firstTitrant != null)
                    {
                        View.AddPairs(1, Resources.DataLogTitrant, DataHelper.GetTitrantInformation(firstTitrant.Titrant));
                    }
                }
                else
                {
                    // Titrants are de-duplicated with SameLine, and the first one seen wins; two
                    // operations on the same line produce one titrant row.
                    var uniqueTitrants = new List<Titrant>();
                    foreach (var resultsCopy in result.AnalysisResults.Final.Where(operationResults => operationResults.Titrant != null))
                    {
                        if (!uniqueTitrants.Any(titrant => titrant.SameLine(resultsCopy.Titrant)))
                        {
                            uniqueTitrants.Add(resultsCopy.Titrant);
                            View.AddPairs(1, Resources.DataLogTitrant, resultsCopy.Titrant.ToShortString());

                            if (_repository != null)
                            {
                                // The titer is joined with the description of the nominal
                                // concentration's unit and passed with 2 as the first AddPairs
                                // argument, unlike the titrant row above it.
                                var titrantTiter = string.Format(CultureInfo.CurrentCulture, "{0} {1}",
                                    resultsCopy.Titrant.Titer.ToString(),
                                    EnumHelper.GetDescription(resultsCopy.Titrant.NominalConcentration.Unit));
                                View.AddPairs(2, Resources.ApplicationEdit_TitrantTiter, titrantTiter);
                            }
                        }
                    }
                }

                // Counts only replicate headings, so the replicates are numbered 1 to n wherever
                // Final appears in GetAllItems.
                var i = 0;
                foreach (var analysisResult in result.AnalysisResults.GetAllItems())
                {
                    if (hasReplicates)
                    {
                        // Final is recognised by reference equality with AnalysisResults.Final.
                        if (analysisResult == result.AnalysisResults.Final)
                        {
                            View.AddTitle(Resources.DataLogDetailFinal);
                        }
                        else
                        {
                            ++i;
                            View.AddTitle(Resources.DataLogDetailReplicate + i);
                        }
                    }

                    // Iterate over each result
                    foreach (var operationResult in analysisResult.SelectMany(analysisResults => analysisResults))
                    {
                        // Each operation result writes its name and value, as an indented value
                        // when replicates exist or as a title when they do not.
                        var measuredResult = operationResult.Result;
                        var resultValue = operationResult.Name + ": " + measuredResult;
                        if (hasReplicates)
                        {
                            View.AddValue(1, resultValue);
                        }
                        else
                        {
                            View.AddTitle(resultValue);
                        }

                        // A standard deviation gives a single statistics row in place of the
                        // solution, equivalence point, temperature and conductivity details, which
                        // only appear when it is absent.
                        if (operationResult.StandardDeviation.HasValue)
                        {
                            View.AddValue(1, ResolutionHelper.StatisticToString(operationResult.StandardDeviation,
                                operationResult.RelativeStandardDeviation, measuredResult.Resolution, measuredResult.UnitDescription));
                        }
                        else
                        {
                            // Supplies the full solution text for each weight-based analysis,
                            // matching the header that showed only the name.
                            if ((result.Type != ResultType.TitrantCalibration) && weightUnit)
                            {
                                View.AddPairs(1, result.Type == ResultType.QC ? Resources.DataLogDetailStandard : Resources.DataLogDetailSample, analysisResult.Solution.ToString());
                            }
                            // Equivalence point details are written only on AT instruments;
                            // elsewhere an equivalence point result adds nothing here.
                            var measuredResultValue = operationResult as EquivalencePointResult;
                            if (measuredResultValue != null)
                            {
                                if (Instrument.ModelParameters.InstrumentType == InstrumentType.AT)
                                {
                                    var currentEquivalencePoint = measuredResultValue.EquivalencePoint;
                                    if (currentEquivalencePoint != null)
                                    {
                                        if (currentEquivalencePoint.Status == EquivalencePoint.States.Accepted
                                            || currentEquivalencePoint.Status == EquivalencePoint.States.Accepted)
                                        {
                                            // Formatted as label, then ordinate, volume, time and
                                            // temperature separated by dashes, for example "EP:
                                            // 7.0 - 12.5 - 30 - 25.0 °C".
                                            var epResults = string.Format(CultureInfo.CurrentCulture, "{0}: {1} - {2} - {3} - {4}",
                                                Resources.DataLogDetailEP, currentEquivalencePoint.Ordinate, currentEquivalencePoint.Volume,
                                                currentEquivalencePoint.Time, operationResult.Temperature.ToString(_settings.TemperatureUnit));
                                            View.AddValue(1, epResults);

                                            if (currentEquivalencePoint.Status != EquivalencePoint.States.Accepted)
                                            {
                                                View.AddPairs(2, Resources.DataLogDetailStatus, EnumHelper.GetDescription(currentEquivalencePoint.Status));
                                            }
                                        }
                                        else
                                        {
                                            // A point that is not accepted shows just its status
                                            // description next to the EP label.
                                            View.AddPairs(1, Resources.DataLogDetailEP, EnumHelper.GetDescription(currentEquivalencePoint.Status));
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Conductivity takes precedent
                                if ((operationResult.Result as Conductivity) != null)
                                {
                                    // Temperature is shown only for MeasurementResult items whose
                                    // value is not NaN; conductivity uses a different label from
                                    // other measurements.
                                    var testMeasurement = operationResult as MeasurementResult;
                                    if (testMeasurement != null && !double.IsNaN(operationResult.Temperature.Value))
                                    {
                                        View.AddPairs(1, Resources.MeasuredTemperature1, operationResult.Temperature.ToString(_settings.TemperatureUnit));
                                    }
                                }
                                else
                                {
                                    var testMeasurement = operationResult as MeasurementResult;
                                    if (testMeasurement != null && !double.IsNaN(operationResult.Temperature.Value))
                                    {
                                        View.AddPairs(1, Resources.DataLogDetailTemperature, operationResult.Temperature.ToString(_settings.TemperatureUnit));
                                    }
                                }

                                // Compensation rows follow the conductivity's compensation type; a
                                // type not listed in this switch adds no rows.
                                if ((operationResult.Result as Conductivity) != null)
                                {
                                    switch ((operationResult.Result as Conductivity).CompensationType)
                                    {
                                        // Linear shows the reference temperature twice, once in
                                        // the settings unit and once in Celsius under the
                                        // conductivity label, and writes the coefficient in
                                        // invariant culture.
                                        case ConductivityTemperatureCompensationType.Linear:
                                            View.AddPairs(1, Resources.CompensationType, 
                                                (operationResult.Result as Conductivity).CompensationType.ToString());
                                            View.AddPairs(1, Resources.ReferenceTemperature, 
                                                (operationResult.Result as Conductivity).ReferenceTemperature.ToString(_settings.TemperatureUnit));
                                            View.AddPairs(1, Resources.TemperatureCoefficient, string.Format("{0} {1}", 
                                                (operationResult.Result as Conductivity).TemperatureCoefficient.ToString(CultureInfo.InvariantCulture),
                                                Resources.TemperatureCoefficientUnit));
                                            View.AddPairs(1, string.Format("{0} ({1})", 
                                                Resources.TemperatureConductivity, operationResult.Name), 
                                                (operationResult.Result as Conductivity).ReferenceTemperature.ToString(TemperatureUnit.Celsius));
                                            View.AddPairs(1, Resources.MeasuredTemp, 
                                                operationResult.Temperature.ToString(TemperatureUnit.Celsius));
                                            break;
                                        // The two natural-water modes show fixed 25 °C and 20 °C
                                        // texts instead of a stored reference temperature.
                                        case ConductivityTemperatureCompensationType.NaturalWater25C:
                                            View.AddPairs(1, Resources.CompensationType, 
                                                Resources.NaturalWater25C);
                                            View.AddPairs(1, string.Format("{0} ({1})", 
                                                Resources.TemperatureConductivity, operationResult.Name), 
                                                Resources.Temp25C);
                                            View.AddPairs(1, Resources.MeasuredTemp, 
                                                operationResult.Temperature.ToString(TemperatureUnit.Celsius));
                                            break;
                                        case ConductivityTemperatureCompensationType.NaturalWaterGermanDrinkingWaterRegulation20C:
                                            View.AddPairs(1, Resources.CompensationType, 
                                                Resources.NaturalWaterGermanDrinkingWaterRegulation20C);
                                            View.AddPairs(1, string.Format("{0} ({1})", 
                                                Resources.TemperatureConductivity, operationResult.Name), 
                                                Resources.Temp20C);
                                            View.AddPairs(1, Resources.MeasuredTemp, 
                                                operationResult.Temperature.ToString(TemperatureUnit.Celsius));
                                            break;
                                        // With no compensation, only the measured temperature in
                                        // Celsius follows the type row.
                                        case ConductivityTemperatureCompensationType.None:
                                            View.AddPairs(1, Resources.CompensationType, 
                                                Resources.None);
                                            View.AddPairs(1, Resources.MeasuredTemp, 
                                                operationResult.Temperature.ToString(TemperatureUnit.Celsius));
                                            break;
                                    }
                                }
                            }
                        }

                        // Alarm names are listed whenever any alarm flag is set.
                        if (operationResult.Alarms != ResultAlarms.None)
                        {
                            View.AddPairs(1, Resources.DataLogDetailAlarms, operationResult.Alarms.GetLocalizedValues());
                        }

                        // The rejected marker is added after every operation result of a rejected
                        // analysis, so an analysis with three values shows it three times.
                        if (analysisResult.Rejected)
                        {
                            View.AddValue(1, Resources.Rejected);
                        }

                        // A blank line separates operation results only in the replicate layout.
                        if (hasReplicates)
                        {
                            View.AddNewLine();
                        }
                    }
                }
            }

            // Shows everything queued above; the early returns on missing results never reach this
            // call.
            View.DisplayInformation();
        }

        /// <summary>
        /// Offers Cancel and Print, with the third button slot empty.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Cancel, ButtonState.Print, ButtonState.None);
        }

        /// <summary>
        /// Handles Print here and passes every other button to the base presenter.
        /// </summary>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Print:
                    if (_repository.Filter.ResultType == ResultType.SyringeVerification)
                    {
                        // The result is fetched again at print time instead of reusing the one
                        // that was displayed.
                        var syringeTestResults =
                            _syringeVerificationResultsRepository.GetSyringeResultsByIdForDetaildatalog(_syringeVerificationResultsRepository
                            .SelectedResultId);
                        
                        var printSyringeResults = _printer.PrintDetailedResultForSyringe(syringeTestResults, _burette, 
                                _syringeTestConfigurationProvider, _settings);
                        // Only a Disconnected state raises the error box; any other print state
                        // ends silently at the break.
                        if (printSyringeResults == ToutatisPrinter.PrintState.Disconnected)
                        {
                            View.ShowUserMessageBox(Resources.PrinterError, UserMessageBoxType.Error, null);
                            return;
                        }
                    }
                    else
                    {
                        // Uses the same selected id as the display path, so the printout matches
                        // the shown entry.
                        var result = _repository.GetItemById(_repository.SelectedResultId);
                        var printSyringeResults = _printer.PrintDataLogDetailedResult(result);
                        if (printSyringeResults == ToutatisPrinter.PrintState.Disconnected)
                        {
                            View.ShowUserMessageBox(Resources.PrinterError, UserMessageBoxType.Error, null);
                            return;
                        }
                    }

                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
        #endregion
    }
}
