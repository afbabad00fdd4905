/*
 * Handles a command by sending it to a REST API, queueing it for later dispatch, or both.
 * ExecuteAsync takes the first registered API whose CanHandle accepts the command and requires
 * that API to resolve an operation. It then asks the request handler for rules keyed on the
 * command's MD5 hash. Those rules decide whether the command is stored as a RestCommandModel with
 * two enqueued events, whether the request runs now, and whether an invalid reason is added to the
 * returned validation results.
 */
using Common.Commands;
using Common.Contracts.Commands;
using Common.Contracts.Connectivity;
using Common.Cryptography;
using Common.Events;
using Common.Services;
using Common.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Common.Handlers.Commands
{
    public class RestCommandHandler<T, TResponse> : ICommandHandler<T, ICommandResponse<TResponse>>, ICommandHandlerAsync<T, ICommandResponse<TResponse>> where TResponse : class {

        /// <summary>
        /// Built from the same dependencies as this handler, so both share one repository,
        /// dispatcher and API list.
        /// </summary>
        private readonly RestCommandRequestCommandHandler<TResponse> _requestHandler;
        protected readonly IRestService _restService;
        protected readonly IRepository<RestCommandModel> _restCommandRepository;
        protected readonly IEnumerable<IRestApi> _restApis;
        protected readonly IEventDispatcher _eventDispatcher;

        public RestCommandHandler(IRestService restService, IRepository<RestCommandModel> restCommandRepository, IEventDispatcher eventDispatcher, IEnumerable<IRestApi> restApis)
        {
            _requestHandler = new RestCommandRequestCommandHandler<TResponse>(restService, restCommandRepository, eventDispatcher, restApis);
            _restService = restService;
            _restCommandRepository = restCommandRepository;
            _eventDispatcher = eventDispatcher;
            _restApis = restApis;
        }

        public virtual async Task<ICommandResponse<TResponse>> ExecuteAsync(T command)
        {
            var validationResults = new List<IValidationResult>();
            // Matching follows enumeration order, and the first API that accepts the command wins
            // even if later ones could also handle it.
            var restApi = _restApis.FirstOrDefault(x => x.CanHandle(command));

            if(restApi == null)
            {
                throw new InvalidOperationException($"No compatible rest api found for {typeof(T).FullName}");
            }

            // The operation is only checked for null here. A missing operation stops the command
            // before anything is stored or sent.
            var operation = await restApi.ResolveOperationAsync(command);

            if(operation == null)
            {
                throw new InvalidOperationException($"No compatible rest api operation found for {typeof(T).FullName}");
            }

            // The same hash is used to establish the rules and is stored on the queued model.
            var hash = command.GetMD5Hash();
            var rules = await _requestHandler.EstablishRulesetAsync(command, restApi, hash);

            // Queueing runs before the request, so when both rules are set the command is stored
            // even if the request later fails.
            if (rules.Enqueue)
            {
                var model = new RestCommandModel()
                {
                    Hash = hash,
                    CommandInstance = command,
                    CommandType = command.GetType().AssemblyQualifiedName
                };

                await _restCommandRepository.AddAsync(model);
                // A null dispatcher skips both events. The typed event carrying the command comes
                // first, then the untyped one carrying the stored model.
                await (_eventDispatcher?.RaiseEventAsync(new RestCommandEnqueuedEvent<T>()
                {
                    Command = command
                }) ?? Task.CompletedTask);
                await (_eventDispatcher?.RaiseEventAsync(new RestCommandEnqueuedEvent()
                {
                    RestCommand = model
                }) ?? Task.CompletedTask);
            }

            ICommandResponse<TResponse> response = null;
            if (rules.Request)
            {
                response = await _requestHandler.PerformRequest(command);
                validationResults.AddRange(response?.Validation ?? Enumerable.Empty<IValidationResult>());
            }
            if(!string.IsNullOrWhiteSpace(rules.InvalidReason))
            {
                validationResults.Add(new ValidationResult(rules.InvalidReason));
            }

            // When no request ran or it returned null, the payload is null but any invalid reason
            // is still returned in the validation results.
            return response == null
                ? new CommandResponse<TResponse>(null, validationResults)
                : new CommandResponse<TResponse>(response.Response, validationResults);
        }

        /// <summary>
        /// Blocks the caller until ExecuteAsync finishes, and GetResult rethrows its exception
        /// directly rather than wrapped.
        /// </summary>
        public ICommandResponse<TResponse> Execute(T command)
        {
            return ExecuteAsync(command).GetAwaiter().GetResult();
        }
    }
}
