namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal struct RawMeasure
    {
        /// <summary>
        /// Reading time in ms.
        /// </summary>
        public double Et;

        /// <summary>
        /// Target time in ms.
        /// </summary>
        public double Vt;

        /// <summary>
        /// Volume in ul.
        /// </summary>
        public double V;

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return string.Format("Et:{0}, Vt:{1}, V:{2}", Et, Vt, V);
        }
    }
}
