/*
 * Tracks one chart's crosshair and keeps it in step across the charts of the same chart panel.
 * ProcessCross picks visibility from the display mode and then sets Position. The Position setter
 * copies the X coordinate and the visibility flag to every sibling chart and invalidates each one.
 * DisplayType changes made on a non-primary chart are forwarded to the panel's primary chart, and
 * IsVisible falls back on that chart's state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Design;

namespace Renvaren.UICharts {
[FilterElementAttribute ("Renvaren.UIElements.Design.FilterElement")]
public class CrossLines : IDisposable
{
    private UIChart		m_owner;
    internal bool		m_isVisible = false; // for all charts with same ChartPanel owner
    private CrossLinesDisplayType	m_displayType;

    private Pen			m_penCross = new Pen (Color.FromArgb (153, 163, 204));
    private Point		m_position = Point.Empty;

    public	CrossLines (UIChart owner)
    {
        m_owner = owner;
    }

    public void		Dispose ()
    {
        // Nulling the pen after disposing it makes a second Dispose call do nothing.
        if (m_penCross != null) {
            m_penCross.Dispose ();
            m_penCross = null;
        }
    }

    public Color	Color {
        get {
            return m_penCross.Color;
        }
        set {
            if (m_penCross.Color != value) {
                m_penCross.Color = value;
                ((UIRectangle) m_owner).Invalidate ();
            }
        }
    }

    [DesignerSerializationVisibility (DesignerSerializationVisibility.Visible)]
    public Pen		LinePen {
        get {
            return m_penCross;
        }
    }

    [DesignerSerializationVisibility (DesignerSerializationVisibility.Visible)]
    public bool IsVisible {
        get {
            if (m_isVisible) {
                return true;
            }
            // A non-primary chart whose own flag is cleared still counts as visible while the
            // primary chart shows its cross lines. A chart with no panel relies on its own flag
            // alone.
            UIChartPanel panel = m_owner.ChartPanel;
            return panel != null && panel.PrimaryChart != m_owner && panel.PrimaryChart.CrossLines.IsVisible;
        }
    }

    [DefaultValue (CrossLinesDisplayType.Hidden)]
    public CrossLinesDisplayType	DisplayType {
        get {
            return m_displayType;
        }
        set {
            if (m_displayType != value) {
                UIChartPanel panel = m_owner.ChartPanel;
                UIChart primaryChart = (panel != null) ? panel.PrimaryChart : m_owner;

                m_displayType = value;
                // The flag is set before Position is assigned so that the Position setter copies
                // the new visibility to the sibling charts.
                m_isVisible = m_displayType == CrossLinesDisplayType.Visible;
                if (m_isVisible) {
                    // Entering Visible mode parks the cross at X = -10000 until a mouse point
                    // arrives.
                    Position = new Point (-10000, 0);
                }
                // Forwarding does not recurse further: on the primary chart, primaryChart equals
                // m_owner, so its setter takes the else branch.
                if (primaryChart != m_owner) {
                    m_owner.ChartPanel.PrimaryChart.CrossLines.DisplayType = value;
                    ((UIRectangle) m_owner.ChartPanel).Invalidate ();
                }
                else {
                    ((UIRectangle) m_owner).Invalidate ();
                }
            }
        }
    }

    internal bool	ProcessCross (Point p, bool bMouseUp)
    {
        // In Visible mode the cross follows every point. The Position setter already invalidates,
        // so false is returned.
        if (m_displayType == CrossLinesDisplayType.Visible) {
            m_isVisible = true;
            Position = p;
        }
        else if (m_displayType == CrossLinesDisplayType.VisibleOnMouseDown) {
            // Releasing the button hides the cross; while the button is down the cross shows only
            // inside ChartArea. Example: the cross is hidden and the button is pressed inside the
            // area, so it turns visible, differs from wasVisible, and true is returned.
            bool wasVisible = m_isVisible;
            if (bMouseUp) {
                m_isVisible = false;
            }
            else {
                Rectangle rect = m_owner.ChartArea;
                if (!m_isVisible && rect.Contains (p)) {
                    m_isVisible = true;
                }
                else if (m_isVisible && !rect.Contains (p)) {
                    m_isVisible = false;
                }
            }

            if (wasVisible != m_isVisible || m_position != p) {
                Position = p;
                return true; // invalidate
            }
        }

        return false;
    }

    internal Point		Position {
        get {
            return m_position;
        }
        set {
            // Siblings get the same X with Y = -1 and the owner's current visibility. Their fields
            // are written directly, so their own Position setters are not re-entered.
            m_position = value;
            if (m_owner.ChartPanel != null) {
                foreach (UIChart chart in m_owner.ChartPanel.Charts) {
                    if (chart != m_owner) {
                        chart.CrossLines.m_position = new Point (m_position.X, -1);
                        chart.CrossLines.m_isVisible = m_isVisible;
                        ((UIRectangle) chart).Invalidate ();
                    }
                }
            }
            ((UIRectangle) m_owner).Invalidate ();
        }
    }
}
}
