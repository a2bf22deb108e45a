/*
 * A list that tells its owner control of every change through Updated: an append is an Add, an
 * insertion before the end an Insert, a removal a RemoveAt (with the removed item), a clear a Clear
 * and an assignment through the indexer an Update (assigning the same item again is how a caller
 * asks the control to show the item's new values). The event is raised after the change.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Collection of items which raises an event for every change.
    /// </summary>
    /// <typeparam name="T">Type of the items.</typeparam>
    public class ItemsCollection<T> : Collection<T>
    {
        /// <summary>
        /// Raised after each change of the collection.
        /// </summary>
        public event EventHandler<ItemCollectionUpdatedEventArgs<T>> Updated;

        protected override void InsertItem(int index, T item)
        {
            CollectionUpdateType updateType = index == Count ? CollectionUpdateType.Add : CollectionUpdateType.Insert;
            base.InsertItem(index, item);
            OnUpdated(index, item, updateType);
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            OnUpdated(index, item, CollectionUpdateType.RemoveAt);
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            OnUpdated(index, item, CollectionUpdateType.Update);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            OnUpdated(-1, default(T), CollectionUpdateType.Clear);
        }

        private void OnUpdated(int index, T item, CollectionUpdateType updateType)
        {
            var handler = Updated;
            if (handler != null)
            {
                handler(this, new ItemCollectionUpdatedEventArgs<T>(index, item, updateType));
            }
        }
    }
}
