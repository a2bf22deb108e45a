/*
 * Carries the details of one value about to be drawn: its series, index and value, whether it is
 * selected, and a caller-supplied object passed through unchanged. Color is the only writable
 * property, so a handler changes how a value looks by replacing its colour.
 */
using System;
using System.Drawing;

namespace Renvaren.Controls.CompactChart
{
    /// <summary>
    /// Provides data for the CustomizeChartDraw event.
    /// </summary>
    public class CustomizeChartDrawEventArgs : EventArgs
    {
        private Color m_color;
        private bool m_selected;
        private int m_index;
        private Series m_series;
        private double m_data;
        private object m_userData;

        public CustomizeChartDrawEventArgs(Series series, int index, Color color, bool selected, double data, object userData)
        {
            m_color = color;
            m_selected = selected;
            m_index = index;
            m_series = series;
            m_data = data;
            m_userData = userData;
        }

        public Color Color { get { return m_color; } set { m_color = value; } }

        public bool Selected { get { return m_selected; } }

        public int Index { get { return m_index; } }
        public Series Series { get { return m_series; } }
        public double Data { get { return m_data; } }
        public object UserData { get { return m_userData; } }
    }
}
