using System;
using System.Collections;
using System.Drawing;

namespace Renvaren.UICharts {
public class NumericSeries : Series
{
    private double [] m_values;

    public NumericSeries ()
        : base (ScaleType.Numeric, null, ViewType.Column, DisplayType.PrimaryData, null, true)
    {
        OnInitSeries ();
    }

    /// <summary>
    /// A fully transparent colour passes null to the base instead of a SeriesColor.
    /// </summary>
    public NumericSeries (Color color, string name, double [] values)
        : base (ScaleType.Numeric, name, ViewType.Column, DisplayType.PrimaryData, color.A > 0 ? new SeriesColor (color) : null, true)
    {
        this.m_values = values;
        m_count = m_values != null ? m_values.Length : 0;
        OnInitSeries ();
    }

    public NumericSeries (Color color, string name, int count)
        : base (ScaleType.Numeric, name, ViewType.Column, DisplayType.PrimaryData, color.A > 0 ? new SeriesColor (color) : null, true)
    {
        // A positive count allocates a zero-filled array of that length.
        m_values = count > 0 ? new double[count] : null;
        m_count = count;
        OnInitSeries ();
    }

    protected override void OnInitSeries ()
    {
        GetText = NumberToStringDelegate;
        ToDouble = IndexToDouble;
    }

    protected override bool	ShouldSerializeScaleType ()
    {
        return !(m_scaleType == ScaleType.Numeric);
    }

    internal double IndexToDouble(int index)
    {
        return m_values[index];
    }

    #region Series overrides

    public double[]		Values {
        get {
            return m_values;
        }
        set {
            SetDataSource (value, -1);
        }
    }

    protected virtual bool	ShouldSerializeValues ()
    {
        return m_values != null;
    }

    public override object		this [int index] {
        get {
            return m_values [index];
        }
        set {
            double val = Convert.ToDouble (value);
            if (m_values [index] != val) {
                m_values [index] = val;
                OnPropertyChanged (PropertyChangedFlags.ViewChange, "");
            }
        }
    }

    protected override void		OnDataSourceChanged (object value, int count, bool bSrcUpdated)
    {
        // An Auto scale type resolves to Numeric for this series.
        if (m_scaleType == ScaleType.Auto) {
            m_actualScaleType = ScaleType.Numeric;
        }
        // Any source that is not a double[] clears the series: the array becomes null and the
        // count becomes 0.
        if ((m_values = value as double[]) == null) {
            m_count = 0;
        }
        base.OnDataSourceChanged (m_values, m_count, bSrcUpdated);
    }

    protected override void		OnSortValues ()
    {
        // Sorts the whole array ascending in place. This is the same array object that was passed
        // in as the source.
        if (m_values != null && m_count > 0) {
            Array.Sort (m_values, new ValueComparer ());
        }
    }

    private class ValueComparer : IComparer
    {
        #region IComparer Members

        int IComparer.Compare (object x, object y)
        {
            double a = (double) x;
            double b = (double) y;
            // Orders doubles ascending: -1 when x is smaller, 1 when it is larger, and 0 when they
            // are equal.
            if (a != b) {
                return (a < b) ? -1 : 1;
            }
            return 0;
        }

        #endregion
    }
    #endregion

    #region Internal

    protected internal override string	OnEstimateAxisLabelFormat (UIAxis axis)
    {
        return axis.NumericOptions.CalculateFormat ();
    }

    #endregion
}
}
