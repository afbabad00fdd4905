/*
 * Lets callers pass a ready-made event, wrapping it in a factory that returns that same instance.
 */
using System.Threading.Tasks;

namespace Common.Events
{
    public static class EventDispatcherExtensions
    {
        public static void RaiseEvent(this IEventDispatcher dispatcher, object @event)
        {
            dispatcher.RaiseEvent(() => @event);
        }

        public static Task RaiseEventAsync(this IEventDispatcher dispatcher, object @event)
        {
            return dispatcher.RaiseEventAsync(() => @event);
        }
    }
}
