namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// A method step that measures the sample with an electrode until the measurement is stable, and gives a result.
    /// </summary>
    public class MeasurementMethod : Method
    {
        /// <summary>
        /// Gets or sets the result and its acceptance limits.
        /// </summary>
        public MeasurementResultParameters Result { get; set; }

        /// <summary>
        /// Gets or sets the largest variation (per minute) of a stable measurement.
        /// </summary>
        public double StabilityCriteriaVariation { get; set; }

        /// <summary>
        /// Gets or sets the longest time (s) waited for a stable measurement.
        /// </summary>
        public int StabilityCriteriaMaxTime { get; set; }
    }
}
