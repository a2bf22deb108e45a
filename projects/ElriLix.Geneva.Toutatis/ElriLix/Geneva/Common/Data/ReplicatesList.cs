/*
 * Keeps replicate items plus one final item, all in a single list whose last slot is the final
 * item. Replicates yields every slot but the last, and Final reads or replaces the last slot.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace ElriLix.Geneva.Common.Data
{
    public class ReplicatesList<T> where T : class
    {
        public void Add(T item)
        {
            // Example trace: adding a gives [a]. Adding b gives [a,b], and then a null placeholder
            // is appended, giving [a,b,null]. Adding c inserts it before the last slot, giving
            // [a,b,c,null].
            if (_items.Count > 2)
            {
                _items.Insert(_items.Count - 1, item);
            }
            else
            {
                _items.Add(item);
            }
            if (_items.Count == 2)
            {
                _items.Add(null);
            }
        }

        [XmlIgnore]
        public IEnumerable<T> Replicates
        {
            get
            {
                // With fewer than two slots nothing counts as a replicate, so a lone added item is
                // seen only as Final.
                if (_items.Count >= 2)
                {
                    int lastIndex = _items.Count - 1;
                    for (int index = 0; index < lastIndex; index++)
                    {
                        yield return _items[index];
                    }
                }
            }
        }

        public T Final
        {
            get
            {
                return _items.LastOrDefault();
            }
            set
            {
                // On an empty list the value becomes the only slot. Otherwise it overwrites the
                // last slot, which after two Adds is the null placeholder.
                int count = _items.Count;
                if (count == 0)
                {
                    _items.Add(value);
                }
                else
                {
                    _items[count - 1] = value;
                }
            }
        }

        public IEnumerable<T> GetAllItems()
        {
            // Final comes first and may be null, both on an empty list and while the placeholder
            // is still unset.
            yield return Final;
            foreach(var replicate in Replicates)
            {
                yield return replicate;
            }
        }

        private readonly List<T> _items = new List<T>();
    }
}
