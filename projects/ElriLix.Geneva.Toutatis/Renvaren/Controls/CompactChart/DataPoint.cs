/*
 * Pairs a series with a value index; XYChart reads both when GetDataAt returns one.
 */
using System;

namespace Renvaren.Controls.CompactChart
{
    // Internal class DataPoint
    internal class DataPoint
    {
        public DataPoint(Series series, int index)
        {
            Series = series;
            Index = index;
        }
        public Series Series;
        public int Index;
    }
}
