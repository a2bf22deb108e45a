using System;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Excess titrant addition worker as seen by its view.
    /// </summary>
    public interface IExcessTitrantAdditionWorker
    {
        /// <summary>Excess titrant addition method run.</summary>
        ExcessTitrantAdditionMethod Method { get; }

        /// <summary>Titration method whose titrant is added.</summary>
        TitrationMethod TitrationMethod { get; }

        /// <summary>Whether VolumeUpdated is raised.</summary>
        bool NotifyOnVolumeUpdate { get; set; }

        /// <summary>Whether the excess titrant addition ended.</summary>
        bool ExcessTitrantAdditionEnded { get; set; }

        /// <summary>Raised when the delivered volume changes.</summary>
        event EventHandler<VolumeUpdatedEventArgs> VolumeUpdated;

        /// <summary>Raised with the messages of the addition.</summary>
        event EventHandler<ExcessTitrantAdditionMessagingEventArgs> ExcessTitrantAdditionMessaging;
    }
}
