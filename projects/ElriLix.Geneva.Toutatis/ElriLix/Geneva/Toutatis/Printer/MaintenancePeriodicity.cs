/*
 * Holds three integer maintenance intervals: next maintenance, syringe replacement and pump
 * replacement.
 */
namespace ElriLix.Geneva.Toutatis.Printer
{
    public class MaintenancePeriodicity
    {
        public int NextMaintenance { get; set; }

        public int ReplaceSyringe { get; set; }

        public int ReplacePump { get; set; }
    }
}
