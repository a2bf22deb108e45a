/*
 * Adds instrument identity fields to the inherited calibration dates: model, software, OS and
 * database versions, network addresses, device name and battery voltage, all as strings.
 */
namespace ElriLix.Geneva.Toutatis.Printer
{
    public class InstrumentInfo : CalibrationDetails
    {
        public string ModelName { get; set; }
        public string SoftwareVersion { get; set; }
        public string OsVersion { get; set; }
        public string IpAddress { get; set; }
        public string MacAddress { get; set; }
        public string DataBaseVersion { get; set; }
        public string DeviceName { get; set; }
        public string BatteryVoltage { get; set; }
    }
}
