/*
 * Marks a type that exposes a settable set of result alarms.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public interface IAlarmContainer
    {
        ResultAlarms Alarms { get; set; }
    }
}
