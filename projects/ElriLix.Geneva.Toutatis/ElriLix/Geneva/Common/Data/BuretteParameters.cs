/*
 * Holds a single settable number of steps per millimetre for a burette.
 */
namespace ElriLix.Geneva.Common.Data
{
    /// <summary>
    /// Burette parameters
    /// </summary>
    public class BuretteParameters
    {
        #region Props

        public double StepsPerMm { get; set; }

        #endregion
    }

}
