using System.Collections.Generic;
using System.Linq;

namespace Common.Collections
{
    public static class EnumerableExtensions
    {
        public static bool AnyAndNotNull<T>(this IEnumerable<T> items) => items != null && items.Any();

        public static IEnumerable<T> EmptyIfNull<T>(this IEnumerable<T> items) => items ?? Enumerable.Empty<T>();
    }
}
