/*
 * Gives storable objects a settable id, which CacheAccess fills after a Save.
 */
namespace ElriLix.Geneva.Common.Data
{
  public interface IDatabaseStorable
  {
    int DatabaseId { get; set; }
  }
}
