/*
 * Exposes the current maintenance schedule, with operations to load, save and reset it.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public interface IMaintenanceScheduleProvider
    {
        MaintenanceSchedule CurrentMaintenanceSchedule { get; }

        void Load();

        void Save();

        void Reset();
    }
}
