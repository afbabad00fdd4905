/*
 * Dispatcher that discards events without calling the factory, completing the async form
 * immediately.
 */
using System;
using System.Threading.Tasks;

namespace Common.Events
{
    public class NoOpEventDispatcher : IEventDispatcher

    {
        public void RaiseEvent(Func<object> eventFactory)
        {
        }

        public Task RaiseEventAsync(Func<object> eventFactory)
        {
            return Task.FromResult(0);
        }
    }

}
