namespace ElriLix.Geneva.WinCE.Tools
{
    using System.Collections.Generic;

    /// <summary>
    /// The list helper.
    /// </summary>
    public static class ListHelper
    {
        /// <summary>
        /// Tries to add an item to the list.
        /// </summary>
        /// <typeparam name="T">The type of the list.</typeparam>
        /// <param name="list">The list.</param>
        /// <param name="item">The item.</param>
        /// <param name="maxNumberOfItems">The maximum number of items that the list can contain.</param>
        /// <returns>A boolean.</returns>
        public static bool AddIfPossible<T>(this IList<T> list, T item, int maxNumberOfItems)
        {
            if (list == null)
                return false;

            if (list.Count >= maxNumberOfItems)
                return false;

            list.Add(item);
            return true;
        }

        /// <summary>
        /// Determines whether [is equal to] [the specified list1].
        /// </summary>
        /// <typeparam name="T">The type of the list.</typeparam>
        /// <param name="list1">The list1.</param>
        /// <param name="list2">The list2.</param>
        /// <returns><c>true</c> if both the lists have the same size and the same objects; otherwise, <c>false</c>.</returns>
        public static bool AreEquals<T>(IList<T> list1, IList<T> list2) where T : class
        {
            if (list1 == null && list2 == null)
                return true;

            if (list1 == null || list2 == null)
                 return false;

            if (list1.Count != list2.Count)
                return false;

            for (int i = 0; i < list1.Count; i++)
            {
                var item = list1[i];
                if (!item.Equals(list2[i]))
                    return false;
            }
            return true;
        }
    }
}
