/*
 * Reports the database version and updates the database to the latest one, returning success as a
 * bool.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public interface IDatabaseVersionManager
    {
        int Version { get; }

        bool UpdateDatabaseToLastVersion();
    }
}
