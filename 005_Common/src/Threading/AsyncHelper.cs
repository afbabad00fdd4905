using System;
using System.Threading.Tasks;

namespace Common.Threading.Tasks
{
    /// <summary>
    /// Runs an async delegate to completion from synchronous code. The delegate starts on the
    /// thread pool, so a blocked UI context cannot deadlock it, and its first exception is
    /// rethrown unwrapped.
    /// </summary>
    public static class AsyncHelper
    {
        public static void RunSynchronously(Func<Task> task) =>
            Task.Run(task).GetAwaiter().GetResult();

        public static T RunSynchronously<T>(Func<Task<T>> task) =>
            Task.Run(task).GetAwaiter().GetResult();
    }
}
