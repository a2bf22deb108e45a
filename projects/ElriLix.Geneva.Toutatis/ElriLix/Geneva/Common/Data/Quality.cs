/*
 * Grades a result; Unknown is zero, so it is the default value.
 */
namespace ElriLix.Geneva.Common.Data
{
	public enum Quality
	{
    Unknown = 0,
    Good,
    Warning,
    Error
  }
}
