using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Renvaren.UICharts {
public class FinancialSeries : Series
{
    FinancialValueType	m_valueType;
    FinancialTimeSeries  m_time;
    TimeFrame           m_timeFrame = TimeFrame.Day;

    private IList m_bars;

    /// <summary>
    /// Relies on enum order: value types below Volume get the rising/falling colour pair, while
    /// Volume and anything after it get a single colour with the second argument 30.
    /// </summary>
    static SeriesColor	TypeToColor (FinancialValueType valueType)
    {
        if (valueType < FinancialValueType.Volume) {
            return new SeriesColor (Color.Green, Color.DarkGreen, Color.Red, Color.DarkRed);
        }
        else if (valueType == FinancialValueType.Volume) {
            return new SeriesColor (Color.Blue, 30);
        }
        else {
            return new SeriesColor (Color.Green, 30);
        }
    }

    public FinancialSeries ()
        : base (ScaleType.Numeric, "Close", ViewType.Candlesticks, DisplayType.PrimaryData, new SeriesColor (Color.Green, Color.DarkGreen, Color.Red, Color.DarkRed), false)
    {
        m_valueType = FinancialValueType.Close;
        OnInitSeries ();
    }

    public FinancialSeries (FinancialValueType valueType, string name)
        : base (ScaleType.Numeric, name, ViewType.Candlesticks, DisplayType.PrimaryData, TypeToColor (valueType), false)
    {
        m_valueType = valueType;
        OnInitSeries ();
    }

    public FinancialSeries (FinancialValueType valueType, string name, ViewType type)
        : base (ScaleType.Numeric, name, type, DisplayType.PrimaryData, TypeToColor (valueType), false)
    {
        m_valueType = valueType;
        OnInitSeries ();
    }

    /// <summary>
    /// m_time is disposed here because this series creates it in Arguments.
    /// </summary>
    protected override void Dispose (bool disposing)
    {
        base.Dispose(disposing);
        if (m_time != null) {
            m_time.Dispose ();
            m_time = null;
        }
    }

    #region Series overrides

    public IList	Bars {
        get {
            return m_bars;
        }
        set {
            // Assigning Bars goes through SetDataSource, so the same type check and TimeFrame
            // inference as Load apply.
            this.SetDataSource(value, -1);
        }
    }

    protected virtual bool	ShouldSerializeBars ()
    {
        return m_bars != null;
    }

    [DesignerSerializationVisibility (DesignerSerializationVisibility.Visible)]
    public FinancialValueType		BarType {
        get {
            return m_valueType;
        }
    }

    /// <summary>
    /// Reading returns the chosen field as a boxed double; writes are ignored.
    /// </summary>
    public override object		this [int index] {
        get {
            return ToDouble (index);
        }
        set {
        }
    }

    public TimeFrame TimeFrame
    {
        get
        {
            return m_timeFrame;
        }
        set
        {
            if (m_timeFrame != value)
            {
                m_timeFrame = value;
                // MeasurementUnitChange is raised only on a real change.
                OnPropertyChanged(PropertyChangedFlags.MeasurementUnitChange, "TimeFrame");
            }
        }
    }

    public override Series Arguments
    {
        get
        {
            // Built on first use from the current bars and count and cached in m_arguments. Later
            // data changes reach it through OnDataSourceChanged.
            if (m_arguments == null)
            {
                if (m_time == null)
                {
                    m_time = new FinancialTimeSeries();
                    m_time.SetDataSource(m_bars, m_count);
                }
                m_arguments = m_time;
            }
            return m_arguments;
        }
    }

    #endregion

    #region IO

    public void	Load (string sourceDataFile, int period)
    {
        FinancialBarItem[] bars = FinancialBarLoader.Load (sourceDataFile, period);
        // A null result from the loader leaves the current data unchanged.
        if (bars != null) {
            SetDataSource(bars, bars.Length);
        }
    }

    public static TimeFrame CalculateTimeFrame(IList bars, int count)
    {
        int start = 0;
        // A negative count means the whole list is used. Leading bars with Time 0 are skipped.
        if (count < 0) count = bars.Count;
        while (start < count && ((FinancialBarItem)bars[start]).Time == 0) ++start;

        // At least three timed bars are needed to compare two consecutive gaps; otherwise Min1 is
        // returned.
        if (count > start + 2)
        {
            // bars[++start] is evaluated before bars[start - 1], so tf is the gap between the
            // first two timed bars.
            int last, tf = (int)(((FinancialBarItem)bars[++start]).Time - ((FinancialBarItem)bars[start - 1]).Time);
            // Walks the gaps until two neighbouring gaps are equal. Example: times 60, 120, 300,
            // 480 give gaps 60, 180, 180, so the loop stops on the second 180 and returns
            // (TimeFrame)(180 / 60) = 3. If no pair matches, start reaches count and Min1 is
            // returned.
            while (++start < count)
            {
                uint timeStep = ((FinancialBarItem)bars[start]).Time - ((FinancialBarItem)bars[start - 1]).Time;
                last = (int)timeStep;
                if ((int)timeStep == tf)
                    break;
                tf = last;
            }
            if (start < count)           // two equal steps found
                return (TimeFrame)(tf / 60);
        }
        return TimeFrame.Min1;
    }

    protected override void	OnDataSourceChanged (object value, int count, bool bSrcUpdated)
    {
        m_bars = value as IList;
        if (m_bars != null && count > 0)
        {
            // Only the first element's type is checked.
            if (!(m_bars[0] is FinancialBarItem))
            {
                throw new ArgumentException("Wrong type of source. FinancialSeries requires IList<FinancialBarItem> data type.");
            }

            m_count = count;
            // TimeFrame is recomputed before the base is notified, so its MeasurementUnitChange is
            // raised first.
            this.TimeFrame = FinancialSeries.CalculateTimeFrame(m_bars, count);
        }
        else
        {
            // A null or empty source clears both the list and the count.
            m_bars = null;
            m_count = 0;
        }
        // An argument series that is already built must see the same list and count as this
        // series.
        if (m_time != null)
        {
            m_time.SetDataSource(m_bars, m_count);
        }
        base.OnDataSourceChanged(m_bars, m_count, bSrcUpdated);
    }
    #endregion

    #region Functions

    public override int	ArgumentRangeToIndexRange (ValueRange argumentRange, out int itemCount)
    {
        // A non-positive argument range, or no data, yields index -1 and zero items without asking
        // the base.
        if (argumentRange.Range <= 0 || m_count <= 0) {
            itemCount = 0;
            return -1;
        }

        return base.ArgumentRangeToIndexRange (argumentRange, out itemCount);
    }

    protected override	ValueRange	OnCalculateRange (int startIdx, int endIdx)
    {
        // Value types whose enum value lies from Open to Close take their range from the bars' Low
        // and High rather than from the selected field.
        if (m_valueType >= FinancialValueType.Open && m_valueType <= FinancialValueType.Close) {
            if (m_bars != null && endIdx > 0) {       // if m_count > 0 and endIdx > 0, then m_bars != null !!!
                while (startIdx < endIdx && ((FinancialBarItem)m_bars[startIdx]).Time == 0) ++startIdx;
                while (endIdx > startIdx && ((FinancialBarItem)m_bars[endIdx - 1]).Time == 0) --endIdx;
                // Zero-time bars are trimmed from both ends first; if nothing remains,
                // ValueRange.NULL is returned. Example: bars (Low 10, High 12) and (Low 9, High
                // 11) give 9..12.
                if (startIdx < endIdx)
                {
                    FinancialBarItem first = (FinancialBarItem)m_bars[startIdx];
                    ValueRange range = new ValueRange(first.Low, first.High);
                    for (int i = startIdx + 1; i < endIdx; i++)
                    {
                        FinancialBarItem bar = (FinancialBarItem)m_bars[i];
                        double t = bar.High;
                        if (t > range.m_max)
                        {
                            range.m_max = t;
                        }
                        t = bar.Low;
                        if (t < range.m_min)
                        {
                            range.m_min = t;
                        }
                    }
                    // If the largest High is still below the smallest Low, the ends are swapped so
                    // that Range is never negative.
                    if (range.Range < 0) {
                        double t = range.m_max;
                        range.m_max = range.m_min;
                        range.m_min = t;
                    }
                    return range;
                }
            }
            return ValueRange.NULL;
        }
        return base.OnCalculateRange (startIdx, endIdx);
    }

    public FinancialBarItem	BarItem (int idx)
    {
        return (FinancialBarItem) m_bars [idx];
    }

    string		PriceToString (double value, string format)
    {
        // Zero prints as "0" whatever the format string is.
        if (value == 0) {
            return "0";
        }
        return value.ToString (format);
    }

    double		GetOpenValue (int index)
    {
        return ((FinancialBarItem) m_bars [index]).Open;
    }

    double		GetHighValue (int index)
    {
        return ((FinancialBarItem) m_bars [index]).High;
    }

    double		GetLowValue (int index)
    {
        return ((FinancialBarItem) m_bars [index]).Low;
    }

    double		GetCloseOpenValue (int index)
    {
        return ((FinancialBarItem) m_bars [index]).CloseOpen;
    }

    double		GetHighLowValue (int index)
    {
        return ((FinancialBarItem) m_bars [index]).HighLow;
    }

    double		GetCloseValue (int index)
    {
        return ((FinancialBarItem) m_bars [index]).Close;
    }

    double		GetVolumeValue (int index)
    {
        return ((FinancialBarItem) m_bars [index]).Volume;
    }
    #endregion

    #region Internal

    protected internal override string	OnEstimateAxisLabelFormat (UIAxis axis)
    {
        return axis.NumericOptions.CalculateFormat ();
    }

    protected override void	OnInitSeries ()
    {
        // Financial series always use the Hybrid scale type, replacing what the base constructor
        // set.
        m_scaleType = m_actualScaleType = ScaleType.Hybrid;
        GetText = PriceToString;
        switch (m_valueType) {
        case FinancialValueType.Open:
            ToDouble = GetOpenValue;
            break;
        case FinancialValueType.High:
            ToDouble = GetHighValue;
            break;
        case FinancialValueType.Low:
            ToDouble = GetLowValue;
            break;
        case FinancialValueType.CloseOpen:
            ToDouble = GetCloseOpenValue;
            break;
        case FinancialValueType.HighLow:
            ToDouble = GetHighLowValue;
            break;
        case FinancialValueType.Volume:
            ToDouble = GetVolumeValue;
            break;
        // Close, and any value type not listed above, reads the Close field.
        default:
            ToDouble = GetCloseValue;
            break;
        }
        // A bar series is switched from Arguments display to PrimaryData, so it never acts as the
        // argument series.
        if (m_displayType == DisplayType.Arguments) {
            DisplayType = DisplayType.PrimaryData;
        }
    }

    protected override bool	ShouldSerializeScaleType ()
    {
        return !(m_scaleType == ScaleType.Numeric);
    }
    #endregion
}
}
