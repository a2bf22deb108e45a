/*
 * Maintenance group tied to one pump through its PumpId.
 */
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Common.Data;


namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class MaintenancePumpGroup : MaintenanceGroup
    {
        public PumpId PumpId { get; set; }

    }
}
