/*
 * Chooses how a predose is specified: none, by volume, or by ordinate.
 */
namespace ElriLix.Geneva.Common.Data
{
	public enum PredoseType
	{
		None,
		Volume,
		Ordinate
  }
}
