using System;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Auxiliary addition worker as seen by the addition view.
    /// </summary>
    public interface IAuxiliaryAdditionWorker
    {
        /// <summary>Auxiliary addition method run.</summary>
        AuxiliaryAdditionMethod Method { get; }

        /// <summary>Name of the method.</summary>
        string MethodName { get; }

        /// <summary>Name of the auxiliary solution.</summary>
        string AuxiliaryName { get; }

        /// <summary>Name of the pump.</summary>
        string PumpName { get; }

        /// <summary>Changes the stirrer speed by a step; returns the new speed.</summary>
        int AdjustStirrerSpeed(int variation);

        /// <summary>Registers the callback that receives the remaining time.</summary>
        void RegisterForUpdate(Action<TimeSpan> callback);
    }
}
