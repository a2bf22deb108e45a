namespace ElriLix.Geneva.WinCE.Tools
{
    /// <summary>
    /// Direction in which to navigate.
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// No direction.
        /// </summary>
        None = 0,

        /// <summary>
        /// Up
        /// </summary>
        Up = 1,

        /// <summary>
        /// Down
        /// </summary>
        Down = 2,

        /// <summary>
        /// Left
        /// </summary>
        Left = 3,

        /// <summary>
        /// Right
        /// </summary>
        Right = 4
    }
}
