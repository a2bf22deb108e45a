using System.Globalization;

namespace ElriLix.Geneva.Common.Services
{
	/// <summary>
	/// Differs from MotorSession.MotorTimeStampedPosition only in its ToString() method,
	/// which is required by Operation.Log.  
	/// </summary>
	public class MotorTimeStampedPosition
	{
        public int Position { get; set; }
        public int TickCount { get; set; }

		public override string ToString()
		{
			return string.Format(
			CultureInfo.InvariantCulture,
			"{0}steps @ {1}ms",
			Position, TickCount);
		}
	}
}
