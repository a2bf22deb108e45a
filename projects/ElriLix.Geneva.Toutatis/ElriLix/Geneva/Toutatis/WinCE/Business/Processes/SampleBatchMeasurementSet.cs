namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// State of a sample batch preparation, sent to the PC. Times are in ticks.
    /// </summary>
    public class SampleBatchMeasurementSet
    {
        /// <summary>Index of the sample.</summary>
        public int SampleId { get; set; }

        /// <summary>Message of the addition in progress.</summary>
        public string MessageAddition { get; set; }

        /// <summary>Remaining time of the addition.</summary>
        public long AdditionTimeRemaining { get; set; }

        /// <summary>Remaining time of the stirring.</summary>
        public long StirringTimeRemaining { get; set; }

        /// <summary>Remaining time of the preparation.</summary>
        public long PreparationTimeRemaining { get; set; }

        /// <summary>Time since the start.</summary>
        public long Duration { get; set; }

        /// <summary>Stirrer speed.</summary>
        public int StirringSpeed { get; set; }
    }
}
