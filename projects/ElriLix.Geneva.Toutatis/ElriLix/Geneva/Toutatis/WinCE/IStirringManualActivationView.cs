using System;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE
{
    /// <summary>
    /// IStirringManualActivationView
    /// </summary>
    public interface IStirringManualActivationView : IView
    {
        /// <summary>
        /// AdditionalInformationLine
        /// </summary>
        String AdditionalInformationLine { set; }

        /// <summary>
        /// Stirring speed percent
        /// </summary>
        int StirringSpeedPercent { set; }
    }
}
