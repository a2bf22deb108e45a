namespace Renvaren.Controls.CompactChart
{
    /// <summary>
    /// Enumeration, which defines style of marker.
    /// </summary>
    public enum MarkerStyle
    {
        None  = -1,
        /// <summary>
        /// Used for default shape drawing.
        /// </summary>
        Default = 0,
        /// <summary>
        /// Draws 'X' sign.
        /// </summary>
        X     = 1,
        /// <summary>
        /// Draws '+' sign.
        /// </summary>
        Plus  = 2,
        /// <summary>
        /// Draws standard dot.
        /// </summary>
        Dot   = 3,
        /// <summary>
        /// Draws standard square.
        /// </summary>
        Square= 4
    }
}
