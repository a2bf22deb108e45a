/*
 * Typed list of Series owned by a TableSeries. Every insert, removal and clear is reported to the
 * owner through OnColumnAdded and OnColumnRemoved.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Renvaren.UICharts {
public class SeriesCollection : CollectionBase
{
    internal TableSeries	m_owner;

    public SeriesCollection (TableSeries owner)
    {
        m_owner = owner;
    }

    internal void	Dispose ()
    {
        // Each slot is nulled before its series is disposed. The following Clear then skips it in
        // OnClear, so no removal is reported for disposed series.
        for (int i = Count - 1; i >= 0; i--) {
            Series s = InnerList [i] as Series;
            if (s != null) {
                InnerList [i] = null;
                s.Dispose ();
            }
        }
        Clear ();
    }

    internal Series	GetIndependentSeries {
        get {
            // Returns the first series displayed as Arguments, or null if there is none.
            for (int i = 0; i < Count; i++) {
                Series item = (Series) InnerList [i];
                if (item.DisplayType == DisplayType.Arguments) {
                    return item;
                }
            }
            return null;
        }
    }

    #region CollectionBase overrides

    public int	GetChildIndex (Series child)
    {
        return List.IndexOf (child);
    }

    public int	IndexOf (Series value)
    {
        return List.IndexOf (value);
    }

    public bool	Contains (Series value)
    {
        return List.Contains (value);
    }

    public int	Add (Series value)
    {
        return List.Add (value);
    }

    public void	Insert (int index, Series value)
    {
        List.Insert (index, value);
    }

    public void	Remove (Series value)
    {
        List.Remove (value);
    }

    /// <summary>
    /// Out-of-range reads return null and out-of-range writes are ignored instead of throwing.
    /// </summary>
    public Series	this [int index] {
        get {
            if (index >= 0 && index < List.Count) {
                return (Series) InnerList [index];
            }
            return null;
        }
        set {
            if (index >= 0 && index < List.Count) {
                List [index] = value;
            }
        }
    }

    protected override void OnInsertComplete (int index, object value)
    {
        Series s = value as Series;
        if (s != null) {
            m_owner.OnColumnAdded (s);
        }
        base.OnInsertComplete (index, value);
    }

    protected override void OnRemoveComplete (int index, object value)
    {
        Series s = value as Series;
        if (s != null) {
            m_owner.OnColumnRemoved (s);
        }
        base.OnRemoveComplete (index, value);
    }

    protected override void OnClear ()
    {
        // CollectionBase.Clear does not call OnRemoveComplete for each item, so this loop raises
        // it for every non-null entry while the list is still filled.
        for (int i = 0; i < Count; i++) {
            if (InnerList [i] != null) {
                OnRemoveComplete (i, InnerList [i]);
            }
        }

        base.OnClear ();
    }

    #endregion

    internal int	MaxDataIndex {
        get {
            int count = 0;
            // Gives the largest point count of any series, or 0 for an empty collection.
            for (int n = Count - 1; n >= 0; n--) {
                int pointCount = ((Series) InnerList [n]).Count;
                if (count < pointCount) {
                    count = pointCount;
                }
            }
            return count;
        }
    }

    internal void	SetArguments (Series argument)
    {
        // Hands the same argument series to every member.
        for (int i = 0; i < Count; i++) {
            this [i].SetArguments (argument);
        }
    }
}
}
