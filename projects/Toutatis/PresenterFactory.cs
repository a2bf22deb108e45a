/*
 * Maps each PresentableId to a presenter object resolved from a Ninject kernel, so the choice of
 * presenter type lives in one switch and object construction is left to the kernel's bindings. The
 * constructor stores the kernel and resolves one ILogger from it right away. That logger serves
 * the factory's own messages and is handed out unchanged by CreateLogger. GetPresenter picks the
 * concrete presenter type for the requested id, asks the kernel for an instance, writes the
 * requested id onto it and returns it. Ids that are Unknown, have no case, or resolve to null are
 * logged as errors and yield null, so callers must check the result before using it.
 */
namespace ElriLix.Geneva.Toutatis.WinCE
{
    using ElriLix.Geneva.Toutatis.WinCE.Presenters;
    using ElriLix.Geneva.WinCE.Tools;
    using Ninject;

    /// <summary>
    /// Toutatis presenter factory implementation.
    /// </summary>
    internal class PresenterFactory : IPresenterFactory
    {
        #region fields

        /// <summary>
        /// Appears in log text only. It is the source argument of the constructor's log call and
        /// the {0} argument of every GetPresenter error message, so renaming it changes log output
        /// and nothing else.
        /// </summary>
        private const string ClassName = "PresenterFactory";

        /// <summary>
        /// Every presenter comes from this kernel. Whether a call returns a fresh instance or a
        /// shared one depends on the kernel's bindings, not on this class.
        /// </summary>
        private readonly IKernel _kernel;
        /// <summary>
        /// Resolved once at construction and then reused, so CreateLogger and all three error paths
        /// in GetPresenter write through the same logger instance.
        /// </summary>
        private readonly ILogger _logger;

        #endregion fields

        #region constructors

