/*
 * Holds one named point with numeric X and Y values and a text label for each axis.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE
{
    public class EQP
    {
        public EQP(double xValue, double yValue, String xTextValue, String yTextValue, String name)
        {
            XValue = xValue;
            YValue = yValue;
            XLabel = xTextValue;
            YLabel = yTextValue;
            Name = name;
        }

        /// <summary>
        /// Starts at 0, 0 with empty rather than null strings, so the labels are non-null until
        /// they are reassigned.
        /// </summary>
        public EQP()
        {
            XValue = 0;
            YValue = 0;
            XLabel = "";
            YLabel = "";
            Name = "";
        }

        public Double XValue { get; set; }
        public Double YValue { get; set; }
        public String XLabel { get; set; }
        public String YLabel { get; set; }
        public String Name { get; set; }
    }
}
