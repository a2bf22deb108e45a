namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// Space kept around the chart (or around the legend entries): left, top, right and bottom, in pixels.
	/// </summary>
	public struct MarginPadding
	{
		/// <summary>The margin of a new chart: 5 pixels on each side.</summary>
		public static readonly MarginPadding Default = new MarginPadding(5);
		/// <summary>No margin.</summary>
		public static readonly MarginPadding Empty = new MarginPadding(0);

		public int Left;
		public int Top;
		public int Right;
		public int Bottom;

		/// <summary>Constructs the default margin.</summary>
		public MarginPadding() : this(5)
		{
		}

		/// <summary>Constructs the same margin on all sides.</summary>
		public MarginPadding(int all) : this(all, all, all, all)
		{
		}

		public MarginPadding(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		/// <summary>The margin scaled: left and right by the width factor, top and bottom by the height factor.</summary>
		public static MarginPadding operator *(MarginPadding m, System.Drawing.SizeF factor)
		{
			return new MarginPadding((int)(m.Left * factor.Width), (int)(m.Top * factor.Height), (int)(m.Right * factor.Width), (int)(m.Bottom * factor.Height));
		}

		public static bool operator ==(MarginPadding a, MarginPadding b)
		{
			return a.Left == b.Left && a.Top == b.Top && a.Right == b.Right && a.Bottom == b.Bottom;
		}

		public static bool operator !=(MarginPadding a, MarginPadding b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is MarginPadding && (MarginPadding)obj == this;
		}

		public override int GetHashCode()
		{
			return Left ^ (Top << 8) ^ (Right << 16) ^ (Bottom << 24);
		}
	}
}
