using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public interface IResultsSavingFullIndicator
    {
        /// <summary>
        /// Updates the results saving full state (call the message box if state changes)
        /// To call when Results are saved
        /// </summary>
        void UpdateResultsSavingFullState();

        bool ResultsSavingFull { get; }

        /// <summary>
        /// Updates the results saving full state (call the message box if state changes)
        /// To call when SyringeResults are saved
        /// </summary>
        void UpdateSyringeResultsSavingFullState();
    }
}
