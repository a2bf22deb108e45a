using System;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Titration worker as seen by the titration views.
    /// </summary>
    public interface ITitrationWorker
    {
        /// <summary>Titration method run.</summary>
        AnalysisMethod Method { get; }

        /// <summary>Whether the titration can be skipped now.</summary>
        bool CanSkip { get; }

        /// <summary>Points of the titration curve, for the chart.</summary>
        ThreadSafeQueue<ResultCurvePoint> TitrationPointQueue { get; }

        /// <summary>Whether the excess titrant addition ended.</summary>
        bool ExcessTitrantAdditionEnded { get; set; }

        /// <summary>Changes the stirrer speed by a step; returns the new speed.</summary>
        int AdjustStirrerSpeed(int variation);

        /// <summary>Raised when a curve point is added.</summary>
        event EventHandler<CurvePointAddedEventArgs> CurvePointAdded;

        /// <summary>Raised when the delivered volume changes.</summary>
        event EventHandler<VolumeUpdatedEventArgs> VolumeUpdated;

        /// <summary>Raised when the KF regulation information changes.</summary>
        event EventHandler<KFRegulationUpdatedEventArgs> KFRegulationUpdated;

        /// <summary>Raised with the messages of an excess titrant addition.</summary>
        event EventHandler<ExcessTitrantAdditionMessagingEventArgs> ExcessTitrantAdditionMessaging;

        /// <summary>Raised on each new measurement.</summary>
        event EventHandler<MeasurementEventArgs> MeasureReceived;

        /// <summary>Raised when a message must be shown or hidden.</summary>
        event EventHandler<MessageEventArgs> MessageRequired;
    }
}
