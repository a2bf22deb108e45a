using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication
{
    /// <summary>
    /// Asks the PC for an amount (a weight, a volume) within its acceptance limit.
    /// </summary>
    public class AmountRequired
    {
        /// <summary>What is asked.</summary>
        public string Description { get; set; }

        /// <summary>The amount, with its unit and default value.</summary>
        public Amount Amount { get; set; }

        /// <summary>Values the amount may take.</summary>
        public Range AcceptanceLimit { get; set; }
    }
}
