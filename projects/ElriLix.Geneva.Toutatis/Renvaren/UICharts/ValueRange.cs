using System;

namespace Renvaren.UICharts
{
	/// <summary>
	/// A range of values from m_min to m_max. <see cref="NULL"/> (both ends NaN) stands for no range.
	/// </summary>
	public struct ValueRange
	{
		/// <summary>Lower end.</summary>
		public double m_min;
		/// <summary>Upper end.</summary>
		public double m_max;

		/// <summary>The range that holds nothing.</summary>
		public static readonly ValueRange NULL = new ValueRange(double.NaN, double.NaN);

		/// <summary>Constructs the range from min to max.</summary>
		public ValueRange(double min, double max)
		{
			m_min = min;
			m_max = max;
		}

		/// <summary>Constructs the range from min to max widened to whole multiples of unit.</summary>
		public ValueRange(double min, double max, double unit) : this(min, max)
		{
			if (unit > 0 && !double.IsNaN(min) && !double.IsNaN(max))
			{
				m_min = Math.Floor(min / unit) * unit;
				m_max = Math.Ceiling(max / unit) * unit;
			}
		}

		/// <summary>True for <see cref="NULL"/>.</summary>
		public bool IsNULL { get { return double.IsNaN(m_min) || double.IsNaN(m_max); } }
		public double Min { get { return m_min; } }
		public double Max { get { return m_max; } }
		/// <summary>Length of the range.</summary>
		public double Range { get { return m_max - m_min; } }

		/// <summary>
		/// Returns the value held inside this range and put on the grid of unit steps that starts at m_min.
		/// </summary>
		public double Validate(double value, double unit)
		{
			if (value < m_min) value = m_min;
			if (value > m_max) value = m_max;
			if (unit > 0)
				value = m_min + Math.Round((value - m_min) / unit) * unit;
			return value;
		}

		/// <summary>
		/// Moves this range inside the total range (cut to it when longer) with its start on the total range's unit grid.
		/// </summary>
		public void Validate(ValueRange total, double unit)
		{
			if (IsNULL || total.IsNULL)
				return;
			double length = Range;
			if (length >= total.Range)
			{
				this = total;
				return;
			}
			double min = total.Validate(m_min, unit);
			if (min + length > total.m_max)
				min = total.m_max - length;
			m_min = min;
			m_max = min + length;
		}

		public static bool operator ==(ValueRange a, ValueRange b)
		{
			if (a.IsNULL || b.IsNULL)
				return a.IsNULL && b.IsNULL;
			return a.m_min == b.m_min && a.m_max == b.m_max;
		}

		public static bool operator !=(ValueRange a, ValueRange b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is ValueRange && (ValueRange)obj == this;
		}

		public override int GetHashCode()
		{
			return IsNULL ? 0 : m_min.GetHashCode() ^ m_max.GetHashCode();
		}

		public override string ToString()
		{
			return IsNULL ? "NULL" : m_min + " - " + m_max;
		}
	}
}
