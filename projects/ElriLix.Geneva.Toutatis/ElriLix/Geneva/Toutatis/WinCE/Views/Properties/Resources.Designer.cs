namespace ElriLix.Geneva.Toutatis.WinCE.Views.Properties {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ElriLix.Geneva.Toutatis.WinCE.Views.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à AcceptedOf.
        /// </summary>
        internal static string AcceptedOf {
            get {
                return ResourceManager.GetString("AcceptedOf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Average measurement result.
        /// </summary>
        internal static string AverageMeasurementResult {
            get {
                return ResourceManager.GetString("AverageMeasurementResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Average system error (%).
        /// </summary>
        internal static string AverageSysErrorInPer {
            get {
                return ResourceManager.GetString("AverageSysErrorInPer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Average systematic error (µL).
        /// </summary>
        internal static string AverageSysErrorInuL {
            get {
                return ResourceManager.GetString("AverageSysErrorInuL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Balance.
        /// </summary>
        internal static string Balance {
            get {
                return ResourceManager.GetString("Balance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 2400.
        /// </summary>
        internal static string Balance2400 {
            get {
                return ResourceManager.GetString("Balance2400", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 9600.
        /// </summary>
        internal static string Balance9600 {
            get {
                return ResourceManager.GetString("Balance9600", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Weight.
        /// </summary>
        internal static string BalanceWeight {
            get {
                return ResourceManager.GetString("BalanceWeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Conductivity Cell.
        /// </summary>
        internal static string CalibrationHistoryConductivityCell {
            get {
                return ResourceManager.GetString("CalibrationHistoryConductivityCell", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No Electrode Connected.
        /// </summary>
        internal static string CalibrationHistoryNoElectrodeConnected {
            get {
                return ResourceManager.GetString("CalibrationHistoryNoElectrodeConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à pH Offset.
        /// </summary>
        internal static string CalibrationHistorypHOffset {
            get {
                return ResourceManager.GetString("CalibrationHistorypHOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à pH Slope.
        /// </summary>
        internal static string CalibrationHistorypHSlope {
            get {
                return ResourceManager.GetString("CalibrationHistorypHSlope", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Duration.
        /// </summary>
        internal static string CalibrationResultViewColumnTitleDuration {
            get {
                return ResourceManager.GetString("CalibrationResultViewColumnTitleDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Measurement.
        /// </summary>
        internal static string CalibrationResultViewColumnTitleMeasurement {
            get {
                return ResourceManager.GetString("CalibrationResultViewColumnTitleMeasurement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Temperature.
        /// </summary>
        internal static string CalibrationResultViewColumnTitleTemperature {
            get {
                return ResourceManager.GetString("CalibrationResultViewColumnTitleTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Probe Name.
        /// </summary>
        internal static string CalibrationViewProbeName {
            get {
                return ResourceManager.GetString("CalibrationViewProbeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cell Drift.
        /// </summary>
        internal static string CellDrift {
            get {
                return ResourceManager.GetString("CellDrift", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ±1.00mS/cm.
        /// </summary>
        internal static string CellDriftThreshold {
            get {
                return ResourceManager.GetString("CellDriftThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configure Syringe Test.
        /// </summary>
        internal static string ConfigureSyringeTest {
            get {
                return ResourceManager.GetString("ConfigureSyringeTest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Current Cell Drift.
        /// </summary>
        internal static string CurrentCellDrift {
            get {
                return ResourceManager.GetString("CurrentCellDrift", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date.
        /// </summary>
        internal static string DataLogViewDate {
            get {
                return ResourceManager.GetString("DataLogViewDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Status.
        /// </summary>
        internal static string DataLogViewStatus {
            get {
                return ResourceManager.GetString("DataLogViewStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Syringe Type.
        /// </summary>
        internal static string DataLogViewSyringeType {
            get {
                return ResourceManager.GetString("DataLogViewSyringeType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Volumes.
        /// </summary>
        internal static string DataLogViewVolumes {
            get {
                return ResourceManager.GetString("DataLogViewVolumes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date / Time Line Up.
        /// </summary>
        internal static string DateTimeLineUp {
            get {
                return ResourceManager.GetString("DateTimeLineUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Please wait...
        /// </summary>
        internal static string DefaultWaitingMessage {
            get {
                return ResourceManager.GetString("DefaultWaitingMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Duration.
        /// </summary>
        internal static string Duration {
            get {
                return ResourceManager.GetString("Duration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Information.
        /// </summary>
        internal static string ErrorInformation {
            get {
                return ResourceManager.GetString("ErrorInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Restart the measurement ?.
        /// </summary>
        internal static string ErrorRestartMessage {
            get {
                return ResourceManager.GetString("ErrorRestartMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap errors_Icon_32x32 {
            get {
                object obj = ResourceManager.GetObject("errors_Icon_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error.
        /// </summary>
        internal static string ErrorTitle {
            get {
                return ResourceManager.GetString("ErrorTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export Data Support.
        /// </summary>
        internal static string ExportDataSupport {
            get {
                return ResourceManager.GetString("ExportDataSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ethernet.
        /// </summary>
        internal static string ExportDataSupportEthernet {
            get {
                return ResourceManager.GetString("ExportDataSupportEthernet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à USB.
        /// </summary>
        internal static string ExportDataSupportUsb {
            get {
                return ResourceManager.GetString("ExportDataSupportUsb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à WiFi.
        /// </summary>
        internal static string ExportDataSupportWifi {
            get {
                return ResourceManager.GetString("ExportDataSupportWifi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export File Format.
        /// </summary>
        internal static string ExportFileFormat {
            get {
                return ResourceManager.GetString("ExportFileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ASCII.
        /// </summary>
        internal static string ExportFileFormatAscii {
            get {
                return ResourceManager.GetString("ExportFileFormatAscii", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à CSV.
        /// </summary>
        internal static string ExportFileFormatCsv {
            get {
                return ResourceManager.GetString("ExportFileFormatCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à TEXT.
        /// </summary>
        internal static string ExportFileFormatText {
            get {
                return ResourceManager.GetString("ExportFileFormatText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à All Files(*.*)|*.*.
        /// </summary>
        internal static string FilterAll {
            get {
                return ResourceManager.GetString("FilterAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap info_32x32 {
            get {
                object obj = ResourceManager.GetObject("info_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Information.
        /// </summary>
        internal static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Instructions.
        /// </summary>
        internal static string Instructions {
            get {
                return ResourceManager.GetString("Instructions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Last titrant calibration.
        /// </summary>
        internal static string LastTitrantCalibration {
            get {
                return ResourceManager.GetString("LastTitrantCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Legacy Settings.
        /// </summary>
        internal static string LegacySettings {
            get {
                return ResourceManager.GetString("LegacySettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Maximum.
        /// </summary>
        internal static string Maximum {
            get {
                return ResourceManager.GetString("Maximum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Measured Temperature.
        /// </summary>
        internal static string MeasuredTemperature {
            get {
                return ResourceManager.GetString("MeasuredTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Minimum.
        /// </summary>
        internal static string Minimum {
            get {
                return ResourceManager.GetString("Minimum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Name.
        /// </summary>
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Operator.
        /// </summary>
        internal static string Operator {
            get {
                return ResourceManager.GetString("Operator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Printer.
        /// </summary>
        internal static string Printer {
            get {
                return ResourceManager.GetString("Printer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No.
        /// </summary>
        internal static string PrinterNo {
            get {
                return ResourceManager.GetString("PrinterNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Yes.
        /// </summary>
        internal static string PrinterYes {
            get {
                return ResourceManager.GetString("PrinterYes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Probe.
        /// </summary>
        internal static string Probe {
            get {
                return ResourceManager.GetString("Probe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Probes.
        /// </summary>
        internal static string Probes {
            get {
                return ResourceManager.GetString("Probes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Random error (%).
        /// </summary>
        internal static string RandomErrorInPer {
            get {
                return ResourceManager.GetString("RandomErrorInPer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Random error (µL).
        /// </summary>
        internal static string RandomErrorInuL {
            get {
                return ResourceManager.GetString("RandomErrorInuL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Remaining time.
        /// </summary>
        internal static string RemainingTime {
            get {
                return ResourceManager.GetString("RemainingTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Replicate number.
        /// </summary>
        internal static string ReplicateNumber {
            get {
                return ResourceManager.GetString("ReplicateNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Status :.
        /// </summary>
        internal static string ResultStatus {
            get {
                return ResourceManager.GetString("ResultStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Application.
        /// </summary>
        internal static string ResultViewApplicationName {
            get {
                return ResourceManager.GetString("ResultViewApplicationName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date and Time.
        /// </summary>
        internal static string ResultViewDate {
            get {
                return ResourceManager.GetString("ResultViewDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Id.
        /// </summary>
        internal static string ResultViewId {
            get {
                return ResourceManager.GetString("ResultViewId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Result.
        /// </summary>
        internal static string ResultViewResultName {
            get {
                return ResourceManager.GetString("ResultViewResultName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Result Value.
        /// </summary>
        internal static string ResultViewResultValue {
            get {
                return ResourceManager.GetString("ResultViewResultValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sample.
        /// </summary>
        internal static string ResultViewSampleName {
            get {
                return ResourceManager.GetString("ResultViewSampleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Standard.
        /// </summary>
        internal static string ResultViewStandardName {
            get {
                return ResourceManager.GetString("ResultViewStandardName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Titrant.
        /// </summary>
        internal static string ResultViewTitrantName {
            get {
                return ResourceManager.GetString("ResultViewTitrantName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sample.
        /// </summary>
        internal static string Sample {
            get {
                return ResourceManager.GetString("Sample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sample Amount.
        /// </summary>
        internal static string SampleAmount {
            get {
                return ResourceManager.GetString("SampleAmount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Standard.
        /// </summary>
        internal static string Standard {
            get {
                return ResourceManager.GetString("Standard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à {0}%.
        /// </summary>
        internal static string StirringFormat {
            get {
                return ResourceManager.GetString("StirringFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Syringe.
        /// </summary>
        internal static string Syringe {
            get {
                return ResourceManager.GetString("Syringe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Syringe Information.
        /// </summary>
        internal static string SyringeInformation {
            get {
                return ResourceManager.GetString("SyringeInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Auto shutoff.
        /// </summary>
        internal static string SystemAutoShutoff {
            get {
                return ResourceManager.GetString("SystemAutoShutoff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Brightness.
        /// </summary>
        internal static string SystemBrightness {
            get {
                return ResourceManager.GetString("SystemBrightness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date.
        /// </summary>
        internal static string SystemDateTime {
            get {
                return ResourceManager.GetString("SystemDateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Hour.
        /// </summary>
        internal static string SystemHour {
            get {
                return ResourceManager.GetString("SystemHour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Language.
        /// </summary>
        internal static string SystemLanguage {
            get {
                return ResourceManager.GetString("SystemLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Maintenance Schedule.
        /// </summary>
        internal static string SystemMaintenanceSchedule {
            get {
                return ResourceManager.GetString("SystemMaintenanceSchedule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Methods.
        /// </summary>
        internal static string SystemMethods {
            get {
                return ResourceManager.GetString("SystemMethods", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Minute.
        /// </summary>
        internal static string SystemMinute {
            get {
                return ResourceManager.GetString("SystemMinute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Operators.
        /// </summary>
        internal static string SystemOperators {
            get {
                return ResourceManager.GetString("SystemOperators", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Restore Defaults.
        /// </summary>
        internal static string SystemRestoreDefaults {
            get {
                return ResourceManager.GetString("SystemRestoreDefaults", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Security Code.
        /// </summary>
        internal static string SystemSecurity {
            get {
                return ResourceManager.GetString("SystemSecurity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sounds.
        /// </summary>
        internal static string SystemSounds {
            get {
                return ResourceManager.GetString("SystemSounds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Update Software &amp; Settings.
        /// </summary>
        internal static string SystemUpdateSoftware {
            get {
                return ResourceManager.GetString("SystemUpdateSoftware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Target Volume.
        /// </summary>
        internal static string TargetVolumeResult {
            get {
                return ResourceManager.GetString("TargetVolumeResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Temp.
        /// </summary>
        internal static string Temp {
            get {
                return ResourceManager.GetString("Temp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 25°C.
        /// </summary>
        internal static string TemperatueForNaturalWater25C {
            get {
                return ResourceManager.GetString("TemperatueForNaturalWater25C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Temperature.
        /// </summary>
        internal static string Temperature {
            get {
                return ResourceManager.GetString("Temperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 20°C refer to the German drinking water regulation.
        /// </summary>
        internal static string TemperatureForNaturalWaterGermanDrinkingWaterRegulation20C {
            get {
                return ResourceManager.GetString("TemperatureForNaturalWaterGermanDrinkingWaterRegulation20C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Titrant.
        /// </summary>
        internal static string Titrant {
            get {
                return ResourceManager.GetString("Titrant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Warning {
            get {
                object obj = ResourceManager.GetObject("Warning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
