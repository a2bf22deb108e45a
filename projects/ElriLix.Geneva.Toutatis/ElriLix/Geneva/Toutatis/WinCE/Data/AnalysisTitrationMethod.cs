namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// A titration step of a sample analysis.
    /// </summary>
    public class AnalysisTitrationMethod : TitrationMethod
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalysisTitrationMethod"/> class.
        /// </summary>
        public AnalysisTitrationMethod()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalysisTitrationMethod"/> class.
        /// </summary>
        /// <param name="addition">How the titrant is added.</param>
        public AnalysisTitrationMethod(AdditionParameters addition)
            : base(addition)
        {
        }

        /// <summary>
        /// Gets or sets the back titration, or null for a direct titration.
        /// </summary>
        public BackTitrationParameters BackTitration { get; set; }

        /// <summary>
        /// Gets or sets the identifier an excess titrant addition uses to name this titration.
        /// </summary>
        public string UsageId { get; set; }
    }
}
