using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Leveling worker as seen by the leveling view.
    /// </summary>
    public interface ILevelingWorker
    {
        /// <summary>Name of the method.</summary>
        string MethodName { get; }

        /// <summary>Name of the pump.</summary>
        string PumpName { get; }

        /// <summary>Registers the callback that receives the remaining time.</summary>
        void RegisterForUpdate(Action<TimeSpan> callback);
    }
}
