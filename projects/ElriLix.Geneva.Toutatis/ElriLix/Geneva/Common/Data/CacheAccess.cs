/*
 * Keeps an in-memory list of a repository's items, filled in the constructor from its AllItems.
 * Save, Update and Delete go to the repository first and change the list only when the repository
 * reports success. Update marks matching entries stale instead of caching the passed object, and
 * the next AllItems read refetches each stale entry by id. GetItemById always reads the
 * repository.
 */
using System.Collections.Generic;
using System.Linq;

namespace ElriLix.Geneva.Common.Data
{
  public abstract class CacheAccess<T> : IRepository<T> where T : IDatabaseStorable
  {
    /// <summary>
    /// Pairs a cached item with a flag; false means AllItems must reread the item by id before
    /// returning it.
    /// </summary>
    private struct CacheItem
    {
      internal T Item;
      internal bool ItemValid;

      public CacheItem(T item, bool itemValid)
      {
        Item = item;
        ItemValid = itemValid;
      }
    }

    private readonly IRepository<T> _repository;
    private readonly List<CacheItem> _items;

    protected CacheAccess(IRepository<T> repository)
    {
      _repository = repository;
      _items = new List<CacheItem>(8);
      LoadCacheItems();
    }

    public int Save(T item)
    {
      var result = _repository.Save(item);
      // int.MinValue signals a failed save, and in that case the item is not cached.
      if (result == int.MinValue)
      {
        return result;
      }

      var cacheItem = new CacheItem
                        {
                          Item = item,
                          ItemValid = true
                        };

      cacheItem.Item.DatabaseId = result;
      _items.Add(cacheItem);
      return result;
    }

    public IEnumerable<T> AllItems
    {
      get
      {
        if (_items.Count > 0)
        {
          for (var i = 0; i < _items.Count; i++)
          {
            if (!_items[i].ItemValid)
            {
              // The list indexer returns a copy of the struct, so the copy is changed and then
              // stored back.
              var cacheItem = _items[i];
              cacheItem.Item = _repository.GetItemById(_items[i].Item.DatabaseId);
              cacheItem.ItemValid = true;
              _items[i] = cacheItem;
            }
          }
        }
        else
        {
          // An empty cache reloads from the repository, so an empty store is queried on every
          // read.
          LoadCacheItems();
        }

        return _items.Select(item => item.Item).ToList();
      }
    }

    private void LoadCacheItems()
    {
      var itemsFromRepos = _repository.AllItems;
      foreach (var item in itemsFromRepos)
      {
        _items.Add(new CacheItem(item, true));
      }
    }

    public T GetItemById(int itemId)
    {
      return _repository.GetItemById(itemId);
    }

    public bool Update(T item)
    {
      var result = _repository.Update(item);
      if (!result)
      {
        return false;
      }

      for (var i = 0; i < _items.Count; i++)
      {
        var current = _items[i].Item;
        if (current.DatabaseId == item.DatabaseId)
        {
          _items[i] = new CacheItem(item, false);
        }
      }

      return true;
    }

    public bool Delete(int id)
    {
      var result = _repository.Delete(id);
      if (!result)
      {
        return false;
      }

      _items.RemoveAll(cacheItem => cacheItem.Item.DatabaseId == id);
      return true;
    }
  }
}
