/*
 * Carries the series and value index that a chart click resolved to, both fixed when it is
 * constructed and read-only afterwards.
 */
using System;

namespace Renvaren.Controls.CompactChart
{
    /// <summary>
    /// Provides data for the ChartClick event.
    /// </summary>
    public class ChartClickEventArgs
    {
        private Series _Series;
        private int _Index;

        public ChartClickEventArgs(Series series, int index)
        {
            _Series = series;
            _Index = index;
        }

        /// <summary>
        /// Gets the clicked series.
        /// </summary>
        public Series Series
        {
            get
            {
                return _Series;
            }
        }

        /// <summary>
        /// Gets the index in the series.
        /// </summary>
        public int Index
        {
            get
            {
                return _Index;
            }
        }
    }
}