        /// <summary>
        /// Initializes a new instance of the PresenterFactory class.
        /// </summary>
        /// <param name="kernel">An implementation of <see cref="IKernel"/>.</param>
        public PresenterFactory(IKernel kernel)
        {
            // The kernel must be stored before the next line, which resolves the logger through
            // the field. A null kernel is not checked here, so construction cannot succeed without
            // a usable kernel.
            _kernel = kernel;
            // ILogger has to be resolvable from the kernel before this factory is built. If
            // Ninject cannot activate it, the constructor fails here and no factory exists.
            _logger = _kernel.Get<ILogger>();

            // Runs only after _logger is assigned. It logs at Information with ClassName as the
            // source and "CTOR" as the message.
            _logger.Log(LoggerSeverity.Information, ClassName, "CTOR");
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// Creates a <see cref="ILogger"/>.
        /// </summary>
        /// <returns>A <see cref="ILogger"/>.</returns>
        public ILogger CreateLogger()
        {
            // Despite the name, nothing is created. Every call returns the single logger resolved
            // in the constructor.
            return _logger;
        }

        /// <summary>
        /// Gets a <see cref="IPresentable"/> implementation
        /// </summary>
        /// <param name="id">Identifies the type of <see cref="IPresentable"/>.</param>
        /// <returns>A <see cref="IPresentable"/> implementation.</returns>
        public IPresentable GetPresenter(PresentableId id)
        {
            // Left unassigned on purpose. Every case that ends in break assigns it, and every
            // other path returns first. That is what lets the compiler accept the read after the
            // switch, so any new case must do one of the two.
            IPresentable presenter;

            // C# rejects duplicate case labels, so each id maps to at most one presenter type. The
            // order of the cases has no effect on the result.
            switch (id)
            {
                // Unknown is treated as a caller error. It is logged under the "NAV" tag and null
                // is returned before the kernel is asked for anything, so no Id is written.
                case PresentableId.Unknown:
                    _logger.Log(LoggerSeverity.Error, "NAV", "{0}.GetPresenter: 'Unknown' presenter requested", ClassName);
                    return null;

                // Each case below has the same shape: resolve one concrete type, then break to the
                // shared null check and Id assignment.
                case PresentableId.Main:
                    presenter = _kernel.Get<MainPresenter>();
                    break;

                case PresentableId.SystemInformation:
                    presenter = _kernel.Get<SystemInformationPresenter>();
                    break;

                case PresentableId.SystemTurnOff:
                    presenter = _kernel.Get<TurnOffPresenter>();
                    break;

                case PresentableId.Maintenance:
                    presenter = _kernel.Get<MaintenancePresenter>();
                    break;

                // Purge selection and the purge itself are separate ids with separate presenter
                // types.
                case PresentableId.MaintenancePurgeSelection:
                    presenter = _kernel.Get<PurgeSelectionPresenter>();
                    break;

                case PresentableId.MaintenancePurge:
                    presenter = _kernel.Get<PurgePresenter>();
                    break;

                // The id is singular (EmptyingSyringe) while the type is plural
                // (EmptyingSyringesPresenter). Match each spelling exactly as written when
                // editing.
                case PresentableId.MaintenanceEmptyingSyringe:
                    presenter = _kernel.Get<EmptyingSyringesPresenter>();
                    break;

                case PresentableId.MaintenanceSyringeManualActivation:
                    presenter = _kernel.Get<SyringeManualActivationPresenter>();
                    break;

                case PresentableId.MaintenanceSyringeManagement:
                    presenter = _kernel.Get<SyringeManagementPresenter>();
                    break;

                case PresentableId.MaintenancePumpManualActivation:
                    presenter = _kernel.Get<ManualPumpActivationPresenter>();
                    break;

                case PresentableId.MaintenanceStirringManualActivation:
                    presenter = _kernel.Get<StirringManualActivationPresenter>();
                    break;

                case PresentableId.MaintenancePumpCassetteReplacement:
                    presenter = _kernel.Get<PumpCassetteReplacementPresenter>();
                    break;

                case PresentableId.MaintenanceReagentReplacement:
                    presenter = _kernel.Get<ReagentReplacementPresenter>();
                    break;

                case PresentableId.MaintenanceLiveMeasure:
                    presenter = _kernel.Get<LiveMeasurePresenter>();
                    break;

                case PresentableId.MaintenanceSchedule:
                    presenter = _kernel.Get<MaintenanceSchedulePresenter>();
                    break;

                // The id names a selection step for syringe verification, but the type resolved is
                // the general SyringeSelectionPresenter.
                case PresentableId.SyringeSelectionForSyringeVerification:
                    presenter = _kernel.Get<SyringeSelectionPresenter>();
                    break;

                // The syringe test ids from here to MaintenanceSyringeTestDetailResult each
                // resolve their own presenter type.
                case PresentableId.MaintenanceSyringeTestLicense:
                    presenter = _kernel.Get<SyringeTestLicensePresenter>();
                    break;

                case PresentableId.MaintenanceSyringeTestRun:
                    presenter = _kernel.Get<SyringeTestRunPresenter>();
                    break;

                case PresentableId.MaintenanceSyringeTestStart:
                    presenter = _kernel.Get<SyringeTestStartPresenter>();
                    break;

                case PresentableId.MaintenanceBuretteTestConfiguration:
                    presenter = _kernel.Get<BuretteTestConfigurationPresenter>();
                    break;

                // A completion id resolves SyringeTestResultPresenters. Id names and type names do
                // not always match, so look up the type here rather than inferring it from the id.
                case PresentableId.MaintenanceSyringeTestCompletion:
                    presenter = _kernel.Get<SyringeTestResultPresenters>();
                    break;

                case PresentableId.MaintenanceSyringeTestGridResults:
                    presenter = _kernel.Get<SyringeTestGridResultsPresenter>();
                    break;

                case PresentableId.MaintenanceSyringeTestDetailResult:
                    presenter = _kernel.Get<SyringeTestDetailResultPresenter>();
                    break;

                case PresentableId.MaintenanceSummary:
                    presenter = _kernel.Get<MaintenanceSummaryPresenter>();
                    break;

                case PresentableId.CleanElectrodeSelection:
                    presenter = _kernel.Get<CleanElectrodeSelectionPresenter>();
                    break;

                // This id resolves MaintenanceTaskEditorInputPresenter, not the
                // NumericInputPresenter used for ElectrodeCalibrationSolutionEntering further
                // down.
                case PresentableId.TaskEditorNumericInputPresenter:
                    presenter = _kernel.Get<MaintenanceTaskEditorInputPresenter>();
                    break;

                case PresentableId.BalanceTesting:
                    presenter = _kernel.Get<BalancePresenter>();
                    break;

                // The four CleanElectrode wait and in-liquid ids each have their own type, so each
                // step gets a distinct presenter instance.
                case PresentableId.CleanElectrodeWaitAcid:
                    presenter = _kernel.Get<CleanElectrodeWaitAcidPresenter>();
                    break;

                case PresentableId.CleanElectrodeInAcid:
                    presenter = _kernel.Get<CleanElectrodeInAcidPresenter>();
                    break;

                case PresentableId.CleanElectrodeWaitWater:
                    presenter = _kernel.Get<CleanElectrodeWaitWaterPresenter>();
                    break;

                case PresentableId.CleanElectrodeInWater:
                    presenter = _kernel.Get<CleanElectrodeInWaterPresenter>();
                    break;

                // Error is an ordinary case. Its presenter goes through the same null check and Id
                // assignment as every other screen.
                case PresentableId.Error:
                    presenter = _kernel.Get<ErrorPresenter>();
                    break;

                case PresentableId.Calibration:
                    presenter = _kernel.Get<CalibratePresenter>();
                    break;

                case PresentableId.CalibrationVolumeApplicationSelection:
                    presenter = _kernel.Get<VolumeCalibrationApplicationSelectionPresenter>();
                    break;

                // Titrant calibration ids spell the prefix in two ways (CalibrationTitrant… and
                // TitrantCalibration…). Both forms are valid cases.
                case PresentableId.CalibrationTitrantLaunch:
                    presenter = _kernel.Get<TitrantCalibrationLaunchPresenter>();
                    break;

                case PresentableId.TitrantCalibrationStart:
                    presenter = _kernel.Get<TitrantCalibrationStartPresenter>();
                    break;

                case PresentableId.TitrantCalibrationWeightInput:
                    presenter = _kernel.Get<TitrantCalibrationWeightInputPresenter>();
                    break;

                // The id says SaveOrRejectExit while the type says SaveOrExit. Both names are used
                // exactly as written.
                case PresentableId.TitrantCalibrationExitSaveOrRejectExit:
                    presenter = _kernel.Get<TitrantCalibrationExitSaveOrExitPresenter>();
                    break;

                case PresentableId.TitrantCalibrationContinue:
                    presenter = _kernel.Get<TitrantCalibrationContinuePresenter>();
                    break;

                // Two ids fall through to one type, so the Id written after the switch is the only
                // thing on the instance that tells them apart. For example, requesting
                // CalibrationEndPointLaunch returns a CalibrationLaunchPresenter whose Id is
                // CalibrationEndPointLaunch.
                case PresentableId.ElectrodeCalibrationLaunch:
                case PresentableId.CalibrationEndPointLaunch:
                    presenter = _kernel.Get<CalibrationLaunchPresenter>();
                    break;

                case PresentableId.ElectrodeCalibrationStart:
                    presenter = _kernel.Get<CalibrationStartPresenter>();
                    break;

                case PresentableId.ElectrodeCalibrationApplicationSelection:
                    presenter = _kernel.Get<CalibrationApplicationSelectionPresenter>();
                    break;

                case PresentableId.ElectrodeCalibrationSolutionResult:
                    presenter = _kernel.Get<CalibrationSolutionResultPresenter>();
                    break;

                case PresentableId.ElectrodeCalibrationResult:
                    presenter = _kernel.Get<CalibrationResultPresenter>();
                    break;

                case PresentableId.ElectrodeCalibrationMeasurement:
                    presenter = _kernel.Get<CalibrationMeasurementPresenter>();
                    break;

                case PresentableId.ElectrodeCalibrationStirringDelay:
                    presenter = _kernel.Get<CalibrationStirringDelayPresenter>();
                    break;

                // This id has no Electrode prefix, unlike its neighbours, yet it sits in the same
                // group of calibration presenters.
                case PresentableId.CalibrationProbeInformation:
                    presenter = _kernel.Get<CalibrationProbeInformationPresenter>();
                    break;

                case PresentableId.ElectrodeCalibrationSolutionInformation:
                    presenter = _kernel.Get<CalibrationSolutionInformationPresenter>();
                    break;

                // Solution entry resolves the general NumericInputPresenter rather than a
                // calibration-specific type.
                case PresentableId.ElectrodeCalibrationSolutionEntering:
                    presenter = _kernel.Get<NumericInputPresenter>();
                    break;

                // The DataLog ids split into filter and results variants for view, delete and
                // export, plus detail and electrode-calibration screens. Each resolves a distinct
                // type.
                case PresentableId.DataLog:
                    presenter = _kernel.Get<DataLogPresenter>();
                    break;

                case PresentableId.DataLogFilterView:
                    presenter = _kernel.Get<DataLogFilterViewPresenter>();
                    break;

                case PresentableId.DataLogFilterDelete:
                    presenter = _kernel.Get<DataLogFilterDeletePresenter>();
                    break;

                case PresentableId.DataLogFilterExport:
                    presenter = _kernel.Get<DataLogFilterExportPresenter>();
                    break;

                case PresentableId.DataLogResultsView:
                    presenter = _kernel.Get<DataLogResultsViewPresenter>();
                    break;

                case PresentableId.DataLogResultsDelete:
                    presenter = _kernel.Get<DataLogResultsDeletePresenter>();
                    break;

                case PresentableId.DataLogResultsExport:
                    presenter = _kernel.Get<DataLogResultsExportPresenter>();
                    break;

                case PresentableId.DataLogElectrodeCalibrationResultsExport:
                    presenter = _kernel.Get<DataLogElectrodeCalibrationResultsExportPresenter>();
                    break;

                case PresentableId.DataLogDetail:
                    presenter = _kernel.Get<DataLogDetailPresenter>();
                    break;

                case PresentableId.DataLogElectrodeCalibrationsView:
                    presenter = _kernel.Get<DataLogElectrodeCalibrationsPresenter>();
                    break;

                // The SystemSettings_ ids use underscores in their names. Each one maps to a
                // System…Presenter type.
                case PresentableId.SystemSettings:
                    presenter = _kernel.Get<SettingsPresenter>();
                    break;

                case PresentableId.SystemSettings_DeviceName:
                    presenter = _kernel.Get<SystemDeviceNamePresenter>();
                    break;

                case PresentableId.SystemSettings_Brightness:
                    presenter = _kernel.Get<SystemBrightnessPresenter>();
                    break;

                case PresentableId.SystemSettings_DateTime:
                    presenter = _kernel.Get<SystemDateTimePresenter>();
                    break;

                case PresentableId.SystemSettings_AutoShutOff:
                    presenter = _kernel.Get<SystemAutoShutoffPresenter>();
                    break;

                case PresentableId.SystemSettings_Language:
                    presenter = _kernel.Get<SystemLanguagePresenter>();
                    break;

                case PresentableId.SystemSettings_Sounds:
                    presenter = _kernel.Get<SystemSoundsPresenter>();
                    break;

                case PresentableId.SystemSettings_Operators:
                    presenter = _kernel.Get<SystemOperatorsPresenter>();
                    break;

                // The operator ids for new, select, edit and delete each resolve a separate
                // presenter. None of them shares a type with another.
                case PresentableId.SystemSettings_Operator_New:
                    presenter = _kernel.Get<SystemOperatorNewPresenter>();
                    break;

                case PresentableId.SystemSettings_Operator_Select:
                    presenter = _kernel.Get<SystemOperatorSelectPresenter>();
                    break;

                case PresentableId.SystemSettings_Operator_Edit:
                    presenter = _kernel.Get<SystemOperatorEditPresenter>();
                    break;

                case PresentableId.SystemSettings_Operator_Delete:
                    presenter = _kernel.Get<SystemOperatorDeletePresenter>();
                    break;

                case PresentableId.SystemSettings_Security:
                    presenter = _kernel.Get<SystemSecurityPresenter>();
                    break;

                // The password id and the password checker id are separate cases with separate
                // types.
                case PresentableId.SystemSettings_Security_Password:
                    presenter = _kernel.Get<SystemSecurityPasswordPresenter>();
                    break;

                case PresentableId.SystemSettings_Security_PasswordChecker:
                    presenter = _kernel.Get<SystemSecurityPasswordCheckerPresenter>();
                    break;

                case PresentableId.SystemSettings_Security_Items:
                    presenter = _kernel.Get<SystemSecurityItemsListPresenter>();
                    break;

                case PresentableId.SystemSettings_RestoreDefaults:
                    presenter = _kernel.Get<SystemRestoreDefaultsPresenter>();
                    break;

                case PresentableId.SystemSettings_Options:
                    presenter = _kernel.Get<SystemOptionsPresenter>();
                    break;

                // Run ids come in two spellings, Run_Launch and RunTitration. Both are cases of
                // the same enum and must be matched exactly.
                case PresentableId.Run_Launch:
                    presenter = _kernel.Get<RunLaunchPresenter>();
                    break;

                case PresentableId.Run_Start:
                    presenter = _kernel.Get<RunStartPresenter>();
                    break;

                case PresentableId.Run_SampleName:
                    presenter = _kernel.Get<RunSampleNamePresenter>();
                    break;

                case PresentableId.Run_OperatorId:
                    presenter = _kernel.Get<RunOperatorIdPresenter>();
                    break;

                case PresentableId.Run_Information:
                    presenter = _kernel.Get<RunInformationPresenter>();
                    break;

                case PresentableId.Run_SampleWeightInput:
                    presenter = _kernel.Get<RunSampleWeightInputPresenter>();
                    break;

                case PresentableId.Run_SampleInjection:
                    presenter = _kernel.Get<RunSampleInjectionPresenter>();
                    break;

                case PresentableId.Run_Measurement:
                    presenter = _kernel.Get<RunMeasurementPresenter>();
                    break;

                case PresentableId.RunTitration:
                    presenter = _kernel.Get<RunTitrationPresenter>();
                    break;

                case PresentableId.RunContinue:
                    presenter = _kernel.Get<RunContinuePresenter>();
                    break;

                case PresentableId.RunApplicationResult:
                    presenter = _kernel.Get<RunApplicationResultPresenter>();
                    break;

                case PresentableId.RunStirring:
                    presenter = _kernel.Get<RunStirringPresenter>();
                    break;

                case PresentableId.RunLeveling:
                    presenter = _kernel.Get<RunLevelingPresenter>();
                    break;

                case PresentableId.RunAuxiliaryAddition:
                    presenter = _kernel.Get<RunAuxiliaryAdditionPresenter>();
                    break;

                case PresentableId.RunExcessTitrantAddition:
                    presenter = _kernel.Get<RunExcessTitrantAdditionPresenter>();
                    break;

                case PresentableId.RunMessage:
                    presenter = _kernel.Get<RunMessagePresenter>();
                    break;

                case PresentableId.RunInputValue:
                    presenter = _kernel.Get<RunInputValuePresenter>();
                    break;

                case PresentableId.Run_SampleBatchPreparation:
                    presenter = _kernel.Get<RunSampleBatchPreparationPresenter>();
                    break;

                // ApplicationLoadSelection resolves ApplicationImportPresenter. The id name and
                // the type name differ here.
                case PresentableId.ApplicationLoadSelection:
                    presenter = _kernel.Get<ApplicationImportPresenter>();
                    break;

                case PresentableId.ApplicationSettingsActionSelection:
                    presenter = _kernel.Get<ApplicationSettingsActionPresenter>();
                    break;

                case PresentableId.ApplicationSettingsEditApplications:
                    presenter = _kernel.Get<ApplicationSettingsEditPresenter>();
                    break;

                case PresentableId.ApplicationEditor:
                    presenter = _kernel.Get<ApplicationEditorPresenter>();
                    break;

                case PresentableId.ApplicationSettingsExportApplications:
                    presenter = _kernel.Get<ApplicationSettingsExportPresenter>();
                    break;

                case PresentableId.ApplicationSettingsDeleteApplications:
                    presenter = _kernel.Get<ApplicationSettingsDeletePresenter>();
                    break;

                case PresentableId.ApplicationSettingsDuplicateApplications:
                    presenter = _kernel.Get<ApplicationSettingsDuplicatePresenter>();
                    break;

                // Application editor property inputs are split by value kind into string, numeric,
                // enum and boolean, with one presenter type each.
                case PresentableId.ApplicationSettingEditorPropertyString:
                    presenter = _kernel.Get<ApplicationEditorStringInputPresenter>();
                    break;

                case PresentableId.ApplicationSettingEditorPropertyNumeric:
                    presenter = _kernel.Get<ApplicationEditorNumericInputPresenter>();
                    break;

                case PresentableId.ApplicationSettingEditorPropertyEnum:
                    presenter = _kernel.Get<ApplicationEditorEnumInputPresenter>();
                    break;

                case PresentableId.ApplicationSettingEditorPropertyBoolean:
                    presenter = _kernel.Get<ApplicationEditorBooleanInputPresenter>();
                    break;

                // The syringe configuration editor has a parallel set of input presenters. The
                // water temperature input at SyringeTestEditorWaterTemperature sits among them.
                case PresentableId.SyringeConfigurationEditorPropertyString:
                    presenter = _kernel.Get<SyringeConfigurationEditorStringInputPresenter>();
                    break;

                case PresentableId.SyringeConfigurationEditorPropertyNumeric:
                    presenter = _kernel.Get<SyringeConfigurationEditorNumericInputPresenter>();
                    break;

                case PresentableId.SyringeTestEditorWaterTemperature:
                    presenter = _kernel.Get<SyringeWaterTempInputPresenter>();
                    break;

                case PresentableId.SyringeConfigurationEditorPropertyEnum:
                    presenter = _kernel.Get<SyringeConfigurationEditorEnumInputPresenter>();
                    break;

                // The boolean input type has no Editor in its name, unlike the string, numeric and
                // enum types next to it.
                case PresentableId.SyringeConfigurationEditorPropertyBoolean:
                    presenter = _kernel.Get<SyringeConfigurationBooleanInputPresenter>();
                    break;

                // Temperature, humidity and pressure for syringe verification each have a
                // dedicated input presenter.
                case PresentableId.SyringeVerificationTemperatureInput:
                    presenter = _kernel.Get<SyringeVerificationTemperatureInputPresenter>();
                    break;

                case PresentableId.SyringeVerificationHumidityInput:
                    presenter = _kernel.Get<SyringeVerificationHumidityInputPresenter>();
                    break;

                case PresentableId.SyringeVerificationPressureInput:
                    presenter = _kernel.Get<SyringeVerificationPressureInputPresenter>();
                    break;

                case PresentableId.MaintenanceOperatorId:
                    presenter = _kernel.Get<MaintenanceOperatorIdPresenter>();
                    break;

                // The type resolved here is LegacyProbeSelection with no Presenter suffix. The
                // assignment compiles only because the type is convertible to IPresentable, and
                // that holds for every type in this switch.
                case PresentableId.LegacyProbeSelection:
                    presenter = _kernel.Get<LegacyProbeSelection>();
                    break;

                case PresentableId.LegacySettings:
                    presenter = _kernel.Get<LegacySettingsPresenter>();
                    break;

                case PresentableId.LegacyParameterSelection:
                    presenter = _kernel.Get<LegacyParameterSelectionPresenter>();
                    break;

                case PresentableId.LegacyNameId:
                    presenter = _kernel.Get<LegacyNameIdPresenter>();
                    break;

                // Type names in the Legacy group are used exactly as written, including their
                // unusual spelling and casing.
                case PresentableId.LegacyTemperatureManual:
                    presenter = _kernel.Get<LegacyManualTemepraturePresenter>();
                    break;

                case PresentableId.LegacyPhIso:
                    presenter = _kernel.Get<LegacypHisoPresenter>();
                    break;

                case PresentableId.LegacySet:
                    presenter = _kernel.Get<LegacySetPresenter>();
                    break;

                case PresentableId.ElectrodeSelection:
                    presenter = _kernel.Get<ElectrodeSelectionPresenter>();
                    break;

                // Titrant selection and titrant application selection are separate screens with
                // separate types.
                case PresentableId.TitrantSelection:
                    presenter = _kernel.Get<TitrantSelectionPresenter>();
                    break;

                case PresentableId.TitrantApplicationSelection:
                    presenter = _kernel.Get<TitrantApplicationSelectionPresenter>();
                    break;
                
                case PresentableId.CalibrationWarning:
                    presenter = _kernel.Get<CalibrationWarningPresenter>();
                    break;

                // The KfCell ids resolve CellManagementPresenter and CellConditioningPresenter.
                case PresentableId.KfCellManagement:
                    presenter = _kernel.Get<CellManagementPresenter>();
                    break;

                case PresentableId.KfCellConditioning:
                    presenter = _kernel.Get<CellConditioningPresenter>();
                    break;

                // Service ids resolve Service… presenters. ServiceClearCounter maps to
                // ServiceResetCounterPresenter.
                case PresentableId.ServiceMain:
                    presenter = _kernel.Get<ServiceMainPresenter>();
                    break;

                case PresentableId.ServiceTraceLevel:
                    presenter = _kernel.Get<ServiceTraceLevelPresenter>();
                    break;

                case PresentableId.ServiceClearCounter:
                    presenter = _kernel.Get<ServiceResetCounterPresenter>();
                    break;

                // Any id without a case ends here and yields null, including an enum member added
                // without a matching case or an integer cast to PresentableId. So adding an id
                // also means adding a case above.
                default:
                    _logger.Log(LoggerSeverity.Error, "NAV", "{0}.GetPresenter: Unknown presenter identifer= {1}", ClassName, id);
                    return null;
            }

            // Reached only after a kernel call. It keeps the Id assignment below from ever running
            // on a null result, and it logs the id so the failed resolution can be traced.
            if (presenter == null)
            {
                _logger.Log(LoggerSeverity.Error, "NAV", "{0}.GetPresenter: No presenter found was created for id={1}", ClassName, id);
                return null;
            }

            // Written after resolution, this overwrites whatever Id the instance already held with
            // the id that was actually requested. That matters most where two ids share one type.
            presenter.Id = id;
            // At this point the presenter is non-null and its Id matches the argument.
            return presenter;
        }

        #endregion methods
    }
}
