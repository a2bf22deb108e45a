/*
 * Declares the enumerations that the data classes and the results use for their settings and
 * codes. Most members carry an EnumLocalization attribute. The attribute ties the member to a
 * resource name, or for a few members to a literal description. A member without the attribute has
 * neither. Values are implicit and count from 0 in declaration order, except in ResultAlarms. That
 * enum is a Flags enum whose members are single bits, combined with bitwise OR. Inserting or
 * reordering members elsewhere shifts the integer value of every later member, which changes any
 * value stored or compared as a number.
 */
using System;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Monotonic is 0, so a field of this type that is never set reads Monotonic.
    /// </summary>
    public enum IncrementalAdditionMode
    {
        Monotonic,
        Dynamic
    }

    /// <summary>
    /// Read by BackTitrationParameters.Type. Automatic goes with the titrant usage id in
    /// AutomaticTitrant, Manual with the reagent in ManualTitrant. The BackTitrationParameters
    /// constructor does not set Type, so a new instance is Automatic.
    /// </summary>
    public enum BackTitrationType
    {
        Automatic,
        Manual
    }

    /// <summary>
    /// Csv is 0 and Xml 1; neither member carries a localization attribute.
    /// </summary>
    public enum SerialisationType
    {
        Csv,
        Xml
    }

    /// <summary>
    /// AT is 0 and so the default; neither member carries a localization attribute.
    /// </summary>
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
        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultType_SampleAnalysis")]
        SampleAnalysis,

        /// <summary>
        /// Titrant calibration result.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultType_TitrantCalibration")]
        TitrantCalibration,

        /// <summary>
        /// Electrode calibration result.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultType_ElectrodeCalibration")]
        ElectrodeCalibration,

        /// <summary>
        /// QC result.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultType_QC")]
        QC,

        /// <summary>
        /// Blank result.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultType_Blank")]
        Blank,

        /// <summary>
        /// Volume calibration.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultType_VolumeCalibration")]
        VolumeCalibration,

        /// <summary>
        /// Syringe verification result.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultType_SyringeVerification")]
        SyringeVerification
    }

    /// <summary>
    /// Sample is 0 and the default. The two calibration members take their resource names from the
    /// TitrantCalibrationType keys, not the AnalysisType keys, so their text is found under that
    /// other prefix.
    /// </summary>
    public enum SampleAnalysisType
    {
        [EnumLocalization(EnumLocalizationType.ResourceName, "AnalysisType_Sample")]
        Sample,
        [EnumLocalization(EnumLocalizationType.ResourceName, "AnalysisType_SampleWithBlank")]
        SampleWithBlank,
        [EnumLocalization(EnumLocalizationType.ResourceName, "AnalysisType_QC")]
        QC,
        [EnumLocalization(EnumLocalizationType.ResourceName, "AnalysisType_QCWithBlank")]
        QCWithBlank,
        [EnumLocalization(EnumLocalizationType.ResourceName, "AnalysisType_DefineBlank")]
        DefineBlank,
        [EnumLocalization(EnumLocalizationType.ResourceName, "TitrantCalibrationType_WithoutBlank")]
        Calibration,
        [EnumLocalization(EnumLocalizationType.ResourceName, "TitrantCalibrationType_WithBlank")]
        CalibrationWithBlank
    }

    /// <summary>
    /// Unknown is 0 and has the literal description "?" instead of a resource name, so an unset
    /// abscissa type carries that description.
    /// </summary>
    public enum CurveAbscisseType
    {
        [EnumLocalization(EnumLocalizationType.Description, "?")]
        Unknown,

        [EnumLocalization(EnumLocalizationType.ResourceName, "AbscisseType_Time")]
        Time,

        [EnumLocalization(EnumLocalizationType.ResourceName, "AbscisseType_Volume")]
        Volume
    }

    /// <summary>
    /// Unknown is 0 with the literal description "?", as in the abscissa type above.
    /// </summary>
    public enum CurveOrdinateType
    {
        [EnumLocalization(EnumLocalizationType.Description, "?")]
        Unknown,

        [EnumLocalization(EnumLocalizationType.ResourceName, "OrdinateType_pH")]
        pH,

        [EnumLocalization(EnumLocalizationType.ResourceName, "OrdinateType_Conductivity")]
        Conductivity,

        [EnumLocalization(EnumLocalizationType.ResourceName, "OrdinateType_Current")]
        Current,

        [EnumLocalization(EnumLocalizationType.ResourceName, "OrdinateType_Potential")]
        Potential,

        /// <summary>
        /// The member is named dY while its resource key says Derivate, so search by the key to
        /// find its text.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "OrdinateType_Derivate")]
        dY,

        [EnumLocalization(EnumLocalizationType.ResourceName, "OrdinateType_Volume")]
        Volume,
        /// <summary>
        /// DriftInMicrogramPerMinute and Absorbance carry no EnumLocalization attribute, unlike
        /// every other member of this enum.
        /// </summary>
        DriftInMicrogramPerMinute,
        Absorbance
    }

    /// <summary>
    /// Read by AngleDetectionParameters.CurvatureSign, which the AngleDetectionParameters
    /// constructor leaves unset, so a new instance is Positive.
    /// </summary>
    public enum CurvatureSign
    {
        Positive,
        Negative
    }

    /// <summary>
    /// Today is 0, so an unset filter is Today, not All; All is the last member, with value 6.
    /// </summary>
    public enum DateFilterType
    {
        [EnumLocalization(EnumLocalizationType.ResourceName, "DateFilterType_Today")]
        Today,

        [EnumLocalization(EnumLocalizationType.ResourceName, "DateFilterType_Yesterday")]
        Yesterday,

        [EnumLocalization(EnumLocalizationType.ResourceName, "DateFilterType_CurrentWeek")]
        CurrentWeek,

        [EnumLocalization(EnumLocalizationType.ResourceName, "DateFilterType_LastWeek")]
        LastWeek,

        [EnumLocalization(EnumLocalizationType.ResourceName, "DateFilterType_CurrentMonth")]
        CurrentMonth,

        [EnumLocalization(EnumLocalizationType.ResourceName, "DateFilterType_LastMonth")]
        LastMonth,

        [EnumLocalization(EnumLocalizationType.ResourceName, "DateFilterType_All")]
        All
    }

    /// <summary>
    /// None is 0, the value of an unset field; G1 to G6 follow as 1 to 6, and no member has a
    /// localization attribute.
    /// </summary>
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

    /// <summary>
    /// Same layout as the global result codes: None is 0 and F1 to F6 are 1 to 6, with no
    /// localization attribute.
    /// </summary>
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

    /// <summary>
    /// Start is 0 and the default; both members take their resource names from the ApplicationEdit
    /// keys.
    /// </summary>
    public enum ExcessTitrantAdditionTime
    {
        [EnumLocalization(EnumLocalizationType.ResourceName, "ApplicationEdit_Start")]
        Start,

        /// <summary>
        /// Defintion of Titration.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "ApplicationEdit_Titration")]
        Titration
    }

    /// <summary>
    /// None has the literal description "None" rather than a resource name. Syringes reads its text
    /// under the Burette key, so the member name and the key name differ.
    /// </summary>
    public enum MaintenanceGroupType
    {
        [EnumLocalization(EnumLocalizationType.Description, "None")]
        None,

        [EnumLocalization(EnumLocalizationType.ResourceName, "MaintenanceSchedule_Burette")]
        Syringes,

        [EnumLocalization(EnumLocalizationType.ResourceName, "MaintenanceSchedule_Pumps")]
        Pumps,

        [EnumLocalization(EnumLocalizationType.ResourceName, "MaintenanceSchedule_Bottles")]
        Bottles,

        [EnumLocalization(EnumLocalizationType.ResourceName, "MaintenanceSchedule_Probe")]
        Probes,

        [EnumLocalization(EnumLocalizationType.ResourceName, "MaintenanceSchedule_KF")]
        Kf,

        [EnumLocalization(EnumLocalizationType.ResourceName, "MaintenanceSchedule_Miscellaneous")]
        Miscellaneous
    }

    /// <summary>
    /// Unknown is 0 with the literal description "?", so an unset task type is Unknown. A new task
    /// type added at the end keeps every existing value unchanged.
    /// </summary>
    public enum MaintenanceTaskType
    {
        [EnumLocalization(EnumLocalizationType.Description, "?")]
        Unknown,

        [EnumLocalization(EnumLocalizationType.ResourceName, "MaintenanceSchedule_MaintenanceService")]
        MaintenanceService,

        [EnumLocalization(EnumLocalizationType.ResourceName, "MaintenanceSchedule_ReplaceSyringe")]
        ReplaceSyringe,

        [EnumLocalization(EnumLocalizationType.ResourceName, "MaintenanceSchedule_ReplaceValve")]
        ReplaceValve,

        [EnumLocalization(EnumLocalizationType.ResourceName, "MaintenanceSchedule_CheckValveTubs")]
        CheckValveTubs,

        [EnumLocalization(EnumLocalizationType.ResourceName, "MaintenanceSchedule_ReplaceCassette")]
        ReplaceCassette,

        [EnumLocalization(EnumLocalizationType.ResourceName, "MaintenanceSchedule_CheckPumpTubs")]
        CheckPumpTubs,

        [EnumLocalization(EnumLocalizationType.ResourceName, "MaintenanceSchedule_CheckBottleClosure")]
        CheckBottleClosure,

        /// <summary>
        /// The key spells MTC695 in capitals while the member writes Mtc695, and the same holds for
        /// Kf against KF on the next member.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "MaintenanceSchedule_CleanMTC695")]
        MaintenanceScheduleCleanMtc695,

        [EnumLocalization(EnumLocalizationType.ResourceName, "MaintenanceSchedule_ReplaceDesiccantKF")]
        ReplaceDesiccantKf,
        
        [EnumLocalization(EnumLocalizationType.ResourceName, "MaintenanceSchedule_CheckAllTubes")]
        CheckAllTubes,
        
        [EnumLocalization(EnumLocalizationType.ResourceName, "MaintenanceSchedule_ReplaceVitonRing")]
        ReplaceVitonRing
    }

    /// <summary>
    /// None is last, with value 3, not 0. An unset periodicity therefore reads Hours, so a task
    /// that should have no periodicity needs None set explicitly.
    /// </summary>
    public enum PeriodicityUnit
    {
        [EnumLocalization(EnumLocalizationType.ResourceName, "Maintenance_Hours")]
        Hours,

        [EnumLocalization(EnumLocalizationType.ResourceName, "Maintenance_Days")]
        Days,

        [EnumLocalization(EnumLocalizationType.ResourceName, "Maintenance_Months")]
        Months,

        /// <summary>
        /// No periodicity: the task is not scheduled.
        /// </summary>
        None
    }

    /// <summary>
    /// Each member is one bit, so several alarms combine with bitwise OR in one value, such as
    /// ElectrodeOperationResult.Alarms, and are tested with a bitwise AND. For example,
    /// MeasureUnstable | MeasureOutOfRange is 2 | 4 = 6.
    /// </summary>
    [Flags]
    public enum ResultAlarms
    {
        /// <summary>
        /// Zero means no alarm at all; it cannot be tested with AND, since x &amp; 0 is always 0,
        /// so compare the whole value with None instead.
        /// </summary>
        None = 0,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_StopRequested")]
        StopRequested = 1,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_MeasureUnstable")]
        MeasureUnstable = 2,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_MeasureOutOfRange")]
        MeasureOutOfRange = 4,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_MeasureTemperatureOutOfRange")]
        MeasureTemperatureOutOfRange = 8,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_MeasureTemperatureUnknown")]
        MeasureTemperatureUnknown = 16,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_CalibrationTemperatureVariationTooHigh")]
        CalibrationTemperatureVariationTooHigh = 32,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_CalibrationSolutionTemperatureOutOfRange")]
        CalibrationSolutionTemperatureOutOfRange = 64,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_CalibrationSolutionAlreadyUsed")]
        CalibrationSolutionAlreadyUsed = 128,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_CalibrationSlopeOutOfRange")]
        CalibrationSlopeOutOfRange = 256,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_CalibrationOffsetOutOfRange")]
        CalibrationOffsetOutOfRange = 512,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_CalibrationBufferTooLow")]
        CalibrationBufferTooLow = 1024,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_CalibrationCellConstantOutOfRange")]
        CalibrationCellConstantOutOfRange = 2048,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_EquivalencePointNotFound")]
        EquivalencePointNotFound = 4096,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_ResultOutOfRange")]
        ResultOutOfRange = 8192,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_EquationCalculationError")]
        EquationCalculationError = 16384,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_ElectrodeCalibrationExpired")]
        ElectrodeCalibrationExpired = 32768,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_TitrantCalibrationExpired")]
        TitrantCalibrationExpired = 65536,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_SystemError")]
        SystemError = 131072,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_MaxVolReached")]
        MaxVolReached = 262144,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_MaxTimeReached")]
        MaxTimeReached = 524288,

        /// <summary>
        /// CellConditioningSkipped and AnalysisSkipped use the CellCondSkip and TitrationSkip keys,
        /// whose names differ from the members.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_CellCondSkip")]
        CellConditioningSkipped = 1048576,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_TitrationSkip")]
        AnalysisSkipped = 2097152,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_MaxOrdinateReached")]
        MaxOrdinateReached = 4194304,

        /// <summary>
        /// The member is DetectedMoreIp while its key is DetectedMoreIPthanExpected.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_DetectedMoreIPthanExpected")]
        DetectedMoreIp = 8388608,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_AboveMaximumRange")]
        AboveMaximumRange = 16777216,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_BelowMinimumRange")]
        BelowMinimumRange = 33554432,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_ImpracticalCurve")]
        ImpracticalCurve = 67108864,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_FlatSignal")]
        FlatSignal = 134217728,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_NotEnoughExcessTitrant")]
        NotEnoughExcessTitrant = 268435456,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_TooMuchExcessTitrant")]
        TooMuchExcessTitrant = 536870912,

        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_ExcessOfWater")]
        ExcessOfWater = 1073741824,

        /// <summary>
        /// int.MinValue is bit 31, the sign bit, so with the 31 bits above all 32 bits of the int
        /// are flags and no bit is left for a new member. Any combination holding this flag is
        /// negative as an int, so test it with a bitwise AND, never by its sign or by comparing
        /// magnitudes.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "ResultAlarms_ExcessOfTitrant")]
        ExcessOfTitrant = int.MinValue
    }
}
