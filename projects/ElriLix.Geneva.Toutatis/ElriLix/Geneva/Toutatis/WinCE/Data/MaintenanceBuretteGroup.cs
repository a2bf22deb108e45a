/*
 * Maintenance group tied to one syringe through SyringeId; Reset builds one per syringe.
 */
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Common.Data;


namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class MaintenanceBuretteGroup : MaintenanceGroup
    {
        public SyringeId SyringeId { get; set; }

    }
}
