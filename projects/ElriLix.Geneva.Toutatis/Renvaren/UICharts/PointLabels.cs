/*
 * Point labels with an optional rotation angle that falls back on the series view's default angle.
 */
using System.ComponentModel;

namespace Renvaren.UICharts {
public class PointLabels : PointLabelsBase
{
    /// <summary>
    /// 400 lies outside 0..359 and marks the angle as unset.
    /// </summary>
    private int m_angle = 400;

    [DefaultValue(400)]
    public int Angle
    {
        get
        {
            if (m_angle != 400)
            {
                return m_angle;
            }
            return m_series.View.m_defaultLabelAngle;
        }
        set
        {
            // The value is reduced modulo 360 and keeps its sign, so 400 is stored as 40 and -30
            // stays -30. Only ResetAngle restores the unset marker.
            value %= 360;
            if (m_angle != value)
            {
                m_angle = value;
                m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "Angle");
            }
        }
    }

    protected bool ShouldSerializeAngle()
    {
        return m_angle != 400;
    }

    protected void ResetAngle()
    {
        m_angle = 400;
        m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "Angle");
    }

    internal override void	OnInitialize ()
    {
        m_foreColorShift = 60;
    }

    public PointLabels(Series series) : base (series)
    {
    }
}
}
