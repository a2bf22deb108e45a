using System;
using System.Collections.Generic;
using System.Linq;

namespace ElriLix.Geneva.WinCE.Tools
{
	/// <summary>
	/// An object pool for reusing object instances instead of instantiating it every time.
	/// </summary>
	/// <typeparam name="T">The type of the objects to pool.</typeparam>
	public class ObjectPool<T> where T : class, new()
	{
	    private readonly List<T> _pool;
	    private readonly object _poolLock;

	    /// <summary>
		/// Initializes a new instance of the <see cref="ObjectPool{T}"/> class.
		///  </summary>
		/// <param name="initialCapacity">The initial capacity.</param>
		/// <param name="initialCount">The initial count.</param>
		public ObjectPool(int initialCapacity, int initialCount)
		{
            _poolLock = new object();
			_pool = new List<T>(initialCapacity);
			for (var i = 0; i < initialCount; i++)
			{
				_pool.Add(new T());
			}
		}

	    /// <summary>
	    /// Gets the count.
	    /// </summary>
		public int Count
		{
			get
			{
                lock (_poolLock)
                {
				    return _pool.Count;
                }
			}
		}

        /// <summary>
        /// Gets an object out of the object pool or creates a new object if pool is empty.
        /// </summary>
        /// <returns>An instance of the objects type.</returns>
		public T GetObject()
		{
            lock (_poolLock)
            {
                if (_pool.Count == 0)
                {
                    return new T();
                }
                var newObject = _pool[_pool.Count - 1];
                _pool.RemoveAt(_pool.Count - 1);
                return newObject;
            }
		}

        /// <summary>
        /// Returns the object item to the pool.
        /// </summary>
        /// <param name="item">The object item.</param>
        public void ReturnObject(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            lock (_poolLock)
            {
                if (_pool.Contains(item) == false)
                {
                    _pool.Add(item);
                }
                else
                {
                    throw new InvalidOperationException("The pool already contains this item.");
                }
            }
        }

        /// <summary>
        /// Disposes all objects in pool.
        /// </summary>
		public void DisposeAllObjects()
		{
			//don't do anything if object in pool doesn't implement IDisposable
			if (typeof(IDisposable).IsAssignableFrom(typeof(T)) == false)
				return;

			foreach (var disposableObject in _pool.OfType<IDisposable>())
			{
				disposableObject.Dispose();
			}
		}
	}
}
