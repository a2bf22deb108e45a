/*
 * Carries the position, the item and the kind of change for one update to an item list. All three
 * values are fixed at construction and read-only afterwards.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
	#region Using directives

	using System;

	#endregion

	public class ItemCollectionUpdatedEventArgs<T> : EventArgs
	{
		public ItemCollectionUpdatedEventArgs(Int32 index, T item, CollectionUpdateType updateType)
		{
			Index = index;
			Item = item;
			UpdateType = updateType;
		}

		#region Public properties

		public Int32 Index { get; private set; }
		public T Item { get; private set; }
		public CollectionUpdateType UpdateType { get; private set; }

		#endregion
	}
}
