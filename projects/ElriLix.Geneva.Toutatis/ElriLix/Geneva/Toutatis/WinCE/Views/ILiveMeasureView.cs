/*
 * Contract for a live measurement screen keyed by channel number. Channels are created and later
 * updated with the same set of arguments, and DeleteResultChannels clears them together; elapsed
 * time, dual mode and stirring percent are pushed in separately.
 */
using System;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface ILiveMeasureView : IView    {
        void CreateResultChannel(int channel, string mainMeasure, string secondaryMeasure, string temperature, string probeId, StatusIndicator status);
        void UpdateResultChannel(int channel, string mainMeasure, string secondaryMeasure, string temperature, string probeId, StatusIndicator status);
        void DeleteResultChannels();
        void SetWarningChannel(int channel, string value);
        TimeSpan ElapsedTime { set; }
        bool DualChannel { set; }
        int StirringSpeedPercent { set; }
    }
}
