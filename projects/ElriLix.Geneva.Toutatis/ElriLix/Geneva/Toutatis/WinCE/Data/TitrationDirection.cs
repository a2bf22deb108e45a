namespace ElriLix.Geneva.Toutatis.WinCE.Data
{

	/// <summary>
	/// Direction of an automatic endpoint detection (static stop criteria).
	/// </summary>
	public enum TitrationDirection
	{
		/// <summary>
		/// Increasing direction. (e.g. pH)
		/// </summary>
		Increasing,
		
		/// <summary>
		/// Decreasing direction. (e.g. mV)
		/// </summary>
		Decreasing
	}
}
