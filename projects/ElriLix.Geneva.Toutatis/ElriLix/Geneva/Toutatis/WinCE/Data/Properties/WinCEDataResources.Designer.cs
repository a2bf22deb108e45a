#pragma warning disable 1591

namespace ElriLix.Geneva.Toutatis.WinCE.Data.Properties {
    
    
    /// <summary>
    ///   Strongly-typed and parameterized string resources.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class WinCEDataResources {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal WinCEDataResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ElriLix.Geneva.Toutatis.WinCE.Data.Properties.WinCEDataResources", typeof(WinCEDataResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the culture used for all resource lookups through this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Abscissa {
            get {
                return ResourceManager.GetString("Abscissa", resourceCulture);
            }
        }
        
        public static string AbscisseType_Time {
            get {
                return ResourceManager.GetString("AbscisseType_Time", resourceCulture);
            }
        }
        
        public static string AbscisseType_Volume {
            get {
                return ResourceManager.GetString("AbscisseType_Volume", resourceCulture);
            }
        }
        
        public static string AcceptanceLimit {
            get {
                return ResourceManager.GetString("AcceptanceLimit", resourceCulture);
            }
        }
        
        public static string Alarms {
            get {
                return ResourceManager.GetString("Alarms", resourceCulture);
            }
        }
        
        public static string AnalysisType_Blank {
            get {
                return ResourceManager.GetString("AnalysisType_Blank", resourceCulture);
            }
        }
        
        public static string AnalysisType_DefineBlank {
            get {
                return ResourceManager.GetString("AnalysisType_DefineBlank", resourceCulture);
            }
        }
        
        public static string AnalysisType_QC {
            get {
                return ResourceManager.GetString("AnalysisType_QC", resourceCulture);
            }
        }
        
        public static string AnalysisType_QCWithBlank {
            get {
                return ResourceManager.GetString("AnalysisType_QCWithBlank", resourceCulture);
            }
        }
        
        public static string AnalysisType_Sample {
            get {
                return ResourceManager.GetString("AnalysisType_Sample", resourceCulture);
            }
        }
        
        public static string AnalysisType_SampleWithBlank {
            get {
                return ResourceManager.GetString("AnalysisType_SampleWithBlank", resourceCulture);
            }
        }
        
        public static string Application {
            get {
                return ResourceManager.GetString("Application", resourceCulture);
            }
        }
        
        public static string CalibrationHistoryConductivityCell {
            get {
                return ResourceManager.GetString("CalibrationHistoryConductivityCell", resourceCulture);
            }
        }
        
        public static string CalibrationHistorypHOffset {
            get {
                return ResourceManager.GetString("CalibrationHistorypHOffset", resourceCulture);
            }
        }
        
        public static string CalibrationHistorypHSlope {
            get {
                return ResourceManager.GetString("CalibrationHistorypHSlope", resourceCulture);
            }
        }
        
        public static string CompensationType {
            get {
                return ResourceManager.GetString("CompensationType", resourceCulture);
            }
        }
        
        public static string ConductivityMeasurementParameters {
            get {
                return ResourceManager.GetString("ConductivityMeasurementParameters", resourceCulture);
            }
        }
        
        public static string Curve {
            get {
                return ResourceManager.GetString("Curve", resourceCulture);
            }
        }
        
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        public static string DateFilterType_All {
            get {
                return ResourceManager.GetString("DateFilterType_All", resourceCulture);
            }
        }
        
        public static string DateFilterType_CurrentMonth {
            get {
                return ResourceManager.GetString("DateFilterType_CurrentMonth", resourceCulture);
            }
        }
        
        public static string DateFilterType_CurrentWeek {
            get {
                return ResourceManager.GetString("DateFilterType_CurrentWeek", resourceCulture);
            }
        }
        
        public static string DateFilterType_LastMonth {
            get {
                return ResourceManager.GetString("DateFilterType_LastMonth", resourceCulture);
            }
        }
        
        public static string DateFilterType_LastWeek {
            get {
                return ResourceManager.GetString("DateFilterType_LastWeek", resourceCulture);
            }
        }
        
        public static string DateFilterType_Today {
            get {
                return ResourceManager.GetString("DateFilterType_Today", resourceCulture);
            }
        }
        
        public static string DateFilterType_Yesterday {
            get {
                return ResourceManager.GetString("DateFilterType_Yesterday", resourceCulture);
            }
        }
        
        public static string DetailBlankRemovedFromDatabase {
            get {
                return ResourceManager.GetString("DetailBlankRemovedFromDatabase", resourceCulture);
            }
        }
        
        public static string EndPoint {
            get {
                return ResourceManager.GetString("EndPoint", resourceCulture);
            }
        }
        
        public static string EP {
            get {
                return ResourceManager.GetString("EP", resourceCulture);
            }
        }
        
        public static string EQP {
            get {
                return ResourceManager.GetString("EQP", resourceCulture);
            }
        }
        
        public static string EquivalencePoint {
            get {
                return ResourceManager.GetString("EquivalencePoint", resourceCulture);
            }
        }
        
        public static string ExportApplicationAccessError {
            get {
                return ResourceManager.GetString("ExportApplicationAccessError", resourceCulture);
            }
        }
        
        public static string ExportApplicationReadonlyError {
            get {
                return ResourceManager.GetString("ExportApplicationReadonlyError", resourceCulture);
            }
        }
        
        public static string ExportApplicationSuccess {
            get {
                return ResourceManager.GetString("ExportApplicationSuccess", resourceCulture);
            }
        }
        
        public static string ExportApplicationUSBUnplugged {
            get {
                return ResourceManager.GetString("ExportApplicationUSBUnplugged", resourceCulture);
            }
        }
        
        public static string ExportApplicationWriteError {
            get {
                return ResourceManager.GetString("ExportApplicationWriteError", resourceCulture);
            }
        }
        
        public static string InflectionPoint {
            get {
                return ResourceManager.GetString("InflectionPoint", resourceCulture);
            }
        }
        
        public static string InformationTitrant {
            get {
                return ResourceManager.GetString("InformationTitrant", resourceCulture);
            }
        }
        
        public static string IP {
            get {
                return ResourceManager.GetString("IP", resourceCulture);
            }
        }
        
        public static string LoadApplicationErrorFullLine {
            get {
                return ResourceManager.GetString("LoadApplicationErrorFullLine", resourceCulture);
            }
        }
        
        public static string LoadApplicationErrorGeneral {
            get {
                return ResourceManager.GetString("LoadApplicationErrorGeneral", resourceCulture);
            }
        }
        
        public static string LoadApplicationErrorNonCompatible {
            get {
                return ResourceManager.GetString("LoadApplicationErrorNonCompatible", resourceCulture);
            }
        }
        
        public static string LoadApplicationErrorTooManyTitrants {
            get {
                return ResourceManager.GetString("LoadApplicationErrorTooManyTitrants", resourceCulture);
            }
        }
        
        public static string LoadApplicationSavingApplicationError {
            get {
                return ResourceManager.GetString("LoadApplicationSavingApplicationError", resourceCulture);
            }
        }
        
        public static string LoadApplicationSuccess {
            get {
                return ResourceManager.GetString("LoadApplicationSuccess", resourceCulture);
            }
        }
        
        public static string Maintenance_CheckAllTubes {
            get {
                return ResourceManager.GetString("Maintenance_CheckAllTubes", resourceCulture);
            }
        }
        
        public static string Maintenance_CheckBottleClosure {
            get {
                return ResourceManager.GetString("Maintenance_CheckBottleClosure", resourceCulture);
            }
        }
        
        public static string Maintenance_CheckTubs {
            get {
                return ResourceManager.GetString("Maintenance_CheckTubs", resourceCulture);
            }
        }
        
        public static string Maintenance_CleanMTC695 {
            get {
                return ResourceManager.GetString("Maintenance_CleanMTC695", resourceCulture);
            }
        }
        
        public static string Maintenance_Days {
            get {
                return ResourceManager.GetString("Maintenance_Days", resourceCulture);
            }
        }
        
        public static string Maintenance_Hours {
            get {
                return ResourceManager.GetString("Maintenance_Hours", resourceCulture);
            }
        }
        
        public static string Maintenance_MaintenanceService {
            get {
                return ResourceManager.GetString("Maintenance_MaintenanceService", resourceCulture);
            }
        }
        
        public static string Maintenance_Months {
            get {
                return ResourceManager.GetString("Maintenance_Months", resourceCulture);
            }
        }
        
        public static string Maintenance_ReplaceCassette {
            get {
                return ResourceManager.GetString("Maintenance_ReplaceCassette", resourceCulture);
            }
        }
        
        public static string Maintenance_ReplaceDesiccantKF {
            get {
                return ResourceManager.GetString("Maintenance_ReplaceDesiccantKF", resourceCulture);
            }
        }
        
        public static string Maintenance_ReplaceSyringe {
            get {
                return ResourceManager.GetString("Maintenance_ReplaceSyringe", resourceCulture);
            }
        }
        
        public static string Maintenance_ReplaceValve {
            get {
                return ResourceManager.GetString("Maintenance_ReplaceValve", resourceCulture);
            }
        }
        
        public static string Maintenance_ReplaceVitonRing {
            get {
                return ResourceManager.GetString("Maintenance_ReplaceVitonRing", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_Bottles {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_Bottles", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_Burette {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_Burette", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_CheckAllTubes {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_CheckAllTubes", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_CheckBottleClosure {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_CheckBottleClosure", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_CheckPumpDischarge {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_CheckPumpDischarge", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_CheckPumpFeed {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_CheckPumpFeed", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_CheckPumpTubs {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_CheckPumpTubs", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_CheckSyringeDemage {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_CheckSyringeDemage", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_CheckValveDischarge {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_CheckValveDischarge", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_CheckValveFeed {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_CheckValveFeed", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_CheckValveTubs {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_CheckValveTubs", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_CleanMTC695 {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_CleanMTC695", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_KF {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_KF", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_Miscellaneous {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_Miscellaneous", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_Probe {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_Probe", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_Pumps {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_Pumps", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_ReplaceBottleDesiccant {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_ReplaceBottleDesiccant", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_ReplaceCassette {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_ReplaceCassette", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_ReplaceDesiccantKF {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_ReplaceDesiccantKF", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_ReplaceSyringe {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_ReplaceSyringe", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_ReplaceValve {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_ReplaceValve", resourceCulture);
            }
        }
        
        public static string MaintenanceSchedule_ReplaceVitonRing {
            get {
                return ResourceManager.GetString("MaintenanceSchedule_ReplaceVitonRing", resourceCulture);
            }
        }
        
        public static string MaintenanceSummary_CheckAllTubes {
            get {
                return ResourceManager.GetString("MaintenanceSummary_CheckAllTubes", resourceCulture);
            }
        }
        
        public static string MaintenanceSummary_CheckBottleClosure {
            get {
                return ResourceManager.GetString("MaintenanceSummary_CheckBottleClosure", resourceCulture);
            }
        }
        
        public static string MaintenanceSummary_CheckPumpDischarge {
            get {
                return ResourceManager.GetString("MaintenanceSummary_CheckPumpDischarge", resourceCulture);
            }
        }
        
        public static string MaintenanceSummary_CheckPumpFeed {
            get {
                return ResourceManager.GetString("MaintenanceSummary_CheckPumpFeed", resourceCulture);
            }
        }
        
        public static string MaintenanceSummary_CheckPumpTubs {
            get {
                return ResourceManager.GetString("MaintenanceSummary_CheckPumpTubs", resourceCulture);
            }
        }
        
        public static string MaintenanceSummary_CheckSyringeDemage {
            get {
                return ResourceManager.GetString("MaintenanceSummary_CheckSyringeDemage", resourceCulture);
            }
        }
        
        public static string MaintenanceSummary_CheckValveDischarge {
            get {
                return ResourceManager.GetString("MaintenanceSummary_CheckValveDischarge", resourceCulture);
            }
        }
        
        public static string MaintenanceSummary_CheckValveFeed {
            get {
                return ResourceManager.GetString("MaintenanceSummary_CheckValveFeed", resourceCulture);
            }
        }
        
        public static string MaintenanceSummary_CheckValveTubs {
            get {
                return ResourceManager.GetString("MaintenanceSummary_CheckValveTubs", resourceCulture);
            }
        }
        
        public static string MaintenanceSummary_CleanMTC695 {
            get {
                return ResourceManager.GetString("MaintenanceSummary_CleanMTC695", resourceCulture);
            }
        }
        
        public static string MaintenanceSummary_MaintenanceService {
            get {
                return ResourceManager.GetString("MaintenanceSummary_MaintenanceService", resourceCulture);
            }
        }
        
        public static string MaintenanceSummary_ReplaceBottleDesiccant {
            get {
                return ResourceManager.GetString("MaintenanceSummary_ReplaceBottleDesiccant", resourceCulture);
            }
        }
        
        public static string MaintenanceSummary_ReplaceCassette {
            get {
                return ResourceManager.GetString("MaintenanceSummary_ReplaceCassette", resourceCulture);
            }
        }
        
        public static string MaintenanceSummary_ReplaceDesiccantKF {
            get {
                return ResourceManager.GetString("MaintenanceSummary_ReplaceDesiccantKF", resourceCulture);
            }
        }
        
        public static string MaintenanceSummary_ReplaceSyringe {
            get {
                return ResourceManager.GetString("MaintenanceSummary_ReplaceSyringe", resourceCulture);
            }
        }
        
        public static string MaintenanceSummary_ReplaceValve {
            get {
                return ResourceManager.GetString("MaintenanceSummary_ReplaceValve", resourceCulture);
            }
        }
        
        public static string MaintenanceSummary_ReplaceVitonRing {
            get {
                return ResourceManager.GetString("MaintenanceSummary_ReplaceVitonRing", resourceCulture);
            }
        }
        
        public static string MeasuredTemperature {
            get {
                return ResourceManager.GetString("MeasuredTemperature", resourceCulture);
            }
        }
        
        public static string MolarWeight {
            get {
                return ResourceManager.GetString("MolarWeight", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NaturalWater25C {
            get {
                return ResourceManager.GetString("NaturalWater25C", resourceCulture);
            }
        }
        
        public static string NaturalWaterGermanDrinkingWaterRegulation20C {
            get {
                return ResourceManager.GetString("NaturalWaterGermanDrinkingWaterRegulation20C", resourceCulture);
            }
        }
        
        public static string NaturalWaterGermanDrinkingWaterRegulation20C2 {
            get {
                return ResourceManager.GetString("NaturalWaterGermanDrinkingWaterRegulation20C2", resourceCulture);
            }
        }
        
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        public static string Ordinate {
            get {
                return ResourceManager.GetString("Ordinate", resourceCulture);
            }
        }
        
        public static string OrdinateType_Conductivity {
            get {
                return ResourceManager.GetString("OrdinateType_Conductivity", resourceCulture);
            }
        }
        
        public static string OrdinateType_Current {
            get {
                return ResourceManager.GetString("OrdinateType_Current", resourceCulture);
            }
        }
        
        public static string OrdinateType_pH {
            get {
                return ResourceManager.GetString("OrdinateType_pH", resourceCulture);
            }
        }
        
        public static string OrdinateType_Potential {
            get {
                return ResourceManager.GetString("OrdinateType_Potential", resourceCulture);
            }
        }
        
        public static string OrdinateType_Volume {
            get {
                return ResourceManager.GetString("OrdinateType_Volume", resourceCulture);
            }
        }
        
        public static string Percentage {
            get {
                return ResourceManager.GetString("Percentage", resourceCulture);
            }
        }
        
        public static string PressureUnit {
            get {
                return ResourceManager.GetString("PressureUnit", resourceCulture);
            }
        }
        
        public static string ProbeHeader {
            get {
                return ResourceManager.GetString("ProbeHeader", resourceCulture);
            }
        }
        
        public static string ProbesHeader {
            get {
                return ResourceManager.GetString("ProbesHeader", resourceCulture);
            }
        }
        
        public static string ReferenceTemperature {
            get {
                return ResourceManager.GetString("ReferenceTemperature", resourceCulture);
            }
        }
        
        public static string Result {
            get {
                return ResourceManager.GetString("Result", resourceCulture);
            }
        }
        
        public static string ResultAlarms_AboveMaximumRange {
            get {
                return ResourceManager.GetString("ResultAlarms_AboveMaximumRange", resourceCulture);
            }
        }
        
        public static string ResultAlarms_BelowMinimumRange {
            get {
                return ResourceManager.GetString("ResultAlarms_BelowMinimumRange", resourceCulture);
            }
        }
        
        public static string ResultAlarms_CalibrationBufferTooLow {
            get {
                return ResourceManager.GetString("ResultAlarms_CalibrationBufferTooLow", resourceCulture);
            }
        }
        
        public static string ResultAlarms_CalibrationCellConstantOutOfRange {
            get {
                return ResourceManager.GetString("ResultAlarms_CalibrationCellConstantOutOfRange", resourceCulture);
            }
        }
        
        public static string ResultAlarms_CalibrationOffsetOutOfRange {
            get {
                return ResourceManager.GetString("ResultAlarms_CalibrationOffsetOutOfRange", resourceCulture);
            }
        }
        
        public static string ResultAlarms_CalibrationSlopeOutOfRange {
            get {
                return ResourceManager.GetString("ResultAlarms_CalibrationSlopeOutOfRange", resourceCulture);
            }
        }
        
        public static string ResultAlarms_CalibrationSolutionAlreadyUsed {
            get {
                return ResourceManager.GetString("ResultAlarms_CalibrationSolutionAlreadyUsed", resourceCulture);
            }
        }
        
        public static string ResultAlarms_CalibrationSolutionTemperatureOutOfRange {
            get {
                return ResourceManager.GetString("ResultAlarms_CalibrationSolutionTemperatureOutOfRange", resourceCulture);
            }
        }
        
        public static string ResultAlarms_CalibrationTemperatureVariationTooHigh {
            get {
                return ResourceManager.GetString("ResultAlarms_CalibrationTemperatureVariationTooHigh", resourceCulture);
            }
        }
        
        public static string ResultAlarms_CellCondSkip {
            get {
                return ResourceManager.GetString("ResultAlarms_CellCondSkip", resourceCulture);
            }
        }
        
        public static string ResultAlarms_DetectedMoreIPthanExpected {
            get {
                return ResourceManager.GetString("ResultAlarms_DetectedMoreIPthanExpected", resourceCulture);
            }
        }
        
        public static string ResultAlarms_ElectrodeCalibrationExpired {
            get {
                return ResourceManager.GetString("ResultAlarms_ElectrodeCalibrationExpired", resourceCulture);
            }
        }
        
        public static string ResultAlarms_EquationCalculationError {
            get {
                return ResourceManager.GetString("ResultAlarms_EquationCalculationError", resourceCulture);
            }
        }
        
        public static string ResultAlarms_EquivalencePointNotFound {
            get {
                return ResourceManager.GetString("ResultAlarms_EquivalencePointNotFound", resourceCulture);
            }
        }
        
        public static string ResultAlarms_ExcessOfTitrant {
            get {
                return ResourceManager.GetString("ResultAlarms_ExcessOfTitrant", resourceCulture);
            }
        }
        
        public static string ResultAlarms_ExcessOfWater {
            get {
                return ResourceManager.GetString("ResultAlarms_ExcessOfWater", resourceCulture);
            }
        }
        
        public static string ResultAlarms_FlatSignal {
            get {
                return ResourceManager.GetString("ResultAlarms_FlatSignal", resourceCulture);
            }
        }
        
        public static string ResultAlarms_ImpracticalCurve {
            get {
                return ResourceManager.GetString("ResultAlarms_ImpracticalCurve", resourceCulture);
            }
        }
        
        public static string ResultAlarms_MaxOrdinateReached {
            get {
                return ResourceManager.GetString("ResultAlarms_MaxOrdinateReached", resourceCulture);
            }
        }
        
        public static string ResultAlarms_MaxTimeReached {
            get {
                return ResourceManager.GetString("ResultAlarms_MaxTimeReached", resourceCulture);
            }
        }
        
        public static string ResultAlarms_MaxVolReached {
            get {
                return ResourceManager.GetString("ResultAlarms_MaxVolReached", resourceCulture);
            }
        }
        
        public static string ResultAlarms_MeasureOutOfRange {
            get {
                return ResourceManager.GetString("ResultAlarms_MeasureOutOfRange", resourceCulture);
            }
        }
        
        public static string ResultAlarms_MeasureTemperatureOutOfRange {
            get {
                return ResourceManager.GetString("ResultAlarms_MeasureTemperatureOutOfRange", resourceCulture);
            }
        }
        
        public static string ResultAlarms_MeasureTemperatureUnknown {
            get {
                return ResourceManager.GetString("ResultAlarms_MeasureTemperatureUnknown", resourceCulture);
            }
        }
        
        public static string ResultAlarms_MeasureUnstable {
            get {
                return ResourceManager.GetString("ResultAlarms_MeasureUnstable", resourceCulture);
            }
        }
        
        public static string ResultAlarms_NotEnoughExcessTitrant {
            get {
                return ResourceManager.GetString("ResultAlarms_NotEnoughExcessTitrant", resourceCulture);
            }
        }
        
        public static string ResultAlarms_ResultOutOfRange {
            get {
                return ResourceManager.GetString("ResultAlarms_ResultOutOfRange", resourceCulture);
            }
        }
        
        public static string ResultAlarms_StopRequested {
            get {
                return ResourceManager.GetString("ResultAlarms_StopRequested", resourceCulture);
            }
        }
        
        public static string ResultAlarms_SystemError {
            get {
                return ResourceManager.GetString("ResultAlarms_SystemError", resourceCulture);
            }
        }
        
        public static string ResultAlarms_TitrantCalibrationExpired {
            get {
                return ResourceManager.GetString("ResultAlarms_TitrantCalibrationExpired", resourceCulture);
            }
        }
        
        public static string ResultAlarms_TitrationSkip {
            get {
                return ResourceManager.GetString("ResultAlarms_TitrationSkip", resourceCulture);
            }
        }
        
        public static string ResultAlarms_TooMuchExcessTitrant {
            get {
                return ResourceManager.GetString("ResultAlarms_TooMuchExcessTitrant", resourceCulture);
            }
        }
        
        public static string ResultType_Blank {
            get {
                return ResourceManager.GetString("ResultType_Blank", resourceCulture);
            }
        }
        
        public static string ResultType_ElectrodeCalibration {
            get {
                return ResourceManager.GetString("ResultType_ElectrodeCalibration", resourceCulture);
            }
        }
        
        public static string ResultType_QC {
            get {
                return ResourceManager.GetString("ResultType_QC", resourceCulture);
            }
        }
        
        public static string ResultType_SampleAnalysis {
            get {
                return ResourceManager.GetString("ResultType_SampleAnalysis", resourceCulture);
            }
        }
        
        public static string ResultType_TitrantCalibration {
            get {
                return ResourceManager.GetString("ResultType_TitrantCalibration", resourceCulture);
            }
        }
        
        public static string ResultType_VolumeCalibration {
            get {
                return ResourceManager.GetString("ResultType_VolumeCalibration", resourceCulture);
            }
        }
        
        public static string SerializationAmountSample {
            get {
                return ResourceManager.GetString("SerializationAmountSample", resourceCulture);
            }
        }
        
        public static string SerializationCalibrationAccepted {
            get {
                return ResourceManager.GetString("SerializationCalibrationAccepted", resourceCulture);
            }
        }
        
        public static string SerializationCalibrationRejected {
            get {
                return ResourceManager.GetString("SerializationCalibrationRejected", resourceCulture);
            }
        }
        
        public static string SerializationFinal {
            get {
                return ResourceManager.GetString("SerializationFinal", resourceCulture);
            }
        }
        
        public static string SerializationStdAmount {
            get {
                return ResourceManager.GetString("SerializationStdAmount", resourceCulture);
            }
        }
        
        public static string SerializationTitleAction {
            get {
                return ResourceManager.GetString("SerializationTitleAction", resourceCulture);
            }
        }
        
        public static string SerializationTitleAlarms {
            get {
                return ResourceManager.GetString("SerializationTitleAlarms", resourceCulture);
            }
        }
        
        public static string SerializationTitleApplication {
            get {
                return ResourceManager.GetString("SerializationTitleApplication", resourceCulture);
            }
        }
        
        public static string SerializationTitleCalibrationStatus {
            get {
                return ResourceManager.GetString("SerializationTitleCalibrationStatus", resourceCulture);
            }
        }
        
        public static string SerializationTitleDate {
            get {
                return ResourceManager.GetString("SerializationTitleDate", resourceCulture);
            }
        }
        
        public static string SerializationTitleDuration {
            get {
                return ResourceManager.GetString("SerializationTitleDuration", resourceCulture);
            }
        }
        
        public static string SerializationTitleElectrode {
            get {
                return ResourceManager.GetString("SerializationTitleElectrode", resourceCulture);
            }
        }
        
        public static string SerializationTitleEPOrdinateUnit {
            get {
                return ResourceManager.GetString("SerializationTitleEPOrdinateUnit", resourceCulture);
            }
        }
        
        public static string SerializationTitleEPOrdinateValue {
            get {
                return ResourceManager.GetString("SerializationTitleEPOrdinateValue", resourceCulture);
            }
        }
        
        public static string SerializationTitleEPVolumeUnit {
            get {
                return ResourceManager.GetString("SerializationTitleEPVolumeUnit", resourceCulture);
            }
        }
        
        public static string SerializationTitleEPVolumeValue {
            get {
                return ResourceManager.GetString("SerializationTitleEPVolumeValue", resourceCulture);
            }
        }
        
        public static string SerializationTitleName {
            get {
                return ResourceManager.GetString("SerializationTitleName", resourceCulture);
            }
        }
        
        public static string SerializationTitleOperationDuration {
            get {
                return ResourceManager.GetString("SerializationTitleOperationDuration", resourceCulture);
            }
        }
        
        public static string SerializationTitleRelativeStandardDeviation {
            get {
                return ResourceManager.GetString("SerializationTitleRelativeStandardDeviation", resourceCulture);
            }
        }
        
        public static string SerializationTitleReplicate {
            get {
                return ResourceManager.GetString("SerializationTitleReplicate", resourceCulture);
            }
        }
        
        public static string SerializationTitleResultId {
            get {
                return ResourceManager.GetString("SerializationTitleResultId", resourceCulture);
            }
        }
        
        public static string SerializationTitleResultUnit {
            get {
                return ResourceManager.GetString("SerializationTitleResultUnit", resourceCulture);
            }
        }
        
        public static string SerializationTitleResultValue {
            get {
                return ResourceManager.GetString("SerializationTitleResultValue", resourceCulture);
            }
        }
        
        public static string SerializationTitleSample {
            get {
                return ResourceManager.GetString("SerializationTitleSample", resourceCulture);
            }
        }
        
        public static string SerializationTitleSolutionConcentrationUnit {
            get {
                return ResourceManager.GetString("SerializationTitleSolutionConcentrationUnit", resourceCulture);
            }
        }
        
        public static string SerializationTitleSolutionConcentrationValue {
            get {
                return ResourceManager.GetString("SerializationTitleSolutionConcentrationValue", resourceCulture);
            }
        }
        
        public static string SerializationTitleStandardDeviation {
            get {
                return ResourceManager.GetString("SerializationTitleStandardDeviation", resourceCulture);
            }
        }
        
        public static string SerializationTitleStandardDeviationUnit {
            get {
                return ResourceManager.GetString("SerializationTitleStandardDeviationUnit", resourceCulture);
            }
        }
        
        public static string SerializationTitleStdName {
            get {
                return ResourceManager.GetString("SerializationTitleStdName", resourceCulture);
            }
        }
        
        public static string SerializationTitleTemperature {
            get {
                return ResourceManager.GetString("SerializationTitleTemperature", resourceCulture);
            }
        }
        
        public static string SerializationTitleTime {
            get {
                return ResourceManager.GetString("SerializationTitleTime", resourceCulture);
            }
        }
        
        public static string SerializationTitleTitrant {
            get {
                return ResourceManager.GetString("SerializationTitleTitrant", resourceCulture);
            }
        }
        
        public static string SerializationTitleTitrantTiter {
            get {
                return ResourceManager.GetString("SerializationTitleTitrantTiter", resourceCulture);
            }
        }
        
        public static string SerializationTitleTitrantTiterUnit {
            get {
                return ResourceManager.GetString("SerializationTitleTitrantTiterUnit", resourceCulture);
            }
        }
        
        public static string SerializationTitleUnit {
            get {
                return ResourceManager.GetString("SerializationTitleUnit", resourceCulture);
            }
        }
        
        public static string SerializationTitleUser {
            get {
                return ResourceManager.GetString("SerializationTitleUser", resourceCulture);
            }
        }
        
        public static string SolutionName {
            get {
                return ResourceManager.GetString("SolutionName", resourceCulture);
            }
        }
        
        public static string SolutionType_Sample {
            get {
                return ResourceManager.GetString("SolutionType_Sample", resourceCulture);
            }
        }
        
        public static string SolutionType_Standard1 {
            get {
                return ResourceManager.GetString("SolutionType_Standard1", resourceCulture);
            }
        }
        
        public static string SolutionType_Standard2 {
            get {
                return ResourceManager.GetString("SolutionType_Standard2", resourceCulture);
            }
        }
        
        public static string SolutionValue {
            get {
                return ResourceManager.GetString("SolutionValue", resourceCulture);
            }
        }
        
        public static string States_Accepted {
            get {
                return ResourceManager.GetString("States_Accepted", resourceCulture);
            }
        }
        
        public static string States_DetectedMoreIPthanExpected {
            get {
                return ResourceManager.GetString("States_DetectedMoreIPthanExpected", resourceCulture);
            }
        }
        
        public static string States_Ignored {
            get {
                return ResourceManager.GetString("States_Ignored", resourceCulture);
            }
        }
        
        public static string States_NotDetected {
            get {
                return ResourceManager.GetString("States_NotDetected", resourceCulture);
            }
        }
        
        public static string SyringeVolumeUnit {
            get {
                return ResourceManager.GetString("SyringeVolumeUnit", resourceCulture);
            }
        }
        
        public static string TemperatureCoefficient {
            get {
                return ResourceManager.GetString("TemperatureCoefficient", resourceCulture);
            }
        }
        
        public static string TemperatureCoefficientUnit {
            get {
                return ResourceManager.GetString("TemperatureCoefficientUnit", resourceCulture);
            }
        }
        
        public static string TitrantCalibrationType_WithBlank {
            get {
                return ResourceManager.GetString("TitrantCalibrationType_WithBlank", resourceCulture);
            }
        }
        
        public static string TitrantCalibrationType_WithoutBlank {
            get {
                return ResourceManager.GetString("TitrantCalibrationType_WithoutBlank", resourceCulture);
            }
        }
        
        public static string TitrationVolumeCalculation_ByDifference {
            get {
                return ResourceManager.GetString("TitrationVolumeCalculation_ByDifference", resourceCulture);
            }
        }
        
        public static string TitrationVolumeCalculation_Cumulated {
            get {
                return ResourceManager.GetString("TitrationVolumeCalculation_Cumulated", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
