/*
 * A named point of an XYChart (an equivalence or calibration point): its coordinates, the texts
 * that the legend shows for them and its colour. XYChart.AddMarker places it among the X values.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    using System.Drawing;

    /// <summary>
    /// Represents a marked point of a chart.
    /// </summary>
    public sealed class XYMarker
    {
        /// <summary>
        /// Creates a marker.
        /// </summary>
        public XYMarker(double xValue, double yValue, string xLabel, string yLabel, string name, Color color)
        {
            XValue = xValue;
            YValue = yValue;
            XLabel = xLabel;
            YLabel = yLabel;
            Name = name;
            Color = color;
        }

        /// <summary>Gets the abscissa of the point.</summary>
        public double XValue { get; private set; }

        /// <summary>Gets the ordinate of the point.</summary>
        public double YValue { get; private set; }

        /// <summary>Gets the abscissa as shown in the legend.</summary>
        public string XLabel { get; private set; }

        /// <summary>Gets the ordinate as shown in the legend.</summary>
        public string YLabel { get; private set; }

        /// <summary>Gets the name of the marker.</summary>
        public string Name { get; private set; }

        /// <summary>Gets the colour of the marker.</summary>
        public Color Color { get; private set; }
    }
}
