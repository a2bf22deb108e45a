namespace Renvaren.UICharts
{
	/// <summary>
	/// The space kept on the near side (left or bottom) and the farther side (right or top) of the chart area.
	/// </summary>
	public struct Offsets
	{
		public int Near;
		public int Farther;

		/// <summary>No offset.</summary>
		public static readonly Offsets Empty = new Offsets();

		/// <summary>A copy of other.</summary>
		public Offsets(Offsets other)
		{
			Near = other.Near;
			Farther = other.Farther;
		}

		/// <summary>Both sides together.</summary>
		public int Total { get { return Near + Farther; } }

		/// <summary>Adds the offsets of other to these.</summary>
		public void Add(Offsets other)
		{
			Near += other.Near;
			Farther += other.Farther;
		}

		/// <summary>Makes each side at least min.</summary>
		public void SetMinimum(int min)
		{
			if (Near < min) Near = min;
			if (Farther < min) Farther = min;
		}

		public static bool operator ==(Offsets a, Offsets b) { return a.Near == b.Near && a.Farther == b.Farther; }
		public static bool operator !=(Offsets a, Offsets b) { return !(a == b); }
		public override bool Equals(object obj) { return obj is Offsets && (Offsets)obj == this; }
		public override int GetHashCode() { return Near ^ (Farther << 16); }
	}
}
