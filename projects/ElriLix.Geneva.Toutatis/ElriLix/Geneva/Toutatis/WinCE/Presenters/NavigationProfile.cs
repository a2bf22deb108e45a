/*
 * Numbers every screen or step the navigation service can be asked to show. The numbers are
 * grouped into regions that start at explicit round values such as 100, 200 and 300, so each group
 * counts up from its own base. A member without an initializer takes the previous member's value
 * plus one, aliases included, and counting restarts at each explicit value. A name written as "=
 * OtherName" is an alias sharing that number. Aliases compare equal and cannot have separate
 * switch cases, and ToString returns only one of the names. The CA1027 suppression keeps code
 * analysis from asking for the Flags attribute.
 */
using System.Diagnostics.CodeAnalysis;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Gui profile enum
    /// This enumeration also represents the navigation path within the Gui. And
    /// is used to trigger the navigation service.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags", Justification = "Temp")]
    public enum NavigationProfile
    {
        /// <summary>
        /// None is 0, which is also the value of any NavigationProfile field that is never set.
        /// </summary>
        None,

        #region Global View

        /// <summary>
        /// Close is 1 and ShowError is 2, which leaves 3 to 99 free before Main.
        /// </summary>
        Close,
        ShowError,

        #endregion

        #region Main profile

        /// <summary>
        /// Main resets the count to 100, so RunApplication is 101 and DataLog is 102.
        /// </summary>
        Main = 100,
        RunApplication,
        DataLog,
        /// <summary>
        /// DataLogMenu is an alias of DataLog (102) and takes its value, so Calibrate is 103 and
        /// ApplicationSelection ends this block at 107.
        /// </summary>
        DataLogMenu = DataLog,
        Calibrate,
        Maintenance,
        PurgeSelection,
        PurgeWizard,
        ApplicationSelection,

        #endregion

        #region System profile

        /// <summary>
        /// The system block runs from 200 to 203.
        /// </summary>
        System = 200,
        Information,
        SystemApplicationSettings,
        LegacySettings,

        #endregion

        #region Maintenance profile

        /// <summary>
        /// The maintenance block starts at 300. Counting the clean-electrode steps, it ends with
        /// SyringeVerificationLicense at 337, which leaves room below the result block at 400.
        /// </summary>
        SyringeManualActivation = 300,
        SyringeVolumetricTest,
        PumpManualActivation,
        StirringActivation,
        SyringeManagement,
        PumpReplacement,
        SyringeSelectionForSyringeVerification,
        SyringeVerificationStart,
        SyringeTestBalanceInput,
        SyringeConfigurationPropertyStringEditor,
        SyringeConfigurationPropertyNumericEditor,
        SyringeTestWaterTemperatureEditor,
        SyringeConfigurationPropertyEnumEditor,
        SyringeConfigurationPropertyBooleanEditor,
        SyringeVerificationHumidityInput,
        SyringeVerificationPressureInput,
        SyringeVerificationTemperatureInput,
        MaintenanceOperatorId,
        RunSyringeTest,
        SyringeTestConfiguration,
        SyringeTestResult,
        SyringeTestResultGrid,
        SyringeTestDetailedResult,
        SyringeTestErrorMessage,
        ReagentReplacement,
        LiveMeasurement,
        SyringeVerification,
        MaintenanceSchedule,
        MaintenanceSummary,
        TaskEditorNumericInputPresenter,

        /// <summary>
        /// The blank line above does not reset the count, so CleanPtPtElectrode is 330.
        /// </summary>
        CleanPtPtElectrode,
        CleanPtPtPlaceAcid,
        CleanPtPtInAcid,
        CleanPtPtPlaceWater,
        CleanPtPtInWater,
        CleanPtPtDone,
        Balance,
        
        SyringeVerificationLicense,

        #endregion

        #region Result profile

        /// <summary>
        /// The result block runs from 400 to 408.
        /// </summary>
        NewSampleOrReplicate = 400,
        ReplicateSample,
        ReplicateOrSaveAndExit,
        SaveExitOrRejectExit,
        CalibrateElectrode,
        CalibrateTitrant,
        CalibrateVolume,
        CalibrateVolumeTitrant1,
        CalibrateVolumeTitrant2,

        #endregion

        #region Electrode calibration profile

        /// <summary>
        /// The electrode calibration block runs from 500 to 510.
        /// </summary>
        ElectrodeCalibrationApplicationSelection = 500,
        ElectrodeCalibrationInfo,
        ElectrodeCalibrationOperatorId,
        ElectrodeCalibrationStirringDelay,
        ElectrodeCalibrationMeasurement,
        ElectrodeCalibrationSolutionInformation,
        ElectrodeCalibrationStart,
        ElectrodeCalibrationSolutionResult,
        ElectrodeCalibrationResult,
        ElectrodeCalibrationpHEntering,
        ElectrodeCalibrationConductivityEntering,
        #endregion

        #region System settings

        /// <summary>
        /// SystemSettings is 600 on its own. The system screens below do not follow at 601, because
        /// each has its own explicit value starting at 5100.
        /// </summary>
        SystemSettings = 600,
        /// <summary>
        /// Each system settings screen is numbered explicitly from 5100 to 5116, so reordering
        /// these lines does not change any value.
        /// </summary>
        SystemDateTime = 5100,
        SystemBrightness = 5101,
        SystemSounds = 5102,
        SystemAutoShutoff = 5103,
        SystemRestoreDefaults = 5104,
        SystemDataIo = 5105,
        SystemLanguage = 5106,
        SystemSecurity = 5107,
        SystemSecurityPassword = 5108,
        SystemSecurityItemsList = 5109,
        SystemOperatorOption = 5110,
        SystemOperatorList = 5111,
        SystemOperatorEdit = 5112,
        SystemOperatorNew = 5113,
        SystemOperatorDelete = 5114,
        SystemMaintenancePeriodity = 5115,
        SystemOptions = 5116,

        #endregion

        #region Run application profile

        /// <summary>
        /// The run application block runs from 1000 to 1016.
        /// </summary>
        RunSampleId = 1000,
        RunOperatorId,
        RunInformation,
        RunStart,
        RunSampleWeightInput,
        RunSampleInjection,
        RunMeasurement,
        RunTitration,
        RunStirring,
        RunLeveling,
        RunAuxiliaryAddition,
        RunExcessTitrantAddition,
        RunApplicationResult,
        RunMessage,
        RunInputValue,
        RunSampleBatchPreparation,
        RunCalibrationVolumeStart,
        #endregion

        #region User selection profile

        /// <summary>
        /// UserSelection is 2000, alone in its block.
        /// </summary>
        UserSelection = 2000,

        #endregion

        #region Application settings export profile

        /// <summary>
        /// The application settings block runs from 3000 to 3008.
        /// </summary>
        ApplicationSettingsExport = 3000,
        ApplicationSettingsEdit,
        ApplicationEditor,
        ApplicationSettingsDelete,
        ApplicationSettingsDuplicate,
        ApplicationSettingsPropertyStringEditor,
        ApplicationSettingsPropertyNumericEditor,
        ApplicationSettingsPropertyEnumEditor,
        ApplicationSettingsPropertyBooleanEditor,

        #endregion

        #region Data log profile

        /// <summary>
        /// The data log block runs from 4000 to 4008.
        /// </summary>
        DataLogFilterView = 4000,
        DataLogFilterExport,
        DataLogFilterDelete,
        DataLogResultsView,
        DataLogResultsExport,
        DataLogElectrodeCalibrationResultsExport,
        DataLogResultsDelete,
        DataLogDetail,
        ProbeCalibrationHistory,

        #endregion

        #region Legacy settings profile

        /// <summary>
        /// The legacy settings block runs from 5000 to 5004. Growing it past 5099 would reach
        /// SystemDateTime at 5100, and C# accepts that silently as an alias.
        /// </summary>
        LegacySettingsParameter = 5000,
        LegacySettingsNameId,
        LegacySettingsTemperatureManual,
        LegacySettingspHiso,
        LegacySet,

        #endregion

        #region Calibration views

        /// <summary>
        /// The calibration views run from 6000 to 6004.
        /// </summary>
        ElectrodeSelection = 6000,
        TitrantSelection,
        CalibrationMethodSelection,
        StandardWeightInput,
        CalibrationWarning,
        #endregion

        #region Service view

        /// <summary>
        /// The service block runs from ServiceDatabaseImport at 7000 through ServiceExit at 7006.
        /// </summary>
        ServiceDatabaseImport = 7000,
        ServiceDatabaseExport,
        ServiceTraces,
        ServiceInspectionTest,
        ServiceTraceLevel,
        ServiceClearCounter,
        ServiceExit,

        #endregion

        #region Cell view

        /// <summary>
        /// CellManagement is set to 7007, the value right after ServiceExit. A member added at the
        /// end of the service block would also get 7007 and silently become an alias of
        /// CellManagement, because C# allows duplicate enum values.
        /// </summary>
        CellManagement = 7007,
        CellConditioning,

        #endregion
        /// <summary>
        /// The remaining members have no base of their own and continue after CellConditioning
        /// (7008), so ActionSelection is 7009. Inserting a member anywhere in this list renumbers
        /// every member after it, and changing CellManagement's value shifts the whole list.
        /// </summary>
        ActionSelection,
        AddSmartProbeDialogue,
        AnalysisBeforeRunParameters,
        AnalysisDataLogExport,
        AppEditApplicationEditing,
        ApplicationEditionCalib,
        ApplicationEditionMethod,
        ApplicationPresenters,
        Applications,
        BackButton,
        BalanceRequestUser,
        BlankBeforeRun_Start,
        BuretteActivationMenu,
        BuretteManagement,
        BuretteTest,
        CalibratePm,
        CalibrateVp,
        Calibration,
        CalibrationBuffer,
        CalibrationElectrode,
        CalibrationOperator,
        CalibrationStart,
        CalibrationTitrantContinue,
        CalibrationTitrantSaveOrRejectExit,
        CalibrationToVerificationChoice,
        CalibrationWeight,
        CancelRun,
        CheckDateTime,
        CleanElectrodeInProgress,
        CleanPtPtStep2,
        CleanPtPtStep3,
        CleanPtPtStep4,
        CleanPtPtStep5,
        ConditioningElectrode,
        ConfigurationSettings,
        DataLogDelete,
        DataLogElectrodeCalibrationView,
        DataLogExport,
        DataLogResultsDetail,
        /// <summary>
        /// DataLogResults is an alias of DataLogResultsDetail, and DataLogView takes the next
        /// number.
        /// </summary>
        DataLogResults = DataLogResultsDetail,
        DataLogView,
        EditValueBool,
        EditValueEnum,
        EditValueNumeric,
        EditValueString,
        ElectrodeCalibrationCreateNewReplicate,
        ElectrodeCalibrationLaunch,
        ElectrodeCalibrationSolutionEntering,
        Error,
        ExplorerDetails,
        ExplorerDetailsAnalysis,
        ExplorerDetailsCalVerify,
        ExplorerDetailsCheckStandards,
        ExplorerDetailsEditResult,
        ExplorerPrintorSend,
        ExplorerSendDB,
        ExternalPCCommunicationAssistedMode,
        FatalError,
        GoToMachineInformationViewOnSort,
        GoToOperatorChoiceListViewOnSort,
        GoToPreviousView,
        GoToSameView,
        GotoMainMenu,
        GotoSyringeVerificationTemperatureInputView,
        Home,
        HomeAndStop,
        HomePageMain,
        HomeTestPage,
        Info,
        InformationSettings,
        Initializing,
        InstManageMaintenanceMaintenance,
        KfCalibration,
        KfCellConditioning,
        KfCellManagement,
        LegacyIsoAddition,
        /// <summary>
        /// BuretteAdjustAfterManual equals LegacyIsoAddition, so a switch cannot tell the two apart
        /// and ToString may print either name.
        /// </summary>
        BuretteAdjustAfterManual = LegacyIsoAddition,
        LegacyManualTemperatureId,
        /// <summary>
        /// LegacyAdapterToProbeSetting shares LegacyManualTemperatureId's value.
        /// </summary>
        LegacyAdapterToProbeSetting = LegacyManualTemperatureId,
        LegacyManualTitrationSet,
        CarouselAdjustAfterManual = LegacyManualTitrationSet,
        /// <summary>
        /// LegacyManualTitrationSet, CarouselAdjustAfterManual and TestRunning all compare equal,
        /// and LegacyMeasurementModeInPh takes the next value.
        /// </summary>
        TestRunning = LegacyManualTitrationSet,
        LegacyMeasurementModeInPh,
        LegacyProbeMode = LegacyMeasurementModeInPh,
        LegacyMenu,
        LegacyNameId,
        /// <summary>
        /// RefreshApplicationModeSelection shares LegacyNameId's value, and LegacyOperatorInputMode
        /// follows it.
        /// </summary>
        RefreshApplicationModeSelection = LegacyNameId,
        LegacyOperatorInputMode,
        MainMenu,
        MainMenuServiceClearAnalysisCounter,
        MainMenuServiceExit,
        MainMenuServiceExportDatabase,
        MainMenuServiceImportDatabase,
        MainMenuServiceInspectionTest,
        MainMenuServiceTraceDownload,
        MainMenuServiceTraceLevel,
        MaintenanceEditorTask,
        MaintenanceMenu,
        MaintenanceNext,
        MaintenanceNextMaintenance,
        MaintenanceTaskView,
        MenuOperatorAdmin,
        MenuSyringeResult,
        MethodDeleteMethodLoaded,
        MethodDeletion,
        MethodLoadUpgradeExpireDate,
        MethodUpgradeExpireDate,
        NormalRun,
        OperatorId,
        ParameterMode,
        /// <summary>
        /// MethodSelection is the same value as ParameterMode.
        /// </summary>
        MethodSelection = ParameterMode,
        PasswordCheckerCallerTitrantCal,
        PerformTestOfClosedSystem,
        PtPtElectrode,
        PumpActivationMenu,
        PumpManagement,
        Purge,
        PurgeModeInBatch,
        Refresh,
        /// <summary>
        /// Refresh, ToutatisProcess and DeviceMaintenance are one value, and
        /// RefreshPreviousPresenter is the next number.
        /// </summary>
        ToutatisProcess = Refresh,
        DeviceMaintenance = Refresh,
        RefreshPreviousPresenter,
        RegenerateStorage,
        RunAuxiliary,
        RunBegin,
        RunCalibrationStart,
        RunContinue,
        RunOperatorTypeId,
        RunSolutionAddition,
        SampleBatchLaunch,
        SelectCalibrationElectrode,
        SelectCalibrationMethodQuestion,
        SelectCalibrationTitrantQuestion,
        SelectLegacyParameter,
        SelectWorkingModeForAcid,
        ServiceFunctions,
        Settings,
        SettingsActionSelection,
        SettingsFromLegacyParameter,
        SettingsFromLegacyPhType,
        SettingsFromLegacyProbename,
        SettingsFromLegacySettings,
        SettingsFromLegacyTemperature,
        SettingsFromSystemOption,
        SettingsMainMenu,
        SettingsOptions,
        Setup,
        StirringActivationMenu,
        SyringeActivation,
        SyringeCleanStirBar,
        SyringeHomingStart,
        SyringePropertyBoolean,
        SyringePropertyEnum,
        SyringePropertyNumeric,
        SyringePropertyString,
        SyringePropertyWaterTemperature,
        SyringeTest,
        SyringeTestCalibration,
        SyringeTestCalibrationResult,
        SyringeTestCalibrationResultDetails,
        SyringeTestCalibrationResultGraph,
        SyringeTestLicense,
        SyringeTestLicenseKeyUpdateSuccessful,
        SyringeTestRun,
        SyringeTestStartOperator,
        SyringeTestStartStart,
        SyringeTestStartSyringe,
        SyringeVerificationConfirmation,
        SyringeVerificationRun,
        SyringeVerificationSelection,
        SyringeWaterTemp,
        SysManageSystemSystemDefaults,
        SystemManagerConfirmRegeneration,
        SystemNetwork,
        SystemOperator,
        SystemSetup1,
        SystemSetup2,
        SystemSetup3,
        SystemSetup4,
        SystemSetup5,
        SystemSetup6,
        SystemSetup7,
        SystemSetup8,
        SystemSetup9,
        Temperature,
        TemperatureSelection,
        TitrantCalibrationContinue,
        TitrantCalibrationExitSaveOrRejectExit,
        TitrantCalibrationStart,
        TitrantCalibration_AfterCalibration,
        TitrantCalibration_Start,
        ToApplicationChoice,
        VerifyPasswordAndCalibrateSyringe,
        VerifyPasswordAndCalibrateVolume,
    }
}
