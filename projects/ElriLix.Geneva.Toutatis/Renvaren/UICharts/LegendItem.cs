/*
 * One legend entry: the text and colour shown for a series, plus a size and location that layout
 * fills in for hit testing.
 */
using System;
using System.Drawing;

namespace Renvaren.UICharts {
public class LegendItem
{
    public string Name;
    public Color Color;
    internal Series Series;
    internal int ColumnWidth;
    internal Size	Size = Size.Empty;
    internal Point	Location = Point.Empty;

    public LegendItem (Series s)
    {
        Name = s.LegendText;
        Color = s.Color;
        Series = s;
    }

    public LegendItem (Series s, string name, Color color)
    {
        Name = name;
        Color = color;
        Series = s;
    }

    /// <summary>
    /// Size starts empty, so no point is hit until layout assigns a size.
    /// </summary>
    internal bool		Contains (Point p)
    {
        Rectangle rc = new Rectangle(Location.X, Location.Y, Size.Width, Size.Height);
        return rc.Contains (p);
    }
}
}
