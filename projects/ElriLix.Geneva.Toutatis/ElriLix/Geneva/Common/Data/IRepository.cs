/*
 * Generic store contract, where Save returns an int and Update and Delete report success as a
 * bool.
 */
using System.Collections.Generic;

namespace ElriLix.Geneva.Common.Data
{
  public interface IRepository<T>
  {
    int Save(T item);
    IEnumerable<T> AllItems { get; }
    T GetItemById(int itemId);
    bool Update(T item);
    bool Delete(int itemId);
  }
}
