/*
 * Runs delegates on the UI thread and returns tasks for their results. Each async overload wraps
 * BeginInvokeOnMainThread in a TaskCompletionSource: the delegate's result completes the task, and
 * an exception faults it. BeginInvokeOnMainThread runs the action inline when the caller is
 * already on the main thread, and otherwise queues it through Xamarin.Forms.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Common.Forms
{
    public static class Device
    {
        public static Task<T> BeginInvokeOnMainThreadAsync<T>(Func<T> action)
        {
            var tcs = new TaskCompletionSource<T>();

            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    T result = action();
                    tcs.SetResult(result);
                }
                catch (Exception ex)
                {
                    tcs.SetException(ex);
                }
            });

            return tcs.Task;
        }

        public static async Task BeginInvokeOnMainThreadAsync(Func<Task> action)
        {
            // The inner Task type is used only as a completion signal; the result is always null.
            var tcs = new TaskCompletionSource<Task>();

            // The async lambda becomes an async void Action, so every exception is caught inside
            // it and forwarded to the task instead of escaping.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await action();
                    tcs.SetResult(null);
                }
                catch (Exception ex)
                {
                    tcs.SetException(ex);
                }
            });

            await tcs.Task;
        }

        public static Task<T> BeginInvokeOnMainThreadAsync<T>(Func<Task<T>> action)
        {
            var tcs = new TaskCompletionSource<T>();

            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    T result = await action();
                    tcs.SetResult(result);
                }
                catch (Exception ex)
                {
                    tcs.SetException(ex);
                }
            });

            return tcs.Task;
        }

        public static void BeginInvokeOnMainThread(Action action)
        {
            // When called on the main thread, the action runs before this method returns, so the
            // Func<T> overload hands back an already completed task.
            if(MainThread.IsMainThread)
            {
                action();
            }
            else
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(action);
            }
        }
    }
}
