using System.Collections.Generic;
using System.Linq;

namespace Common.Collections
{
    public static class EnumerableExtensions
    {
        public static bool AnyAndNotNull<T>(this IEnumerable<T> items) => items != null && items.Any();

        public static IEnumerable<T> EmptyIfNull<T>(this IEnumerable<T> items) => items ?? Enumerable.Empty<T>();

        public static void ForEach<T>(this IEnumerable<T> items, System.Action<T> action)
        {
            foreach (var item in items) action(item);
        }

        public static bool NullOrEmpty<T>(this IEnumerable<T> items) => !items.AnyAndNotNull();

        public static bool IndexExists<T>(this ICollection<T> items, int index) => index >= 0 && index < items.Count;

        public static int MaxIndex<T>(this ICollection<T> items) => items.Count - 1;
    }
}
