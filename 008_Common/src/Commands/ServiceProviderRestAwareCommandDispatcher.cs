/*
 * Runs each command or query through a wrapped local dispatcher first and sends it to a remote
 * REST path only when that is needed. Each of the four public Dispatch methods checks whether any
 * registered IRestApi can take the command, then runs the local dispatcher. The local response is
 * kept unless a REST API exists and every exception in that response reports a missing handler. In
 * that case a new DependencyResolverCommandDispatcher built over a RestCommandHandlerResolver runs
 * the command instead. EnsureSuccess is called on whichever response is returned, and the service
 * provider is filled from DependencyResolver.Current on first remote use when none was injected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Common.Contracts.Commands;
using Common.Contracts.Connectivity;

namespace Common.Commands
{
    /// <summary>
    /// A command dispatcher that resolves handlers through DependencyResolver
    /// </summary>
    public class ServiceProviderRestAwareCommandDispatcher : ICommandDispatcher
    {
        /// <summary>
        /// REST APIs that each command is tested against; only their CanHandle answer decides
        /// whether remote dispatch is possible.
        /// </summary>
        private readonly IEnumerable<IRestApi> _restApis;
        /// <summary>
        /// The local dispatcher, which every Dispatch overload calls before any remote attempt.
        /// </summary>
        private readonly ICommandDispatcher _commandDispatcher;
        /// <summary>
        /// Not readonly because the DispatchRestfully methods assign it lazily when the constructor
        /// received null.
        /// </summary>
        private IServiceProvider _serviceProvider;

        /// <summary>
        /// True when at least one API reports it can handle the object; an empty API list gives
        /// false, so the command stays local.
        /// </summary>
        private Func<IEnumerable<IRestApi>, object, bool> _hasApi =
            (apis, o) => apis.Any(x => x.CanHandle(o));
        public ServiceProviderRestAwareCommandDispatcher(
            IEnumerable<IRestApi> restApis,
            ICommandDispatcher commandDispatcher,
            IServiceProvider serviceProvider = null) 
        {
            this._restApis = restApis;
            this._commandDispatcher = commandDispatcher;
            // Exception throwing is turned off on a DependencyResolverCommandDispatcher because
            // the routing checks below read the missing-handler errors from the response's
            // Exceptions.
            if (commandDispatcher is DependencyResolverCommandDispatcher dr)
            {
                dr.ThrowExceptions = false;
            }
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Dispatches a command to the configured handler
        /// </summary>
        /// <param name="command">The command to be handled</param>
        public ICommandResponse Dispatch<T>(T command)
        {
            ICommandResponse response = null;
            var hasRestOp =  _hasApi(this._restApis, command);
            // The local dispatch runs even when a REST API matches, so a registered local handler
            // takes precedence over the remote one.
            response = this._commandDispatcher.Dispatch(command);
            // The local response is kept when no API can take the command, when it is invalid, when
            // it has no exceptions, because a local handler has run the command, or when any
            // exception is not a missing-handler error. Only a response whose exceptions all say
            // "No ICommandHandlerAsync" goes on to the remote API.
            if (!hasRestOp || (response.IsInvalid(false) 
                || (!response.HasExceptions()
                    || response.Exceptions.All(x => x.Message.Contains("No ICommandHandlerAsync")) == false)))
            {
                response.EnsureSuccess();
                return response;
            }

            if (hasRestOp)
            {
                // Reached only when an API matches and the local response has exceptions that all
                // contain "No ICommandHandlerAsync". For example, one such exception leads here,
                // but adding any other exception makes All return false and keeps the local
                // response. RaiseEvents is true only when the local response was null.
                response = this.DispatchRestfully(command, response == null);
                response.EnsureSuccess();
            }
            return response;
        }

        /// <summary>
        /// Dispatches a query to the configured handler
        /// </summary>
        /// <typeparam name="TResponse">Type of the response</typeparam>
        /// <param name="command">The incoming query</param>
        public ICommandResponse<TResponse> Dispatch<T, TResponse>(T command)
        {
            ICommandResponse<TResponse> response = null;
            var hasRestOp = _hasApi(this._restApis, command);
            response = this._commandDispatcher.Dispatch<T, TResponse>(command);
            // Same routing rule as the command overload, applied to a typed query response.
            if (!hasRestOp || (response.IsInvalid(false)
                || (!response.HasExceptions()
                    || response.Exceptions.All(x => x.Message.Contains("No ICommandHandlerAsync")) == false)))
            {
                response.EnsureSuccess();
                return response;
            }

            if (hasRestOp)
            {
                response = this.DispatchRestfully<T, TResponse>(command, response == null);
                response.EnsureSuccess();
            }
            return response;
        }

        /// <summary>
        /// Dispatches a command to the configured handler
        /// </summary>
        /// <param name="command">The command to be handled</param>
        public async Task<ICommandResponse> DispatchAsync<T>(T command)
        {
            ICommandResponse response = null;
            var hasRestOp = _hasApi(this._restApis, command);
            // Awaited before the check, so remote dispatch never overlaps with the local attempt.
            response = await this._commandDispatcher.DispatchAsync(command);
            if (!hasRestOp || (response.IsInvalid(false)
                || (!response.HasExceptions()
                    || response.Exceptions.All(x => x.Message.Contains("No ICommandHandlerAsync")) == false)))
            {
                response.EnsureSuccess();
                return response;
            }

            if (hasRestOp)
            {
                response = await this.DispatchRestfullyAsync(command, response == null);
                response.EnsureSuccess();
            }

            return response;
        }

        /// <summary>
        /// Dispatches a query to the configured handler
        /// </summary>
        /// <typeparam name="TResponse">Type of the response</typeparam>
        /// <param name="command">The incoming query</param>
        public async Task<ICommandResponse<TResponse>> DispatchAsync<T, TResponse>(T command)
        {
            ICommandResponse<TResponse> response = null;
            var hasRestOp = _hasApi(this._restApis, command);
            // Async query variant; the remote fallback below is awaited the same way.
            response = await this._commandDispatcher.DispatchAsync<T, TResponse>(command);
            if (!hasRestOp || (response.IsInvalid(false)
                || (!response.HasExceptions()
                    || response.Exceptions.All(x => x.Message.Contains("No ICommandHandlerAsync")) == false)))
            {
                response.EnsureSuccess();
                return response;
            }

            if (hasRestOp)
            {
                response = await this.DispatchRestfullyAsync<T, TResponse>(command, response == null);
                response.EnsureSuccess();
            }
            return response;
        }

        private ICommandResponse DispatchRestfully<T>(T command, bool raiseEvents)
        {
            // The resolved provider is stored in the field, so later remote dispatches reuse it
            // instead of reading DependencyResolver.Current again.
            if (this._serviceProvider == null)
                this._serviceProvider = DependencyResolver.Current;
            // A new dispatcher is built for each call, so RaiseEvents set here affects only this
            // one dispatch.
            return new DependencyResolverCommandDispatcher(new RestCommandHandlerResolver(this._serviceProvider)) { RaiseEvents = raiseEvents }
                .Dispatch(command);
        }
        /// <summary>
        /// Typed counterpart of DispatchRestfully, sharing the same lazily assigned service
        /// provider.
        /// </summary>
        private ICommandResponse<TResponse> DispatchRestfully<T, TResponse>(T command, bool raiseEvents)
        {
            if (this._serviceProvider == null)
                this._serviceProvider = DependencyResolver.Current;
            return new DependencyResolverCommandDispatcher(new RestCommandHandlerResolver(this._serviceProvider)) { RaiseEvents = raiseEvents }
                .Dispatch<T, TResponse>(command);
        }
        /// <summary>
        /// Returns the remote dispatcher's task without awaiting it; the caller awaits it.
        /// </summary>
        private Task<ICommandResponse> DispatchRestfullyAsync<T>(T command, bool raiseEvents)
        {
            if (this._serviceProvider == null)
                this._serviceProvider = DependencyResolver.Current;
            return new DependencyResolverCommandDispatcher(new RestCommandHandlerResolver(this._serviceProvider)) { RaiseEvents = raiseEvents }
                .DispatchAsync(command);
        }

        /// <summary>
        /// Async typed variant; it builds a fresh REST-resolving dispatcher in the same way as the
        /// others.
        /// </summary>
        private Task<ICommandResponse<TResponse>> DispatchRestfullyAsync<T, TResponse>(T command, bool raiseEvents)
        {
            if (this._serviceProvider == null)
                this._serviceProvider = DependencyResolver.Current;
            return new DependencyResolverCommandDispatcher(new RestCommandHandlerResolver(this._serviceProvider)) { RaiseEvents = raiseEvents }
                .DispatchAsync<T, TResponse>(command);
        }
    }
}
