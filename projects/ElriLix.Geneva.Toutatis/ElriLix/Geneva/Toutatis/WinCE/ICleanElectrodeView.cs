/*
 * View contract for an electrode cleaning screen. It receives remaining time, extra text and
 * stirring speed, and it is disposable.
 */
using System;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE
{
    public interface ICleanElectrodeView : IView, IDisposable
    {
        String AdditionalInformationLine { set; }

        void CreateRemainingTime(string header);

        void UpdateRemainingTime(TimeSpan value);
        void HideInformationAndStirringBlock();
        int StirringSpeedPercent { set; }

        void Terminate();
    }
}
