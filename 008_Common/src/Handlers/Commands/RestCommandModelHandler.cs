/*
 * Dispatches a stored REST command and records the outcome on it. ExecuteAsync wraps the model in
 * a RestCommandRequestCommand and sends it through the command dispatcher. Validation messages
 * become the model's Error, while a clean result clears error state and stamps DispatchedOn. On an
 * exception, the static ExceptionHandler updates the model, a failed event is raised and the
 * exception is rethrown. The model is always passed to the repository's AddAsync, and a processed
 * event follows only on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Commands;
using Common.Contracts.Commands;
using Common.Events;
using Common.Validation;

namespace Common.Handlers.Commands
{
    public class RestCommandModelHandler : ICommandHandlerAsync<RestCommandModel, ICommandResponse>
    {
        private ICommandDispatcher _commandDispatcher;
        protected readonly IRepository<RestCommandModel> _restCommandRepository;
        private readonly IEventDispatcher _eventDispatcher;
        /// <summary>
        /// Static, so every instance and IsConnectivityProblem share it, and replacing it changes
        /// both.
        /// </summary>
        public static IRestCommandModelHandlerExceptionHandler ExceptionHandler { get; set; } = new DefaultRestCommandModelHandlerExceptionHandler();

        public RestCommandModelHandler(ICommandDispatcher commandDispatcher, IRepository<RestCommandModel> restCommandRepository, IEventDispatcher eventDispatcher)
        {
            _commandDispatcher = commandDispatcher;
            _restCommandRepository = restCommandRepository;
            _eventDispatcher = eventDispatcher;
        }

        public async Task<ICommandResponse> ExecuteAsync(RestCommandModel command)
        {
            var validationResults = new List<IValidationResult>();

            try
            {
                ICommandResponse response = await _commandDispatcher.DispatchAsync(new RestCommandRequestCommand() { Model = command });
                if (response.Validation.Any())
                {
                    // Messages are joined with newlines. ErrorCount is left as it was, so only a
                    // clean result resets it.
                    command.Error = string.Join(Environment.NewLine, response.Validation.Select(x => x.Message).ToArray());
                }
                else
                {
                    command.Error = null;
                    command.ErrorCount = 0;
                    command.DispatchedOn = DateTime.UtcNow;
                }

                validationResults.AddRange(response.Validation);
            }
            catch (Exception unhandled)
            {
                // Gives the exception handler a non-null ErrorCount to work from.
                if (command.ErrorCount == null)
                {
                    command.ErrorCount = 0;
                }

                ExceptionHandler.HandleException(command, unhandled);
                await _eventDispatcher.RaiseEventAsync(new RestCommandFailedEvent() { RestCommand = command, Exeption = unhandled });
                throw;
            }
            finally
            {
                // Runs on both paths, after the failed event is raised and before the exception
                // leaves the method.
                await _restCommandRepository.AddAsync(command);
            }

            // Reached only when dispatch did not throw, including when it returned validation
            // errors.
            await _eventDispatcher.RaiseEventAsync(new RestCommandProcessedEvent() { RestCommand = command });

            return new CommandResponse(validationResults);
        }
    }
}
