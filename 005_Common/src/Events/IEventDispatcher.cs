using System;
using System.Threading.Tasks;

namespace Common.Events
{
    public interface IEvent
    {
    }

    public interface IEventDispatcher
    {
        void RaiseEvent(Func<object> eventFactory);
        Task RaiseEventAsync(Func<object> eventFactory);
    }

    public interface IEventHandler<in TEvent>
    {
        void Handle(TEvent raisedEvent);
    }

    public interface IEventHandlerAsync<in TEvent>
    {
        Task HandleAsync(TEvent raisedEvent);
    }
}
