/*
 * Holds text labels for a column series on a string scale, where a point's numeric value is an
 * index into the label array. The constructors store the array and count, then call OnInitSeries,
 * which installs the delegates that turn a value into its label and an object into an index. New
 * data passed through StringData reaches OnDataSourceChanged, which replaces the array and forces
 * the string scale again.
 */
using System;
using System.Drawing;

namespace Renvaren.UICharts
{
	public class StringSeries : Series
	{
		#region private members

		/// <summary>
		/// Label i belongs to point i; the array may be null.
		/// </summary>
		private string[] m_stringLabels;

		#endregion

		#region construction

		/// <summary>
		/// initializes a new instance of the StringSeries class
		/// </summary>
		public StringSeries()
			: base(ScaleType.String, null, ViewType.Column, DisplayType.Arguments, null, false)
		{
			OnInitSeries();
		}

        public StringSeries(Color color, string name, string[] labels)
            : base(ScaleType.String, name, ViewType.Column, DisplayType.Arguments, color.A > 0 ? new SeriesColor(color) : null, false)
        {
            m_stringLabels = labels;
            // A null array gives a count of zero.
            m_count = m_stringLabels != null ? m_stringLabels.Length : 0;
            OnInitSeries();
        }

        public StringSeries(Color color, string name, int count)
            : base(ScaleType.String, name, ViewType.Column, DisplayType.Arguments, color.A > 0 ? new SeriesColor(color) : null, false)
		{
			m_stringLabels = new string[count];
			m_count = count;
			OnInitSeries();
		}

		protected override void OnInitSeries()
		{
			m_flags &= ~SeriesInternalFlags.SeriesAccess;
			GetText = new SeriesTextDelegate(StrIndexToString);
			ToDouble = new SeriesValueDelegate(ObjectToIndex);
		}

		internal string StrIndexToString(double value, string format)
		{
			// The cast truncates, so 2.7 selects label 2; an index outside the array, or a null
			// array, yields an empty string.
			int strIndex = (int)value;
			if (m_stringLabels == null || strIndex < 0 || strIndex >= m_stringLabels.Length)
				return "";

			return m_stringLabels[strIndex];
		}
		protected override bool ShouldSerializeScaleType()
		{
		    return (m_scaleType != ScaleType.String);
		}

		#endregion
		#region public API

		public string[] StringData
		{
			get { return m_stringLabels; }
            set { SetDataSource(value, value.Length); }
		}

		public override object this[int index]
		{
			get { return m_stringLabels[index]; }
			set 
			{
				string s = Convert.ToString(value);
                // The label is written, and a ViewChange raised, only when the text differs, so
                // assigning the same label triggers no repaint.
                if (m_stringLabels[index] != s)
                {
                    m_stringLabels[index] = s;
                    OnPropertyChanged(PropertyChangedFlags.ViewChange, "");
                }
			}
		}

        protected override void OnDataSourceChanged(object value, int count, bool bSrcUpdated)
        {
            m_stringLabels = value as string[];
            // A value that is not a string array forces the count to zero; otherwise m_count keeps
            // its value for the base call.
            if (m_stringLabels == null)
                m_count = 0;
            m_actualScaleType = m_scaleType = ScaleType.String;

            base.OnDataSourceChanged(m_stringLabels, m_count, bSrcUpdated);
        }

		public override string ToString(int index)
		{
			// The bounds check uses m_count, not the array length.
			return (index >= 0 && index < m_count) ? m_stringLabels[index] : "";
		}

		#endregion
	}
}
