using System;
using System.Collections.Generic;
using Common.Commands;
using Common.Validation;

namespace Common.Events
{
    public class CommandDispatching : EventBase
    {
        public object Command { get; set; }
    }

    public class CommandDispatching<TCommand> : EventBase
    {
        public CommandDispatching(TCommand command) => Command = command;

        public TCommand Command { get; set; }
    }

    public class CommandDispatched : EventBase
    {
        public object Command { get; set; }
        public ICommandResponse Result { get; set; }
    }

    public class CommandDispatched<TCommand> : EventBase
    {
        public CommandDispatched(TCommand command) => Command = command;

        public TCommand Command { get; set; }
    }

    public class CommandDispatched<TCommand, TResult> : EventBase
    {
        public CommandDispatched(TCommand command, TResult result)
        {
            Command = command;
            Result = result;
        }

        public TCommand Command { get; set; }
        public TResult Result { get; set; }
    }

    public class CommandException : EventBase
    {
        public object Command { get; set; }
        public Exception Exception { get; set; }
    }

    public class CommandException<TCommand> : EventBase
    {
        public CommandException(TCommand command, Exception exception)
        {
            Command = command;
            Exception = exception;
        }

        public TCommand Command { get; set; }
        public Exception Exception { get; set; }
    }

    public class CommandValidationError : EventBase
    {
        public object Command { get; set; }
        public IEnumerable<IValidationResult> Results { get; set; }
    }

    public class CommandValidationError<TCommand> : EventBase
    {
        public CommandValidationError(TCommand command, IEnumerable<IValidationResult> results)
        {
            Command = command;
            Results = results;
        }

        public TCommand Command { get; set; }
        public IEnumerable<IValidationResult> Results { get; set; }
    }

    public class EventDispatched : EventBase
    {
        public EventDispatched(object raisedEvent) => Event = raisedEvent;

        public object Event { get; set; }
    }
}
