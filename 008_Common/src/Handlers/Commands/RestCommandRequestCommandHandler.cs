/*
 * Replays saved REST command requests. ExecuteAsync rebuilds the command from the stored model,
 * and a model with no command is resent as saved through SendStoredRequestAsync. Otherwise the
 * first matching IRestApi and its operation are resolved, and EstablishRulesetAsync, called with
 * fromQueue set, either allows the request or throws a ConnectFailure WebException. PerformRequest
 * then sends the command through the injected REST service and copies the reply onto the command
 * and a fresh TResponse. It turns a 400 reply with a JSON body into validation results instead of
 * an exception. The injected dependencies are used by the instance methods; the static
 * SendStoredRequestAsync uses none of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Net;
using System.Threading.Tasks;
using Common.Cryptography;
using Common.Collections;
using Common.Commands;
using Common.Contracts.Connectivity;
using Common.Contracts.Commands;
using Common.Events;
using Common.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Common.Validation;
using System.Net.Sockets;
using Newtonsoft.Json.Serialization;

namespace Common.Handlers.Commands
{
    public class RestCommandRequestCommandHandler<TResponse> : ICommandHandlerAsync<RestCommandRequestCommand, ICommandResponse<TResponse>> where TResponse : class
    {
        /// <summary>
        /// The event dispatcher may be null, because PerformRequest checks it before raising its
        /// exception event.
        /// </summary>
        public RestCommandRequestCommandHandler(
            IRestService restService,
            IRepository<RestCommandModel> restCommandRepository,
            IEventDispatcher eventDispatcher,
            IEnumerable<IRestApi> restApis)
        {
            _restService = restService;
            _restCommandRepository = restCommandRepository;
            _eventDispatcher = eventDispatcher;
            _restApis = restApis;
        }

        /// <summary>
        /// Holds the flags computed by EstablishRulesetAsync; ExecuteAsync reads only Request and
        /// sends the command when it is true.
        /// </summary>
        public class RuleSet
        {
            public bool Enqueue { get; set; }
            public bool Request { get; set; }
            public string InvalidReason { get; set; }
        }

        /// <summary>
        /// These are set once in the constructor and are protected, so derived handlers reuse the
        /// same service, repository, API list and dispatcher.
        /// </summary>
        protected readonly IRestService _restService;
        protected readonly IRepository<RestCommandModel> _restCommandRepository;
        protected readonly IEnumerable<IRestApi> _restApis;
        protected readonly IEventDispatcher _eventDispatcher;

        /// <summary>
        /// Decides from the API's online state and its offline configuration whether a command is
        /// sent or enqueued. It throws a ConnectFailure WebException when the command must be sent
        /// but the API is offline.
        /// </summary>
        public async Task<RuleSet> EstablishRulesetAsync(object command, IRestApi api, string commandHash, bool fromQueue = false)
        {
            IEnumerable<RestCommandModel> undispatchedMatches = await _restCommandRepository.GetListAsync(q => q.Where(x => x.Hash == commandHash && !x.IsDispatched));
            await _restCommandRepository.GetOneAsync(q => q.Where(x => x.Hash == commandHash && !x.IsDispatched));
            undispatchedMatches.Any();

            bool enqueue = false;
            bool request = false;
            string invalidReason = null;

            // The online flag is read once here; enqueue and request start from it and the later
            // branches override them.
            bool shouldTryOnline = api.IsOnline;
            bool shouldTryOffline = !api.IsOnline;

            enqueue = !api.IsOnline;
            request = api.IsOnline;

            var rules = false;
            var canBeOfflineFirst = true;

            // Without an offline configuration, rules stays false and canBeOfflineFirst stays
            // true, so an online API gets a request and an offline one throws.
            if (api.Configuration is IOfflineRestApiConfiguration config)
            {
                if (config.Behaviour == OfflineRestApiBehaviour.OfflineFirst)
                {
                    // For OfflineFirst the two flags are opposites. If the API does not require
                    // online for the command, rules is true and the command is enqueued; if it
                    // does, canBeOfflineFirst is true and the API must be online.
                    rules = !api.RequireOnlineFor(command);
                    canBeOfflineFirst = api.RequireOnlineFor(command);
                }
                if (config.Behaviour == OfflineRestApiBehaviour.OnlineFirst)
                {
                    // For OnlineFirst, if the API requires offline for the command, rules is true
                    // and the command is enqueued even when the API is online; otherwise it must
                    // be sent online.
                    canBeOfflineFirst = !api.RequireOfflineFor(command); 
                    rules = api.RequireOfflineFor(command);
                }
            }

            // Commands replayed from the queue ignore the offline rules: an online API gets the
            // request and an offline one throws, so this path never enqueues a queued command
            // again.
            if(fromQueue)
            {
                if (shouldTryOnline)
                {
                    request = true;
                    enqueue = false;
                } 
                else
                {
                    request = false;
                    enqueue = false;
                    throw new WebException("Unable to connect to the remote server : " + api.Name, WebExceptionStatus.ConnectFailure);
                }                    
            }
            else
            { 

                // Worked case: OnlineFirst, RequireOfflineFor false and the API offline give
                // canBeOfflineFirst true, so the method throws here before rules is checked.
                if (canBeOfflineFirst)
                {
                    if (shouldTryOnline)
                    {
                        enqueue = false;
                        request = true;
                    }
                    else
                    {
                         throw new WebException("Unable to connect to the remote server : " + api.Name, WebExceptionStatus.ConnectFailure);
                    }
                }

                // This runs after the block above, so when rules is true it overrides a request
                // set there and enqueues whether or not the API is online.
                if (rules) // Offline only or Online First using remote as override
                {
                    if (shouldTryOffline)
                    {
                        enqueue = true;
                        request = false;
                    }
                    else
                    {
                        enqueue = true;
                        request = false;
                    }
                }
            }
                        
            return new RuleSet
            {
                Enqueue = enqueue,
                Request = request,
                InvalidReason = invalidReason
            };
        }

        /// <summary>
        /// Sends the command through the first IRestApi whose CanHandle accepts it. It returns the
        /// reply mapped onto a new TResponse, with validation results when the reply is a 400.
        /// </summary>
        public async Task<ICommandResponse<TResponse>> PerformRequest(object command)
        {
            var validationResults = new List<IValidationResult>();
            // When several APIs accept a command, registration order decides which one handles it.
            var api = _restApis.FirstOrDefault(x => x.CanHandle(command));

            var operation = await api.ResolveOperationAsync(command);

            if (operation == null)
            {
                throw new InvalidOperationException($"No compatible rest api operation found for {command.GetType()}");
            }

            TResponse defaultValue = null;
            var type = typeof(TResponse);

            // Only a concrete TResponse is created, through its parameterless constructor; for an
            // abstract class or an interface the response data stays null.
            if (type.IsAbstract == false && type.IsInterface == false)
            {
                defaultValue = (TResponse)Activator.CreateInstance(typeof(TResponse));
            }

            Exception exception = null;

            try
            {
                // The reply is read as an untyped object, and its values are copied both onto the
                // command itself and onto the new response object.
                dynamic updatedCommand = await _restService.RequestAsync<object>(operation.Method, operation.Path, command);

                if (updatedCommand != null)
                {
                    command.CopyValuesFrom((object)updatedCommand);
                }

                if (updatedCommand != null)
                {
                    if (defaultValue != null)
                    {
                        defaultValue.CopyValuesFrom((object)updatedCommand);
                    }
                }
                
            } 
            catch(Exception ex)
            {
                // Every exception is caught so that the exception event is raised first; the
                // checks below decide whether it is rethrown.
                exception = ex;
            }
            if(exception != null)
            {
                if (_eventDispatcher != null)
                {
                    await _eventDispatcher.RaiseEventAsync(new RestCommandHandlerExceptionEvent { RestApi = api, Exception = exception });
                }
                RestServiceException restEx = exception as RestServiceException;
                if(restEx != null)
                {
                    if(restEx.StatusCode != HttpStatusCode.BadRequest)
                    {
                        // Rethrowing through ExceptionDispatchInfo keeps the original stack trace;
                        // only a 400 Bad Request goes on to be mapped into validation results.
                        ExceptionDispatchInfo.Capture(exception).Throw();
                    }

                    // A missing content type gives null here, so a 400 without a JSON content type
                    // skips parsing and ends with only the status message added below.
                    if (restEx.ContentType?.ToLowerInvariant()?.Contains("json") == true)
                    {
                        // Field values in the error body are applied to the command and the
                        // response, as for a successful reply.
                        var payload = JsonConvert.DeserializeObject(restEx.Content);
                        if (payload != null)
                        {
                            command.CopyValuesFrom(payload);
                        }
                        if (payload != null)
                        {
                            if (defaultValue != null)
                            {
                                defaultValue.CopyValuesFrom(payload);
                            }
                        }

                        // The ModelState shape is tried first:
                        // {"ModelState":{"Name":["Required","Too long"]}} yields two results keyed
                        // Name.
                        var definition = new { Message = "", ModelState = new Dictionary<string, string[]>() };
                        var content = JsonConvert.DeserializeAnonymousType(restEx.Content, definition);

                        if (content.ModelState.AnyAndNotNull())
                        {
                            validationResults.AddRange(content.ModelState.SelectMany(x => x.Value.Select(y => new ValidationResult(x.Key, y))));
                        }
                        else
                        {
                            var parseError = false;
                            
                            // Otherwise the body is read as a flat map of field to value. The
                            // Error handler records any failure instead of throwing, and a failed
                            // parse rethrows the original exception.
                            var result = JsonConvert.DeserializeObject<Dictionary<string, object>>(restEx.Content, new JsonSerializerSettings
                            {
                                Error = (sender, args) =>
                                {
                                    parseError = true;
                                    args.ErrorContext.Handled = true;
                                }
                            });

                            if(parseError)
                            {
                                ExceptionDispatchInfo.Capture(exception).Throw();
                            }

                            // A JSON array value such as {"Email":["Invalid"]} arrives as a JArray
                            // and gives one result per element. A plain string gives one result,
                            // and any other value gives one result from its ToString.
                            foreach (var item in result)
                            {
                                if (item.Value is string[] messages)
                                {
                                    validationResults.AddRange(messages.Select(x => new ValidationResult(item.Key, x)));
                                }

                                if (item.Value is JArray array)
                                {
                                    validationResults.AddRange(array.Select(x => new ValidationResult(item.Key, x.ToString())));
                                }
                                else if (item.Value is string message)
                                {
                                    validationResults.Add(new ValidationResult(item.Key, message));
                                }
                                else
                                {
                                    validationResults.Add(new ValidationResult(item.Key, item.Value?.ToString()));
                                }
                            }
                        }
                    }
                }
                else
                {
                    ExceptionDispatchInfo.Capture(exception).Throw();
                }

                if (validationResults.Any() == false)
                {
                    // When nothing was mapped, a single result describes the status, for example
                    // "HTTP 400 BadRequest".
                    validationResults.Add(new ValidationResult($"HTTP {((int)restEx.StatusCode)} {restEx.StatusCode}"));
                }
            }

            // Reaching here means the call succeeded or returned a mapped 400; the response
            // carries the possibly null TResponse and the collected results.
            return new CommandResponse<TResponse>(defaultValue, validationResults);
        }
        
        /// <summary>
        /// Sends a stored request with its own method, headers and JSON content; a failing status
        /// throws.
        /// </summary>
        private static async Task<ICommandResponse<TResponse>> SendStoredRequestAsync(RestCommandModel model)
        {
            // The address and timeout come from the stored model, and the client is disposed once
            // the request completes.
            using (var client = new RestSharp.Portable.HttpClient.RestClient(model.BaseUri) { Timeout = model.Timeout })
            {
                // The stored method name is parsed ignoring case, so "post" matches POST; a name
                // that is not a member of the Method enum makes Enum.Parse throw.
                var request = new RestSharp.Portable.RestRequest(model.Path, (RestSharp.Portable.Method)Enum.Parse(typeof(RestSharp.Portable.Method), model.Method, true));
                foreach (var header in model.Headers.EmptyIfNull())
                {
                    request.AddHeader(header.Key, header.Value);
                }
                if (model.Content != null)
                {
                    // Stored content must be valid JSON, because JToken.Parse throws otherwise; it
                    // is sent as a parsed token.
                    request.AddBody(JToken.Parse(model.Content));
                }
                // The reply body is discarded, and the method returns an empty response.
                await client.Execute<object>(request);
            }
            return new CommandResponse<TResponse>();
        }

        /// <summary>
        /// Replays one stored request; a missing API or operation is thrown as an exception rather
        /// than returned as a result.
        /// </summary>
        public async Task<ICommandResponse<TResponse>> ExecuteAsync(RestCommandRequestCommand command)
        {
            var cmd = command.Model.GetCommandInstance();

            // A stored request has no command object: it goes to its own address as it was saved.
            if (cmd == null)
            {
                return await SendStoredRequestAsync(command.Model);
            }

            // Uses the same selection rule as PerformRequest, but here a missing API or operation
            // is reported by an explicit exception before any rules are applied.
            var api = _restApis.FirstOrDefault(x => x.CanHandle(cmd));

            if (api == null)
            {
                throw new InvalidOperationException($"No compatible rest api found for {cmd.GetType().FullName}");
            }


            var apiOperation = await api.ResolveOperationAsync(cmd);

            if (apiOperation == null)
            {
                throw new InvalidOperationException($"No compatible rest api operation found for {cmd.GetType().FullName}");
            }

            // With fromQueue set, EstablishRulesetAsync either returns Request true or throws, so
            // an offline API surfaces as a ConnectFailure WebException. The hash is taken from the
            // request command, not from the rebuilt command.
            var ruleset = await EstablishRulesetAsync(cmd, api, command.GetMD5Hash(), true);
            
            if (ruleset.Request)
            {
                return await PerformRequest(cmd);
            }
            else
            {

                throw new WebException("Unable to connect to the remote server : " + api.Name, WebExceptionStatus.ConnectFailure);
            }
        }
    }
}
