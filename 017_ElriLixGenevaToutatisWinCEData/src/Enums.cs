using System;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public enum IncrementalAdditionMode
    {
        Monotonic,
        Dynamic
    }

    public enum BackTitrationType
    {
        Automatic,
        Manual
    }

    public enum SerialisationType
    {
        Csv,
        Xml
    }

    public enum InstrumentType
    {
        AT,
        KF
    }

    /// <summary>
    /// Type of results.
    /// </summary>
    public enum ResultType
    {
        /// <summary>
        /// Sample analysis result.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultType_SampleAnalysis")]
        SampleAnalysis,

        /// <summary>
        /// Titrant calibration result.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultType_TitrantCalibration")]
        TitrantCalibration,

        /// <summary>
        /// Electrode calibration result.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultType_ElectrodeCalibration")]
        ElectrodeCalibration,

        /// <summary>
        /// QC result.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultType_QC")]
        QC,

        /// <summary>
        /// Blank result.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultType_Blank")]
        Blank,

        /// <summary>
        /// Volume calibration.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultType_VolumeCalibration")]
        VolumeCalibration,

        /// <summary>
        /// Syringe verification result.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultType_SyringeVerification")]
        SyringeVerification
    }

    public enum SampleAnalysisType
    {
        [EnumLocalization(EnumLocalizationType.Dynamic, "AnalysisType_Sample")]
        Sample,
        [EnumLocalization(EnumLocalizationType.Dynamic, "AnalysisType_SampleWithBlank")]
        SampleWithBlank,
        [EnumLocalization(EnumLocalizationType.Dynamic, "AnalysisType_QC")]
        QC,
        [EnumLocalization(EnumLocalizationType.Dynamic, "AnalysisType_QCWithBlank")]
        QCWithBlank,
        [EnumLocalization(EnumLocalizationType.Dynamic, "AnalysisType_DefineBlank")]
        DefineBlank,
        [EnumLocalization(EnumLocalizationType.Dynamic, "TitrantCalibrationType_WithoutBlank")]
        Calibration,
        [EnumLocalization(EnumLocalizationType.Dynamic, "TitrantCalibrationType_WithBlank")]
        CalibrationWithBlank
    }

    public enum CurveAbscisseType
    {
        [EnumLocalization(EnumLocalizationType.Static, "?")]
        Unknown,

        [EnumLocalization(EnumLocalizationType.Dynamic, "AbscisseType_Time")]
        Time,

        [EnumLocalization(EnumLocalizationType.Dynamic, "AbscisseType_Volume")]
        Volume
    }

    public enum CurveOrdinateType
    {
        [EnumLocalization(EnumLocalizationType.Static, "?")]
        Unknown,

        [EnumLocalization(EnumLocalizationType.Dynamic, "OrdinateType_pH")]
        pH,

        [EnumLocalization(EnumLocalizationType.Dynamic, "OrdinateType_Conductivity")]
        Conductivity,

        [EnumLocalization(EnumLocalizationType.Dynamic, "OrdinateType_Current")]
        Current,

        [EnumLocalization(EnumLocalizationType.Dynamic, "OrdinateType_Potential")]
        Potential,

        [EnumLocalization(EnumLocalizationType.Dynamic, "OrdinateType_Derivate")]
        dY,

        [EnumLocalization(EnumLocalizationType.Dynamic, "OrdinateType_Volume")]
        Volume
    }

    public enum CurvatureSign
    {
        Positive,
        Negative
    }

    public enum DateFilterType
    {
        [EnumLocalization(EnumLocalizationType.Dynamic, "DateFilterType_Today")]
        Today,

        [EnumLocalization(EnumLocalizationType.Dynamic, "DateFilterType_Yesterday")]
        Yesterday,

        [EnumLocalization(EnumLocalizationType.Dynamic, "DateFilterType_CurrentWeek")]
        CurrentWeek,

        [EnumLocalization(EnumLocalizationType.Dynamic, "DateFilterType_LastWeek")]
        LastWeek,

        [EnumLocalization(EnumLocalizationType.Dynamic, "DateFilterType_CurrentMonth")]
        CurrentMonth,

        [EnumLocalization(EnumLocalizationType.Dynamic, "DateFilterType_LastMonth")]
        LastMonth,

        [EnumLocalization(EnumLocalizationType.Dynamic, "DateFilterType_All")]
        All
    }

    public enum GlobalResult
    {
        None,

        G1,
        G2,
        G3,
        G4,
        G5,
        G6
    }

    public enum FinalVolumeResult
    {
        None,

        F1,
        F2,
        F3,
        F4,
        F5,
        F6
    }

    public enum ExcessTitrantAdditionTime
    {
        [EnumLocalization(EnumLocalizationType.Dynamic, "ApplicationEdit_Start")]
        Start,

        /// <summary>
        /// Defintion of Titration.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Dynamic, "ApplicationEdit_Titration")]
        Titration
    }

    public enum MaintenanceGroupType
    {
        [EnumLocalization(EnumLocalizationType.Static, "None")]
        None,

        [EnumLocalization(EnumLocalizationType.Dynamic, "MaintenanceSchedule_Burette")]
        Syringes,

        [EnumLocalization(EnumLocalizationType.Dynamic, "MaintenanceSchedule_Pumps")]
        Pumps,

        [EnumLocalization(EnumLocalizationType.Dynamic, "MaintenanceSchedule_Bottles")]
        Bottles,

        [EnumLocalization(EnumLocalizationType.Dynamic, "MaintenanceSchedule_Probe")]
        Probes,

        [EnumLocalization(EnumLocalizationType.Dynamic, "MaintenanceSchedule_KF")]
        Kf,

        [EnumLocalization(EnumLocalizationType.Dynamic, "MaintenanceSchedule_Miscellaneous")]
        Miscellaneous
    }

    public enum MaintenanceTaskType
    {
        [EnumLocalization(EnumLocalizationType.Static, "?")]
        Unknown,

        [EnumLocalization(EnumLocalizationType.Dynamic, "MaintenanceSchedule_MaintenanceService")]
        MaintenanceService,

        [EnumLocalization(EnumLocalizationType.Dynamic, "MaintenanceSchedule_ReplaceSyringe")]
        ReplaceSyringe,

        [EnumLocalization(EnumLocalizationType.Dynamic, "MaintenanceSchedule_ReplaceValve")]
        ReplaceValve,

        [EnumLocalization(EnumLocalizationType.Dynamic, "MaintenanceSchedule_CheckValveTubs")]
        CheckValveTubs,

        [EnumLocalization(EnumLocalizationType.Dynamic, "MaintenanceSchedule_ReplaceCassette")]
        ReplaceCassette,

        [EnumLocalization(EnumLocalizationType.Dynamic, "MaintenanceSchedule_CheckPumpTubs")]
        CheckPumpTubs,

        [EnumLocalization(EnumLocalizationType.Dynamic, "MaintenanceSchedule_CheckBottleClosure")]
        CheckBottleClosure,

        [EnumLocalization(EnumLocalizationType.Dynamic, "MaintenanceSchedule_CleanMTC695")]
        MaintenanceScheduleCleanMtc695,

        [EnumLocalization(EnumLocalizationType.Dynamic, "MaintenanceSchedule_ReplaceDesiccantKF")]
        ReplaceDesiccantKf,
        
        [EnumLocalization(EnumLocalizationType.Dynamic, "MaintenanceSchedule_CheckAllTubes")]
        CheckAllTubes,
        
        [EnumLocalization(EnumLocalizationType.Dynamic, "MaintenanceSchedule_ReplaceVitonRing")]
        ReplaceVitonRing
    }

    public enum PeriodicityUnit
    {
        [EnumLocalization(EnumLocalizationType.Dynamic, "Maintenance_Hours")]
        Hours,

        [EnumLocalization(EnumLocalizationType.Dynamic, "Maintenance_Days")]
        Days,

        [EnumLocalization(EnumLocalizationType.Dynamic, "Maintenance_Months")]
        Months,

        /// <summary>
        /// No periodicity: the task is not scheduled.
        /// </summary>
        None
    }

    [Flags]
    public enum ResultAlarms
    {
        None = 0,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_StopRequested")]
        StopRequested = 1,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_MeasureUnstable")]
        MeasureUnstable = 2,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_MeasureOutOfRange")]
        MeasureOutOfRange = 4,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_MeasureTemperatureOutOfRange")]
        MeasureTemperatureOutOfRange = 8,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_MeasureTemperatureUnknown")]
        MeasureTemperatureUnknown = 16,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_CalibrationTemperatureVariationTooHigh")]
        CalibrationTemperatureVariationTooHigh = 32,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_CalibrationSolutionTemperatureOutOfRange")]
        CalibrationSolutionTemperatureOutOfRange = 64,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_CalibrationSolutionAlreadyUsed")]
        CalibrationSolutionAlreadyUsed = 128,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_CalibrationSlopeOutOfRange")]
        CalibrationSlopeOutOfRange = 256,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_CalibrationOffsetOutOfRange")]
        CalibrationOffsetOutOfRange = 512,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_CalibrationBufferTooLow")]
        CalibrationBufferTooLow = 1024,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_CalibrationCellConstantOutOfRange")]
        CalibrationCellConstantOutOfRange = 2048,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_EquivalencePointNotFound")]
        EquivalencePointNotFound = 4096,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_ResultOutOfRange")]
        ResultOutOfRange = 8192,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_EquationCalculationError")]
        EquationCalculationError = 16384,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_ElectrodeCalibrationExpired")]
        ElectrodeCalibrationExpired = 32768,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_TitrantCalibrationExpired")]
        TitrantCalibrationExpired = 65536,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_SystemError")]
        SystemError = 131072,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_MaxVolReached")]
        MaxVolReached = 262144,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_MaxTimeReached")]
        MaxTimeReached = 524288,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_CellCondSkip")]
        CellConditioningSkipped = 1048576,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_TitrationSkip")]
        AnalysisSkipped = 2097152,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_MaxOrdinateReached")]
        MaxOrdinateReached = 4194304,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_DetectedMoreIPthanExpected")]
        DetectedMoreIp = 8388608,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_AboveMaximumRange")]
        AboveMaximumRange = 16777216,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_BelowMinimumRange")]
        BelowMinimumRange = 33554432,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_ImpracticalCurve")]
        ImpracticalCurve = 67108864,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_FlatSignal")]
        FlatSignal = 134217728,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_NotEnoughExcessTitrant")]
        NotEnoughExcessTitrant = 268435456,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_TooMuchExcessTitrant")]
        TooMuchExcessTitrant = 536870912,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_ExcessOfWater")]
        ExcessOfWater = 1073741824,

        [EnumLocalization(EnumLocalizationType.Dynamic, "ResultAlarms_ExcessOfTitrant")]
        ExcessOfTitrant = int.MinValue
    }
}
