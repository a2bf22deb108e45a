namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Point, or scale, of the plane.
    /// </summary>
    internal struct XYPoint
    {
        /// <summary>Abscissa.</summary>
        public double X { get; set; }

        /// <summary>Ordinate.</summary>
        public double Y { get; set; }
    }
}
