/*
 * Adds whole sequences to a queue or stack one item at a time in sequence order, so on a stack the
 * last item ends up on top.
 */
namespace Common
{
    using System.Collections.Generic;

    public static class QueueStackExtensions
    {
        public static void Enqueue<T>(this Queue<T> queue, IEnumerable<T> toEnqueue)
        {
            foreach (var item in toEnqueue)
            {
                queue.Enqueue(item);
            }
        }

        public static void Push<T>(this Stack<T> stack, IEnumerable<T> toPush)
        {
            foreach (var item in toPush)
            {
                stack.Push(item);
            }
        }
    }
}
