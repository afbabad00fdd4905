using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Validation;

namespace Common.Commands
{
    public interface ICommandHandler<in TCommand>
    {
        void Execute(TCommand command);
    }

    public interface ICommandHandler<in TCommand, TResponse>
    {
        TResponse Execute(TCommand command);
    }

    public interface ICommandHandlerAsync<in TCommand>
    {
        Task ExecuteAsync(TCommand command);
    }

    public interface ICommandHandlerAsync<in TCommand, TResponse>
    {
        Task<TResponse> ExecuteAsync(TCommand command);
    }

    /// <summary>
    /// A handler that also validates its own command before it runs.
    /// </summary>
    public interface ICommandAndValidationHandlerAsync<in TCommand> : ICommandHandlerAsync<TCommand>, IValidatorAsync<TCommand>
    {
    }

    public interface IBulkCommand
    {
        object[] GetCommands();
    }

    /// <summary>
    /// Runs stored functions for FunctionBasedCommandHandler.
    /// </summary>
    public interface IFunctionDispatcher
    {
    }
}
