/*
 * Holds the tick-mark style of one UIAxis and draws its major and minor ticks. Setters notify the
 * axis only when a value changes: length and type setters use SizeChange, colour setters use
 * ViewChange, and MinorCount uses MeasurementUnitChange. DrawHMarks and DrawVMarks take the major
 * positions from the axis GridHelper array and place ticks with GetTickmarkPos. They fill minor
 * ticks between majors at a pixel step derived from the grid step, the scale and
 * GetActualMinorCount, and return the pixel thickness the ticks take up.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Design;

namespace Renvaren.UICharts {
[FilterElementAttribute ("Renvaren.UIElements.Design.FilterElement")]
public class Tickmarks : IDisposable
{
    private UIAxis			m_axis;

    /// <summary>
    /// Defaults are outside ticks, both majors and minors shown, 4 px majors, 2 px minors, and 10
    /// minor intervals per major step.
    /// </summary>
    internal MarksType		m_type = MarksType.Outside;
    internal MarksDisplay	m_displayType = MarksDisplay.MajorAndMinors;
    internal int			m_length = 4;
    internal Pen			m_tickmarksPen = new Pen (Color.DarkGray);
    internal int			m_minorLength = 2;
    internal Pen			m_minorTickmarksPen = new Pen (Color.LightGray);
    internal int			m_minorCount = 10;

    internal Tickmarks (UIAxis axis)
    {
        m_axis = axis;
    }

    public virtual void		Dispose ()
    {
        // The pen check makes repeated Dispose calls do nothing; the axis reference is dropped as
        // well.
        if (m_tickmarksPen != null) {
            m_axis = null;
            m_tickmarksPen.Dispose ();
            m_tickmarksPen = null;
            m_minorTickmarksPen.Dispose ();
            m_minorTickmarksPen = null;
        }
    }

    public MarksType		Type {
        get {
            return m_type;
        }
        set {
            if (m_type != value) {
                m_type = value;
                m_axis.OnPropertyChanged (PropertyChangedFlags.SizeChange, "Tickmarks.Type");
            }
        }
    }

    private bool	ShouldSerializeType ()
    {
        return m_type != MarksType.Outside;
    }

    public MarksDisplay	DisplayType {
        get {
            return m_displayType;
        }
        set {
            if (m_displayType != value) {
                m_displayType = value;
                m_axis.OnPropertyChanged (PropertyChangedFlags.SizeChange, "Tickmarks.DisplayType");
            }
        }
    }

    private bool	ShouldSerializeDisplayType ()
    {
        return m_displayType != MarksDisplay.MajorAndMinors;
    }

    [DefaultValue (4)]
    public int	Length {
        get {
            return m_length;
        }
        set {
            if (m_length != value) {
                m_length = value;
                m_axis.OnPropertyChanged (PropertyChangedFlags.SizeChange, "Tickmarks.Length");
            }
        }
    }

    public Color Color {
        get {
            return m_tickmarksPen.Color;
        }
        set {
            if (m_tickmarksPen.Color != value) {
                m_tickmarksPen.Color = value;
                m_axis.OnPropertyChanged (PropertyChangedFlags.ViewChange, "Tickmarks.Color");
            }
        }
    }

    [DefaultValue (2)]
    public int		MinorLength {
        get {
            return m_minorLength;
        }
        set {
            if (m_minorLength != value) {
                m_minorLength = value;
                m_axis.OnPropertyChanged (PropertyChangedFlags.SizeChange, "Tickmarks.MinorLength");
            }
        }
    }

    public Color	MinorColor {
        get {
            return m_minorTickmarksPen.Color;
        }
        set {
            if (m_minorTickmarksPen.Color != value) {
                m_minorTickmarksPen.Color = value;
                m_axis.OnPropertyChanged (PropertyChangedFlags.ViewChange, "Tickmarks.MinorColor");
            }
        }
    }

    [DefaultValue (10)]
    public int		MinorCount {
        get {
            return m_minorCount;
        }
        set {
            if (m_minorCount != value) {
                m_minorCount = value;
                m_axis.OnPropertyChanged (PropertyChangedFlags.MeasurementUnitChange, "Tickmarks.MinorCount");
            }
        }
    }

    internal int	GetActualMinorCount ()
    {
        // Caps the count so that a minor step is never shorter than one measurement unit. Example:
        // MeasurementUnit 1, grid spacing 5 and MinorCount 10 give 10 > 5, so 5 is returned. A
        // count of zero or less, or a unit of zero or less, returns MinorCount unchanged.
        if (m_minorCount > 0) {
            double	MUnit = m_axis.MeasurementUnit;
            double	grdSpace = m_axis.ActualGridSpacing;

            if (MUnit * m_minorCount > grdSpace && MUnit > 0) {
                return (int) (grdSpace / MUnit);
            }
        }
        return m_minorCount;
    }

    private void	GetTickmarkPos (MarksType type, int axisPos, out int xx1, out int xx2, out int mxx1, out int mxx2, float lineW)
    {
        switch (type) {
            // Cross ticks straddle the axis line; for example, length 4 spans axisPos - 2 to
            // axisPos + 2. The minor span is set after the major one.
            case MarksType.Cross:
                xx2 = mxx2 = axisPos + m_length / 2;
                xx1 = mxx1 = axisPos - m_length / 2;
                mxx2 = axisPos + m_minorLength / 2;
                mxx1 = axisPos - m_minorLength / 2;
                break;
            default:
                bool		bInside = (type == MarksType.Inside);

                // Which side counts as inside depends on orientation. The sense is flipped for
                // horizontal axes that are not on the farther side and for vertical axes that are
                // on the farther side.
                if ((m_axis.m_flags & AxisInternalFlags.IsHorizontal) == AxisInternalFlags.IsHorizontal) {
                    if (m_axis.DisplayType != AxisDisplay.OnFartherSide) {
                        bInside = !bInside;
                    }
                }
                else if (m_axis.DisplayType == AxisDisplay.OnFartherSide) {
                    bInside = !bInside;
                }
                // Ticks start half the line width, rounded, away from the axis line. With lineW 1
                // the offset is 1, so an inside major tick covers axisPos + 1 to axisPos + 5.
                if (bInside) {
                    mxx1 = xx1 = axisPos + (int) ((lineW + 1) / 2f);
                    xx2 = xx1 + m_length;
                    mxx2 = mxx1 + m_minorLength;
                } else {
                    mxx2 = xx2 = axisPos - (int) ((lineW + 1) / 2f);
                    xx1 = xx2 - m_length;
                    mxx1 = mxx2 - m_minorLength;
                }
                break;
        }
    }

    internal int	DrawHMarks (Graphics g, int axisLineY, int x1, int x2, float lineW)
    {
        int	yy1, yy2, mtmPos1, mtmPos2;

        GetTickmarkPos (m_type, axisLineY, out yy1, out yy2, out mtmPos1, out mtmPos2, lineW);

        GridHelper [] grid = m_axis.GridHelper;
        int globalCount = grid.Length;
        if (globalCount > 0) {
            // Minor ticks need a visible minor pen, the MajorAndMinors mode, more than one minor
            // interval and a grid step equal to the actual grid spacing.
            if (m_minorTickmarksPen.Color.A > 0 && m_displayType == MarksDisplay.MajorAndMinors) {
                int		grdPos;
                double	step, end, x;
                int		actMinCount;

                grdPos = 0;
                actMinCount = m_axis.Tickmarks.GetActualMinorCount ();
                if (actMinCount > 1 && m_axis.m_gridStep == m_axis.ActualGridSpacing) {
                    // Minor step in pixels. Example: grid step 10, Scale 5 and five minors give 10
                    // * 5 / 5 = 10.
                    step = m_axis.m_gridStep * m_axis.Scale / actMinCount;
                    // x steps from the first major and stops before the next major or at the last
                    // minor position left of x1.
                    double fromHelper = grid [grdPos++].Position;
                    double toHelper = grid [grdPos].Position;

                    // the minor ticks are draw even for partial postion
                    for (x = fromHelper; x < toHelper && x + step < x1; x += step)
                        ;

                    // Each pass draws the minors of one major interval and then snaps x back onto
                    // that major, so rounding errors do not build up. The loop stops at the last
                    // grid entry or once the next step would pass x2.
                    do {
                        toHelper = grid [grdPos++].Position;

                        // Note: AntiAliasing lines extends one pixel to the right
                        end = toHelper < x2 ? toHelper - 1 : x2;
                        while ((int) (x += step) < end) {
                            g.DrawLine (m_minorTickmarksPen, (int) x, mtmPos1, (int) x, mtmPos2);
                        }
                        x = toHelper;
                    } while (grdPos < globalCount && x + step < x2);
                }
            }
            if (m_tickmarksPen.Color.A > 0) {
                int i, xx;
                // Major ticks skip grid positions left of x1 and are drawn until a position passes
                // x2.
                for (i = 0; i < globalCount; i++) {
                    xx = grid [i].Position;
                    if (xx >= x1) {
                        break;
                    }
                }

                while (i < globalCount && (xx = grid [i++].Position) <= x2) {
                    g.DrawLine (m_tickmarksPen, xx, yy1, xx, yy2);
                }
            }
        }

        // Returns the extent of the tick band across the axis.
        return yy2 - yy1;
    }

    internal int	DrawVMarks (Graphics g, int axisLineX, int y1, int y2, float lineW)
    {
        int	xx1, xx2, mtmPos1, mtmPos2;

        GetTickmarkPos (m_type, axisLineX, out xx1, out xx2, out mtmPos1, out mtmPos2, lineW);

        GridHelper [] grid = m_axis.GridHelper;
        int globalCount = grid.Length;
        if (globalCount > 0) {
            if (m_minorTickmarksPen.Color.A > 0 && m_displayType == MarksDisplay.MajorAndMinors) {
                int	mCount = m_axis.Tickmarks.GetActualMinorCount ();
                int grdPos = 0;
				if (mCount > 1 && m_axis.m_gridStep == m_axis.ActualGridSpacing) {
					double	step = m_axis.m_gridStep * m_axis.Scale / mCount;
					// Grid positions run toward smaller Y. The first loop walks minor positions
					// down from the first major and moves on to the next grid entry when a major
					// is passed, until the next step lands at or above y2.
					double	major = grid [grdPos].Position;
					double	grdMajor = grid [grdPos + 1].Position;
					while (major - step > y2) {
						if (major > grdMajor) {
							major -= step;
						} else if (++grdPos >= globalCount) {
							break;
						} else {
							major = grdMajor;
							grdMajor = grid [grdPos].Position;
						}
					}

					// Minors are then drawn from there up to y1. Each time a major is reached, the
					// loop re-syncs to the next grid entry instead of drawing on the major.
					while ((major -= step) >= y1) {
						if (major > grdMajor) {
							g.DrawLine (m_minorTickmarksPen, mtmPos1, (int) major, mtmPos2, (int) major);
						} else {
							if (++grdPos >= globalCount) {
								break;
							}
							major = grdMajor;
							grdMajor = grid [grdPos].Position;
						}
					}
				}
            }

            if (m_tickmarksPen.Color.A > 0) {
                int i;
                // Major ticks skip positions with Y greater than y2 and stop at the first one with
                // Y less than y1.
                for (i = 0; i < globalCount; i++) {
                    int yy = grid [i].Position;
                    if (yy <= y2) {
                        break;
                    }
                }

                while (i < globalCount) {
                    int yy = grid [i++].Position;
                    if (yy < y1) {
                        break;
                    }
                    g.DrawLine (m_tickmarksPen, xx1, yy, xx2, yy);
                }
            }
        }

        // The returned width includes the axis line width.
        return xx2 - xx1 + (int) lineW;
    }

    internal void	Scale (float fx)
    {
        // Lengths are truncated after scaling: 4 * 1.5 = 6, while 2 * 0.3 = 0.6 becomes 0.
        m_length = (int)(m_length * fx);
        m_minorLength = (int)(m_minorLength * fx);
    }
}
}
