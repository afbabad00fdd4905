/*
 * Base for command handlers with no result: subclasses implement Execute and receive an event
 * dispatcher, kept in Events.
 */
using Common.Events;
using System.ComponentModel.DataAnnotations;

namespace Common.Commands
{
    public abstract class EventBasedCommandHandler<T> : ICommandHandler<T>
    {
        protected IEventDispatcher Events;

        protected EventBasedCommandHandler(IEventDispatcher events)
        {
            Events = events;
        }
        public abstract void Execute(T command);
    }
}
