using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Common.Collections
{
    public static class EnumerableAsyncExtensions
    {
        /// <summary>
        /// Awaits the action for each item in turn.
        /// </summary>
        public static async Task ForEachAsync<T>(this IEnumerable<T> items, Func<T, Task> action)
        {
            foreach (var item in items)
                await action(item);
        }
    }
}
