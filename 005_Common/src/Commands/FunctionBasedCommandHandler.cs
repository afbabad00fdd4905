/*
 * Extends the event-based handler base with a function dispatcher, kept in Functions alongside
 * Events for subclasses.
 */
using Common.Events;
using System.ComponentModel.DataAnnotations;

namespace Common.Commands
{
    public abstract class FunctionBasedCommandHandler<TCommand> : EventBasedCommandHandler<TCommand>
    {
        protected IFunctionDispatcher Functions;

        protected FunctionBasedCommandHandler(IEventDispatcher events, IFunctionDispatcher functions) : base(events)
        {
            Functions = functions;
        }
    }
}
