using System;
using System.Collections.Generic;

namespace Common.Collections
{
    /// <summary>
    /// Position-based moves within a list; positions outside the list are clamped to its ends.
    /// </summary>
    public static class ListExtensions
    {
        public static void AddRange<T>(this IList<T> list, IEnumerable<T> items)
        {
            foreach (var item in items)
                list.Add(item);
        }

        public static void MoveTo<T>(this IList<T> list, int fromPosition, int targetPosition)
        {
            targetPosition = Math.Max(0, Math.Min(list.Count - 1, targetPosition));
            var item = list[fromPosition];
            list.RemoveAt(fromPosition);
            list.Insert(targetPosition, item);
        }

        public static void MoveUp<T>(this IList<T> list, int position) => list.Move(position, -1);

        public static void MoveDown<T>(this IList<T> list, int position) => list.Move(position, 1);

        public static void Move<T>(this IList<T> list, int position, int direction) => list.MoveTo(position, position + direction);

        public static void SwapTo<T>(this IList<T> list, int position, int targetPosition)
        {
            targetPosition = Math.Max(0, Math.Min(list.Count - 1, targetPosition));
            var item = list[position];
            list[position] = list[targetPosition];
            list[targetPosition] = item;
        }
    }
}
