using System;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Tells which kind of change (<see cref="PropertyChangedFlags"/>) happened to which property.
	/// </summary>
	public class ChartPropertyChangedEventArgs : EventArgs
	{
		public ChartPropertyChangedEventArgs(PropertyChangedFlags flags, string propertyName)
		{
			Flags = flags;
			PropertyName = propertyName;
		}

		public PropertyChangedFlags Flags { get; private set; }
		public string PropertyName { get; private set; }
	}
}
