/*
 * Contract for a manual pump control screen with arrow icons in two colours, a status message, a
 * timer and a command.
 */
using System;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// None is declared last, so the default value 0 of a PumpCommand is Stop, not None.
    /// </summary>
    public enum PumpCommand { Stop, Start, None };
    
    public interface IManualPumpActivationView : IView
    {
        bool ArrowUpBlackVisible { get; set; }
        bool ArrowUpWhiteVisible { get; set; }
        bool ArrowDownBlackVisible { get; set; }
        bool ArrowDownWhiteVisible { get; set; }
        string ActiveMessage { get; set; }
        bool WithMultiplePumps { get; set; }
        PumpCommand Command { get; set; }
        TimeSpan ElapsedTime { get; set; }
    }
}
