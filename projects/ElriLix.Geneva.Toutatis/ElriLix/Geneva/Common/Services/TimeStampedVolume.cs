namespace ElriLix.Geneva.Common.Services
{
    using System.Globalization;

    /// <summary>
    /// Valeur d'un volume en fonction du timestamp
    /// </summary>
    public class TimeStampedVolume
    {
        /// <summary>
        /// Le temps en millisecondes
        /// </summary>
        public int TickCount { get; set; }

        /// <summary>
        /// Le volume en mL
        /// </summary>
        public double Volume { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture,"{0:0.000000}mL @ {1}ms", Volume, TickCount);
        }
    }
}
