using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// A method step that prepares a batch of samples: a pump adds a reagent while the stirrer turns.
    /// </summary>
    public class SampleBatchPreparationMethod : Method
    {
        /// <summary>
        /// Gets or sets the pump that adds the reagent.
        /// </summary>
        public PumpId PumpId { get; set; }

        /// <summary>
        /// Gets or sets the name of the reagent.
        /// </summary>
        public string ReagentName { get; set; }

        /// <summary>
        /// Gets or sets the pumping time (s) of each addition.
        /// </summary>
        public int AdditionDuration { get; set; }

        /// <summary>
        /// Gets or sets the stirring time (s) after each addition.
        /// </summary>
        public int StirrerDuration { get; set; }

        /// <summary>
        /// Gets or sets the whole preparation time (s).
        /// </summary>
        public int PreparationDuration { get; set; }
    }
}
