using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Message worker as seen by the message view.
    /// </summary>
    public interface IMessageWorker
    {
        /// <summary>Stirrer speed.</summary>
        int StirrerSpeed { get; }

        /// <summary>Changes the stirrer speed by a step; returns the new speed.</summary>
        int AdjustStirrerSpeed(int variation);

        /// <summary>Registers the callback that receives the message.</summary>
        void RegisterForUpdate(Action<string> callback);
    }
}
