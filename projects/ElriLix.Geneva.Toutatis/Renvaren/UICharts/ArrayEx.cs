namespace Renvaren.UICharts
{
	/// <summary>
	/// Array helpers of the chart views.
	/// </summary>
	internal static class ArrayEx
	{
		/// <summary>Gives the array the new length, keeping the items that fit.</summary>
		public static void Resize<T>(ref T[] array, int newSize)
		{
			System.Array.Resize(ref array, newSize);
		}
	}
}
