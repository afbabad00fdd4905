/*
 * Reorders lists of IOrderable items and keeps each item's Index in step with its list position.
 * Each move first sorts by Index, finds the item by Equals, moves it with the position-based
 * overload, then renumbers every item from 0. Any move therefore also cleans up stale or duplicate
 * Index values.
 */
namespace Common
{
    using System.Collections.Generic;
    using System.Linq;
    using Common.Collections;

    public static class OrderableExtensions
    {
        /// <summary>
        /// Reorders the same list instance by rebuilding it from a sorted copy. List.Sort is not
        /// stable, so items with equal Index may come back in any order.
        /// </summary>
        public static IList<T> SortByIndex<T>(this IList<T> list)
            where T : IOrderable
        {
            var sorted = list.ToList();

            sorted.Sort((x, y) => x.Index.CompareTo(y.Index));

            list.Clear();
            list.AddRange(sorted);

            return list;
        }

        /// <summary>
        /// Index follows list order, so three items get 0, 1 and 2.
        /// </summary>
        public static void ResetIndices<T>(this IList<T> list)
            where T : IOrderable
        {
            int i = 0;

            foreach (var item in list)
            {
                item.Index = i;
                i++;
            }
        }

        public static void MoveTo<T>(this IList<T> list, T toMove, int targetPosition)
            where T : IOrderable
        {
            list.SortByIndex();

            var found = list.FindFromList(toMove);

            list.MoveTo(list.IndexOf(found), targetPosition);
            list.ResetIndices();
        }

        public static void MoveUp<T>(this IList<T> list, T toMove)
            where T : IOrderable
        {
            list.SortByIndex();

            var found = list.FindFromList(toMove);

            list.MoveUp(list.IndexOf(found));
            list.ResetIndices();
        }

        public static void MoveDown<T>(this IList<T> list, T toMove)
            where T : IOrderable
        {
            list.SortByIndex();

            var found = list.FindFromList(toMove);

            list.MoveDown(list.IndexOf(found));
            list.ResetIndices();
        }

        public static void Move<T>(this IList<T> list, T toMove, int direction)
            where T : IOrderable
        {
            list.SortByIndex();

            var found = list.FindFromList(toMove);

            list.Move(list.IndexOf(found), direction);
            list.ResetIndices();
        }

        public static void SwapTo<T>(this IList<T> list, T toSwap, int targetIndex)
            where T : IOrderable
        {
            list.SortByIndex();

            var found = list.FindFromList(toSwap);

            list.SwapTo(list.IndexOf(found), targetIndex);
            list.ResetIndices();
        }

        /// <summary>
        /// Returns the first item with that Index, or default (null for reference types) if there
        /// is none.
        /// </summary>
        public static T FindByIndex<T>(this IList<T> list, int position)
            where T : IOrderable
        {
            foreach (var item in list.Where(o => o.Index == position))
            {
                return item;
            }

            return default;
        }

        /// <summary>
        /// An item not found by Equals is appended at the end, so moving an item that is not in the
        /// list first adds it.
        /// </summary>
        private static T FindFromList<T>(this IList<T> list, T item)
                where T : IOrderable
        {
            foreach (T i in list)
            {
                if (Equals(i, item))
                {
                    return i;
                }
            }

            list.Add(item);

            return item;
        }
    }
}
