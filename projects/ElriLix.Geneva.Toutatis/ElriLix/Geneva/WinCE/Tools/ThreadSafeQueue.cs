namespace ElriLix.Geneva.WinCE.Tools
{
    using System.Collections.Generic;

    /// <summary>
    /// A first-in first-out queue that several threads may use at once.
    /// </summary>
    /// <typeparam name="T">Type of the queued items.</typeparam>
    public class ThreadSafeQueue<T>
    {
        private readonly Queue<T> _queue = new Queue<T>();

        /// <summary>Gets the number of queued items.</summary>
        public int Count
        {
            get { lock (_queue) return _queue.Count; }
        }

        /// <summary>Adds an item at the end of the queue.</summary>
        /// <param name="item">The item.</param>
        public void Enqueue(T item)
        {
            lock (_queue) _queue.Enqueue(item);
        }

        /// <summary>Removes and returns the first item; throws when the queue is empty.</summary>
        /// <returns>The first item.</returns>
        public T Dequeue()
        {
            lock (_queue) return _queue.Dequeue();
        }

        /// <summary>Removes the first item when there is one.</summary>
        /// <param name="item">The first item, or the default value.</param>
        /// <returns>True when an item was removed.</returns>
        public bool TryDequeue(out T item)
        {
            lock (_queue)
            {
                if (_queue.Count == 0)
                {
                    item = default(T);
                    return false;
                }

                item = _queue.Dequeue();
                return true;
            }
        }

        /// <summary>Returns the first item without removing it, or the default value when the queue is empty.</summary>
        /// <returns>The first item.</returns>
        public T Peek()
        {
            lock (_queue) return _queue.Count > 0 ? _queue.Peek() : default(T);
        }

        /// <summary>Removes every queued item.</summary>
        public void Clear()
        {
            lock (_queue) _queue.Clear();
        }

        /// <summary>Removes and returns every queued item, oldest first.</summary>
        /// <returns>The items.</returns>
        public IEnumerable<T> DequeueAll()
        {
            lock (_queue)
            {
                var items = _queue.ToArray();
                _queue.Clear();
                return items;
            }
        }
    }
}
