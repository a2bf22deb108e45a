using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// A method step that asks the operator to type a value, kept as a result of the analysis.
    /// </summary>
    public class InputValueMethod : ActionMethod
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InputValueMethod"/> class.
        /// </summary>
        public InputValueMethod()
        {
            AcceptanceLimit = new AcceptanceLimit();
        }

        /// <summary>
        /// Gets or sets the name of the result.
        /// </summary>
        public string ResultName { get; set; }

        /// <summary>
        /// Gets or sets what the value measures (its unit).
        /// </summary>
        public MeasureId MeasureId { get; set; }

        /// <summary>
        /// Gets or sets the resolution of the value.
        /// </summary>
        public Resolution Resolution { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the result is hidden.
        /// </summary>
        public bool Hide { get; set; }

        /// <summary>
        /// Gets or sets the acceptance limits of the value.
        /// </summary>
        public AcceptanceLimit AcceptanceLimit { get; set; }

        /// <summary>
        /// Gets or sets the global variable that receives the value.
        /// </summary>
        public GlobalResult GlobalResult { get; set; }
    }
}
