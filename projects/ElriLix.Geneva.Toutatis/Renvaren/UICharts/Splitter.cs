/*
 * Holds the look and mouse tolerance of the bars drawn between stacked charts in a UIChartPanel. A
 * thickness change makes the owning panel re-lay out its charts, while a color change only
 * repaints it. The panel reads both brushes directly when it fills splitter rectangles.
 */
using System.Drawing;

namespace Renvaren.UICharts
{
    [Renvaren.UIElements.Design.FilterElement("Renvaren.UIElements.Design.FilterElement")]
    public class Splitter
    {
        internal UIChartPanel m_panel;
        /// <summary>
        /// Height in pixels of each bar. The panel reserves (chart count − 1) × this value before
        /// dividing its height, so three charts at thickness 3 lose 6 pixels.
        /// </summary>
        private int m_thickness = 3;
        /// <summary>
        /// Vertical pixel tolerance around a splitter for grabbing it with the mouse. The panel's
        /// splitter helper scales it for DPI before use.
        /// </summary>
        private int m_mouseReactionDelta = 8;
        internal SolidBrush m_brush = new SolidBrush(Color.DarkGray);
        internal SolidBrush m_selectedBrush = new SolidBrush(SystemColors.Highlight);

        public Splitter(UIChartPanel owner)
        {
            m_panel = owner;
        }

        public int Thickness
        {
            get { return m_thickness; }
            set
            {
                if (m_thickness != value)
                {
                    m_thickness = value;
                    // Layout depends on the reserved splitter height, so a real change re-lays out
                    // the charts at once.
                    m_panel.RearrangeCharts();
                }
            }
        }

        public int MouseReactionDelta
        {
            get { return m_mouseReactionDelta; }
            set
            {
                if (m_mouseReactionDelta != value)
                {
                    m_mouseReactionDelta = value;
                }
            }
        }

        public Color Color
        {
            get { return m_brush.Color; }
            set
            {
                if (m_brush.Color != value)
                {
                    m_brush.Color = value;
                    m_panel.Invalidate();
                }
            }
        }

        public Color SelectedColor
        {
            get { return m_selectedBrush.Color; }
            set
            {
                if (m_selectedBrush.Color != value)
                {
                    m_selectedBrush.Color = value;
                    m_panel.Invalidate();
                }
            }
        }

        /// <summary>
        /// Multiplies both pixel sizes by the horizontal factor and truncates, so a thickness of 3
        /// at factor 1.5 becomes 4. Unlike the Thickness setter, it does not ask the panel to
        /// rearrange.
        /// </summary>
        internal void ScaleElement(SizeF factor, System.Windows.Forms.BoundsSpecified specified)
        {
            float scale = factor.Width;
            m_thickness = (int)(m_thickness * scale);
            m_mouseReactionDelta = (int)(m_mouseReactionDelta * scale);
        }
    }
}
