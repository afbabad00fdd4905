/*
 * Routes a command to a handler resolved from a service provider, runs that handler by reflection
 * and gathers the outcome into a command response. Each public Dispatch or DispatchAsync method
 * raises dispatching events and calls a private _Dispatch or _DispatchAsync. It then raises
 * exception, validation-error or dispatched events based on what the response holds. The private
 * methods find a handler with ResolveHandler; ExecuteCommandHandler or its async twin then
 * validates the command, picks the interface to call and merges the return value. Bulk commands
 * are split, and each item goes back through a public method. ThrowExceptions decides whether
 * errors are thrown or kept in the response.
 */
using Common.Events;
using Common.Runtime;
using Common.Threading.Tasks;
using Common.Validation;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Common.Commands
{
    public class DependencyResolverCommandDispatcher : ICommandDispatcher
    {
        /// <summary>
        /// Process-wide defaults, copied into each dispatcher's WrapExceptions and ThrowExceptions
        /// when that dispatcher is constructed; changing them later does not affect dispatchers
        /// that already exist.
        /// </summary>
        public class Configuration
        {
            public static bool WrapExceptions { get; set; } = true;
            public static bool ThrowExceptions { get; set; } = true;
        }

        /// <summary>
        /// Called on every read of ServiceProvider, so each handler lookup and each access to the
        /// validation or event dispatcher asks the factory again instead of reusing one provider.
        /// </summary>
        private readonly Func<IServiceProvider> _serviceProviderFactory;

        /// <summary>
        /// Factory method that reaches the protected constructor, for callers that want the
        /// provider chosen again at each use.
        /// </summary>
        public static DependencyResolverCommandDispatcher UsingResolver(Func<IServiceProvider> dependencyResolverFactory) =>
            new DependencyResolverCommandDispatcher(dependencyResolverFactory);

        /// <summary>
        /// When false, RaiseEvent and RaiseEventAsync return without resolving the event
        /// dispatcher, so no events of any kind are sent.
        /// </summary>
        public bool RaiseEvents { get; set; } = true;
        /// <summary>
        /// When true, a handler failure is wrapped in a DispatchException that names the command
        /// and handler types; the instance value starts from Configuration at construction.
        /// </summary>
        public bool WrapExceptions { get; set; } = Configuration.WrapExceptions;
        /// <summary>
        /// When true, AddExceptions throws instead of storing errors, so a failure leaves the
        /// private dispatch method and reaches the public method's catch, which raises exception
        /// events and rethrows.
        /// </summary>
        public bool ThrowExceptions { get; set; } = Configuration.ThrowExceptions;

        protected DependencyResolverCommandDispatcher(Func<IServiceProvider> serviceProviderFactory)
        {
            _serviceProviderFactory = serviceProviderFactory;
        }

        /// <summary>
        /// Every dispatch uses this same provider.
        /// </summary>
        public DependencyResolverCommandDispatcher(IServiceProvider serviceProvider) :
            this(() => serviceProvider)
        { }

        /// <summary>
        /// DependencyResolver.Current is read through the lambda at each use, not captured once
        /// here.
        /// </summary>
        public DependencyResolverCommandDispatcher() :
            this(() => DependencyResolver.Current)
        { }

        private IServiceProvider ServiceProvider => this._serviceProviderFactory();

        /// <summary>
        /// Falls back to a new no-op dispatcher when the provider returns null; the lookup repeats
        /// on every access, as with EventDispatcher below.
        /// </summary>
        private IValidationDispatcher ValidationDispatcher => ServiceProvider.GetService<IValidationDispatcher>() ?? new NoOpValidationDispatcher();

        private IEventDispatcher EventDispatcher => ServiceProvider.GetService<IEventDispatcher>() ?? new NoOpEventDispatcher();

        /// <summary>
        /// Runs both the sync and async validators and returns all results in one list, sync
        /// results first; the async validation is waited for on the calling thread.
        /// </summary>
        private IList<IValidationResult> Validate(object command)
        {
            var validation = new List<IValidationResult>();

            validation.AddRange(ValidationDispatcher.Validate(command));
            validation.AddRange(AsyncHelper.RunSynchronously(() => ValidationDispatcher.ValidateAsync(command)));

            return validation;

        }

        /// <summary>
        /// Async twin of Validate; here the async results come first and the sync ones follow, so
        /// result order differs between the two paths.
        /// </summary>
        private async Task<IList<IValidationResult>> ValidateAsync(object command)
        {
            var validation = new List<IValidationResult>();

            validation.AddRange(await ValidationDispatcher.ValidateAsync(command));
            validation.AddRange(ValidationDispatcher.Validate(command));

            return validation;
        }

        /// <summary>
        /// Validates the command, runs at most one handler method when the response is not invalid,
        /// and folds the handler's return value into the response. Interfaces are tried in the
        /// order sync with response, sync, async with response, async; the executed flag stops
        /// later branches once one has run.
        /// </summary>
        private ICommandResponse ExecuteCommandHandler(object handler, object command,
            CommandResponse response, Type customResponseType = null)
        {
            var handlerType = handler.GetType();

            // Validation must be added before canExecute is computed below, because IsInvalid is
            // read from the response that now holds these results.
            response.AddValidation(Validate(command));

            object handlerResult = null;

            // When false, no branch runs and the not-a-handler error below is skipped as well; the
            // response then goes to WithCustom with a null result.
            var canExecute = !response.IsInvalid();
            var executed = false;
            Type handlerInterface;

            // Each branch takes the interface that the handler implements for this command, and
            // its method runs even when the handler implements it explicitly.
            if ((handlerInterface = HandlerInterface(handler, typeof(ICommandHandler<,>), command, customResponseType)) is not null && !executed)
            {
                if (canExecute)
                {
                    handlerResult = handlerInterface.GetMethod("Execute").Invoke(handler, new[] { command });
                    executed = true;
                }
                
            }

            if ((handlerInterface = HandlerInterface(handler, typeof(ICommandHandler<>), command, customResponseType)) is not null && !executed)
            {
                if (canExecute)
                {
                    handlerResult = handlerInterface.GetMethod("Execute").Invoke(handler, new[] { command });
                    executed = true;
                }
            }

            if ((handlerInterface = HandlerInterface(handler, typeof(ICommandHandlerAsync<,>), command, customResponseType)) is not null && !executed)
            {
                if (canExecute)
                {
                    var task = (Task)handlerInterface.GetMethod("ExecuteAsync").Invoke(handler, new[] { command });
                    // Blocks until the task finishes; the value is then read from the task's
                    // public Result property by reflection, since the task's generic type is known
                    // only at run time.
                    AsyncHelper.RunSynchronously(() => task);

                    handlerResult = task.GetType().GetProperty("Result")?.GetValue(task);
                    executed = true;
                }
            }

            if ((handlerInterface = HandlerInterface(handler, typeof(ICommandHandlerAsync<>), command, customResponseType)) is not null && !executed)
            {
                if (canExecute)
                {

                    // A handler with no response returns a plain Task, so there is nothing to read
                    // and handlerResult stays null.
                    var task = (Task)handlerInterface.GetMethod("ExecuteAsync").Invoke(handler, new[] { command });
                    AsyncHelper.RunSynchronously(() => task);
                    executed = true;
                }
            }

            // Reached when validation passed but no branch matched; with ThrowExceptions on this
            // throws, and the caller's catch wraps it like a handler failure.
            if (canExecute && !executed)
            {
                AddExceptions(response, new InvalidOperationException($"{handlerType.FullName} is not a valid command handler"));
            }


            // A returned command response is merged through FromCommandResponse, and that result
            // is returned directly, skipping the custom payload step.
            if (handlerResult is ICommandResponse handlerCommandResult)
            {
                return response.FromCommandResponse(handlerCommandResult);
            }

            // A returned sequence of validation results is added to the response's validation
            // rather than treated as a payload.
            if (handlerResult is IEnumerable<IValidationResult> validationResult)
            {
                response.AddValidation(validationResult);
            }
            else
            {
                // Every other value becomes the custom payload typed by customResponseType,
                // including null from a handler with no result or from one that did not run.
                return response.WithCustom(handlerResult, customResponseType);
            }

            return response;
        }

        /// <summary>
        /// Same steps as ExecuteCommandHandler, but it awaits instead of blocking and tries the
        /// async interfaces before the sync ones. A handler implementing both
        /// ICommandHandler&lt;C&gt; and ICommandHandlerAsync&lt;C&gt; therefore runs ExecuteAsync
        /// here and Execute in the sync path.
        /// </summary>
        private async Task<ICommandResponse> ExecuteCommandHandlerAsync(object handler, object command,
            CommandResponse response, Type customResponseType = null)
        {
            var handlerType = handler.GetType();

            response.AddValidation(await ValidateAsync(command));
            object handlerResult = null;

            var canExecute = !response.IsInvalid();
            var executed = false;
            Type handlerInterface;

            if (handlerType is not null)
            {
                if ((handlerInterface = HandlerInterface(handler, typeof(ICommandHandlerAsync<,>), command, customResponseType)) is not null && !executed)
                {
                    if (canExecute)
                    {
                        var task = (Task)handlerInterface.GetMethod("ExecuteAsync").Invoke(handler, new[] { command });
                        // An exception stored in the task is rethrown by the await as itself, not
                        // wrapped in TargetInvocationException.
                        await task.ConfigureAwait(false);

                        handlerResult = task.GetType().GetProperty("Result")?.GetValue(task);
                        executed = true;
                    }
                }

                if ((handlerInterface = HandlerInterface(handler, typeof(ICommandHandlerAsync<>), command, customResponseType)) is not null && !executed)
                {
                    if (canExecute)
                    {

                        var task = (Task)handlerInterface.GetMethod("ExecuteAsync").Invoke(handler, new[] { command });
                        await task.ConfigureAwait(false);
                        executed = true;
                    }
                }

                if ((handlerInterface = HandlerInterface(handler, typeof(ICommandHandler<,>), command, customResponseType)) is not null && !executed)
                {
                    if (canExecute)
                    {
                        handlerResult = handlerInterface.GetMethod("Execute").Invoke(handler, new[] { command });
                        executed = true;
                    }

                }

                if ((handlerInterface = HandlerInterface(handler, typeof(ICommandHandler<>), command, customResponseType)) is not null && !executed)
                {
                    if (canExecute)
                    {
                        handlerResult = handlerInterface.GetMethod("Execute").Invoke(handler, new[] { command });
                        executed = true;
                    }
                }
            }



            if (canExecute && !executed)
            {
                AddExceptions(response, new InvalidOperationException($"{handlerType.FullName} is not a valid command handler"));
            }


            if (handlerResult is ICommandResponse handlerCommandResult)
            {
                return response.FromCommandResponse(handlerCommandResult);
            }

            if (handlerResult is IEnumerable<IValidationResult> validationResult)
            {
                response.AddValidation(validationResult);
            }
            else
            {
                return response.WithCustom(handlerResult, customResponseType);    
            }

            return response;
        }

        /// <summary>
        /// The interface of the given kind that the handler implements for the command and, where
        /// it has one, for the response type asked for or a command response, or null.
        /// </summary>
        private static Type HandlerInterface(object handler, Type genericType, object command, Type responseType) =>
            handler.GetType().GetTypeInfo().ImplementedInterfaces.FirstOrDefault(x => x.IsGenericType &&
                x.GetGenericTypeDefinition() == genericType && x.GenericTypeArguments[0].IsInstanceOfType(command) &&
                (x.GenericTypeArguments.Length == 1 || x.GenericTypeArguments[1] == responseType ||
                 typeof(ICommandResponse).IsAssignableFrom(x.GenericTypeArguments[1])));

        /// <summary>
        /// Used when ResolveHandler finds nothing; the message names the command's runtime type.
        /// </summary>
        private Exception HandlerNotFoundException(object command) =>
            new InvalidOperationException($"No ICommandHandlerAsync or ICommandHandler found for {command?.GetType()}");

        /// <summary>
        /// When ThrowExceptions is set, a single exception is rethrown as it is and several are
        /// thrown together as one flattened AggregateException. Otherwise they are added to the
        /// response. An empty array adds nothing.
        /// </summary>
        private void AddExceptions(CommandResponse response, params Exception[] exceptions)
        {
            // Guards the bulk paths, which pass each item's exception array even when it is empty.
            if (exceptions is null || exceptions.Length == 0)
            {
                return;
            }

            if (this.ThrowExceptions)
            {
                // For example, one missing-handler error is thrown as that
                // InvalidOperationException, while two errors become one AggregateException
                // holding both, with any nested aggregates flattened into it.
                if (exceptions.Count() == 1) throw exceptions.First();

                throw new AggregateException(exceptions).Flatten();
            }

            response.AddExceptions(exceptions);

        }

        /// <summary>
        /// Sync dispatch without a response type: bulk commands fan out to Dispatch for each item,
        /// and other commands go to the handler that ResolveHandler finds with sync interfaces
        /// preferred.
        /// </summary>
        private ICommandResponse _Dispatch(object command)
        {
            var response = new CommandResponse();

            if (command is IBulkCommand bulkCommand)
            {
                // Each item goes through the public Dispatch, so it gets its own events and
                // exception handling; only its exceptions and validation results are copied here,
                // not its payload. With ThrowExceptions on, a failing item throws and the
                // remaining items are not dispatched.
                foreach (var bulkItem in bulkCommand.GetCommands())
                {
                    var bulkResponse = this.Dispatch(bulkItem);
                    AddExceptions(response, bulkResponse.Exceptions.ToArray());
                    response.AddValidation(bulkResponse.Validation.ToArray());
                }
            }
            else
            {
                var commandHandler = ResolveHandler(false, command.GetType());

                if (commandHandler is null)
                {
                    // With ThrowExceptions on, this throws out of _Dispatch before the try;
                    // otherwise the error is stored and the response is returned without running a
                    // handler.
                    AddExceptions(response, HandlerNotFoundException(command));
                }

                try
                {
                    if (commandHandler is not null)
                    {
                        return ExecuteCommandHandler(commandHandler, command, response);
                    }
                }
                catch (Exception ex)
                {
                    var error = ex;

                    // MethodInfo.Invoke wraps an exception thrown by the handler in
                    // TargetInvocationException; unwrapping keeps the handler's own exception as
                    // the one reported.
                    if (error is TargetInvocationException && error.InnerException is not null)
                    {
                        error = ex.InnerException;
                    }

                    // This catch also receives errors that AddExceptions throws inside
                    // ExecuteCommandHandler, so an invalid-handler error is wrapped the same way
                    // as a handler failure.
                    if (WrapExceptions && commandHandler is not null)
                    {
                        error = new DispatchException
                        (
                            String.Format("Failed to dispatch {0} with {1}", command.GetType(), commandHandler.GetType()),
                            command,
                            error
                        );
                    }

                    // With ThrowExceptions on, this rethrows from inside the catch and carries the
                    // possibly wrapped error to the public Dispatch method.
                    AddExceptions(response, error);
                }
            }

            return response;
        }

        /// <summary>
        /// Typed twin of _Dispatch: bulk items go through Dispatch&lt;object, TResponse&gt;, and
        /// the handler must be registered with exactly TResponse as its response type.
        /// </summary>
        private ICommandResponse<TResponse> _Dispatch<TResponse>(object command)
        {
            var response = new CommandResponse<TResponse>();

            if (command is IBulkCommand bulkCommand)
            {
                foreach (var bulkItem in bulkCommand.GetCommands())
                {
                    // T is object here, but the public method reads the item's runtime type, so
                    // the typed events still name each item's real command type.
                    var bulkResponse = this.Dispatch<object, TResponse>(bulkItem);
                    AddExceptions(response, bulkResponse.Exceptions.ToArray());
                    response.AddValidation(bulkResponse.Validation.ToArray());
                }
            }
            else
            {
                var commandHandler = ResolveHandler(false, command.GetType(), typeof(TResponse));

                if (commandHandler is null)
                {
                    AddExceptions(response, HandlerNotFoundException(command));
                }

                try
                {
                    if (commandHandler is not null)
                    {
                        // TResponse is passed on so the payload is typed to the caller's TResponse.
                        return (ICommandResponse<TResponse>)ExecuteCommandHandler(commandHandler, command, response, typeof(TResponse));
                    }
                }
                catch (Exception ex)
                {
                    var error = ex;

                    if (error is TargetInvocationException && error.InnerException is not null)
                    {
                        error = ex.InnerException;
                    }

                    if (WrapExceptions && commandHandler is not null)
                    {
                        error = new DispatchException
                        (
                            String.Format("Failed to dispatch {0} with {1}", command.GetType(), commandHandler.GetType()),
                            command,
                            error
                        );
                    }

                    AddExceptions(response, error);
                }
            }

            return response;
        }

        /// <summary>
        /// Looks up a handler service by a closed interface type built from the command's runtime
        /// type and returns the first one the provider gives, or null. Without a response type, a
        /// sync lookup for command C tries ICommandHandler&lt;C, ICommandResponse&gt;, then
        /// ICommandHandler&lt;C, CommandResponse&gt;, then the async forms of those two, then
        /// ICommandHandler&lt;C&gt; and ICommandHandlerAsync&lt;C&gt;; an async lookup swaps each
        /// pair. With a response type R, only the two two-argument forms with R are tried.
        /// </summary>
        private object ResolveHandler(bool async, Type commandType, Type responseType = null)
        {
            object commandHandler = null;

            var commandHandlerAsyncType = typeof(ICommandHandlerAsync<,>);
            var commandHandlerType = typeof(ICommandHandler<,>);
            var commandHandlerAsyncTypeNoResponse = typeof(ICommandHandlerAsync<>);
            var commandHandlerTypeNoResponse = typeof(ICommandHandler<>);

            // The async flag only sets which family is tried first; the other family is the
            // fallback in every case.
            var preferredHandlerType = async ? commandHandlerAsyncType : commandHandlerType;
            var secondHandlerType = async ? commandHandlerType : commandHandlerAsyncType;

            var preferredHandlerTypeNoResponse = async ? commandHandlerAsyncTypeNoResponse : commandHandlerTypeNoResponse;
            var secondHandlerTypeNoResponse = async ? commandHandlerTypeNoResponse : commandHandlerAsyncTypeNoResponse;

            if (responseType is not null)
            {
                commandHandler = this.ServiceProvider.GetService(preferredHandlerType.MakeGenericType(commandType, responseType));

                if (commandHandler is null)
                {
                    commandHandler = this.ServiceProvider.GetService(secondHandlerType.MakeGenericType(commandType, responseType));
                }
            }
            else
            {
                commandHandler = this.ServiceProvider
                    .GetService(preferredHandlerType.MakeGenericType(commandType, typeof(ICommandResponse)));

                if (commandHandler is null)
                {
                    commandHandler = this.ServiceProvider
                        .GetService(preferredHandlerType.MakeGenericType(commandType, typeof(CommandResponse)));
                }

                if (commandHandler is null)
                {
                    commandHandler = this.ServiceProvider
                        .GetService(secondHandlerType.MakeGenericType(commandType, typeof(ICommandResponse)));

                }

                if (commandHandler is null)
                {
                    commandHandler = this.ServiceProvider
                        .GetService(secondHandlerType.MakeGenericType(commandType, typeof(CommandResponse)));
                }

                if (commandHandler is null)
                {
                    commandHandler = this.ServiceProvider
                        .GetService(preferredHandlerTypeNoResponse.MakeGenericType(commandType));
                }

                if (commandHandler is null)
                {
                    commandHandler = this.ServiceProvider
                        .GetService(secondHandlerTypeNoResponse.MakeGenericType(commandType));
                }
            }

            // The method later invoked is chosen by ExecuteCommandHandler's own interface order,
            // not by which service type matched here, so a handler implementing several interfaces
            // may run a different one than it was found by.
            return commandHandler;
        }

        /// <summary>
        /// Async dispatch with a response type; unlike the other private dispatch methods it does
        /// not split bulk commands, so a bulk command is resolved and run like any other command.
        /// </summary>
        private async Task<ICommandResponse<TResponse>> _DispatchAsync<TResponse>(object command)
        {
            var response = new CommandResponse<TResponse>();


            var commandHandler = ResolveHandler(true, command.GetType(), typeof(TResponse));


            if (commandHandler is null)
            {
                AddExceptions(response, HandlerNotFoundException(command));
            }

            try
            {
                if (commandHandler is not null)
                {
                    var executed = await ExecuteCommandHandlerAsync(commandHandler, command, response, typeof(TResponse));
                    return (ICommandResponse<TResponse>)executed;
                }
            }
            catch (Exception ex)
            {
                var error = ex;

                if (error is TargetInvocationException && error.InnerException is not null)
                {
                    error = ex.InnerException;
                }

                // There is no handler null check here; the catch can only be reached after a
                // handler was found, since the try body runs only then.
                if (WrapExceptions)
                {
                    error = new DispatchException
                    (
                        String.Format("Failed to dispatch {0} with {1}", command.GetType(), commandHandler.GetType()),
                        command,
                        error
                    );
                }

                AddExceptions(response, error);
            }

            return response;
        }

        /// <summary>
        /// Async dispatch without a response type; handler resolution prefers the async interfaces.
        /// </summary>
        private async Task<ICommandResponse> _DispatchAsync(object command)
        {
            var response = new CommandResponse();
            var validation = new List<IValidationResult>();

            // Each item's errors and validation results are kept, as in the sync bulk path.
            if (command is IBulkCommand bulkCommand)
            {
                foreach (var bulkItem in bulkCommand.GetCommands())
                {
                    // Each item goes through the public DispatchAsync, so it raises its own
                    // events; validation results are gathered and added to the response once,
                    // after the loop.
                    var bulkResponse = await this.DispatchAsync(bulkItem);
                    AddExceptions(response, bulkResponse.Exceptions.ToArray());
                    validation.AddRange(bulkResponse.Validation);
                }

                response.AddValidation(validation);
            }
            else
            {
                var commandHandler = ResolveHandler(true, command.GetType());

                if (commandHandler is null)
                {
                    AddExceptions(response, HandlerNotFoundException(command));
                }

                try
                {
                    if (commandHandler is not null)
                    {
                        var executed = await ExecuteCommandHandlerAsync(commandHandler, command, response);
                        return executed;
                    }
                }
                catch (Exception ex)
                {
                    var error = ex;

                    if (error is TargetInvocationException && error.InnerException is not null)
                    {
                        error = ex.InnerException;
                    }

                    if (WrapExceptions)
                    {
                        error = new DispatchException
                        (
                            String.Format("Failed to dispatch {0} with {1}", command.GetType(), commandHandler.GetType()),
                            command,
                            error
                        );
                    }

                    AddExceptions(response, error);
                }
            }
            return response;
        }

        /// <summary>
        /// Sync entry point: raises dispatching events, runs _Dispatch, then raises exception,
        /// validation-error and, on success, dispatched events from the response. Each event is
        /// sent in a typed form built for the command's runtime type and in an untyped form.
        /// </summary>
        public ICommandResponse Dispatch<T>(T command)
        {
            ICommandResponse result = null;
            // A null command throws NullReferenceException here, before the try, so no event is
            // raised for it.
            var commandType = command.GetType();

            try
            {
                // The tasks from RaiseEventAsync are not awaited, so this method carries on
                // without waiting for these event handlers.
                RaiseEventAsync
                (
                    GenericObjectFactory.Create
                    (
                        typeof(CommandDispatching<>),
                        new[] {commandType},
                        new object[] {command}
                    )
                );

                RaiseEventAsync(new CommandDispatching {Command = command});

                result = _Dispatch(command);
            }
            catch (Exception ex)
            {
                // Reached when ThrowExceptions makes a failure throw, or when raising an event
                // throws; these events are raised synchronously, and the exception is then
                // rethrown unchanged.
                RaiseEvent
                (
                    GenericObjectFactory.Create
                    (
                        typeof(CommandException<>),
                        new[] {commandType},
                        new object[] {command, ex}
                    )
                );

                RaiseEvent(new CommandException {Command = command, Exception = ex});

                throw;
            }

            // Errors kept in the response, as when ThrowExceptions is off, are reported here
            // through events without being thrown.
            if (result.HasExceptions())
            {
                var ex = result.GetException();

                RaiseEvent
                (
                    GenericObjectFactory.Create
                    (
                        typeof(CommandException<>),
                        new[] {commandType},
                        new object[] {command, ex}
                    )
                );

                RaiseEvent(new CommandException { Command = command, Exception = ex });
            }

            if (result.Validation.Any())
            {
                RaiseEvent
                (
                    GenericObjectFactory.Create
                    (
                        typeof(CommandValidationError<>),
                        new[] { commandType },
                        new object[] { command, result.Validation }
                    )
                );

                RaiseEvent
                (
                    new CommandValidationError
                    {
                        Command = command,
                        Results = result.Validation
                    }
                );
            }
            // Dispatched events depend on Success and, like the dispatching events, are sent
            // without awaiting.
            if (result.Success)
            {
                RaiseEventAsync(GenericObjectFactory.Create(typeof(CommandDispatched<>), new[] { commandType }, new object[] { command }));
                RaiseEventAsync(GenericObjectFactory.Create(typeof(CommandDispatched<,>), new[] { commandType, typeof(ICommandResponse) }, new object[] { command, result }));
                RaiseEventAsync(new CommandDispatched { Command = command, Result = result });
            }


            return result;
        }


        /// <summary>
        /// Async twin of Dispatch&lt;T&gt; that awaits each event in turn; the dispatching events
        /// finish before _DispatchAsync starts.
        /// </summary>
        public async Task<ICommandResponse> DispatchAsync<T>(T command)
        {
            ICommandResponse result = null;
            var commandType = command.GetType();

            try
            {
                await RaiseEventAsync
                (
                    GenericObjectFactory.Create
                    (
                        typeof(CommandDispatching<>),
                        new[] {commandType},
                        new object[] {command}
                    )
                );

                await RaiseEventAsync(new CommandDispatching {Command = command});

                result = await _DispatchAsync(command);
            }
            catch (Exception ex)
            {
                await RaiseEventAsync
                (
                    GenericObjectFactory.Create
                    (
                        typeof(CommandException<>),
                        new[] {commandType},
                        new object[] {command, ex}
                    )
                );

                await RaiseEventAsync(new CommandException {Command = command, Exception = ex});

                throw;
            }

            // Exception events here use the synchronous RaiseEvent even inside this async method.
            if (result.HasExceptions())
            {
                var ex = result.GetException();

                RaiseEvent
                (
                    GenericObjectFactory.Create
                    (
                        typeof(CommandException<>),
                        new[] { commandType },
                        new object[] { command, ex }
                    )
                );

                RaiseEvent(new CommandException { Command = command, Exception = ex });
            }
            if (result.Validation.Any())
            {
                await RaiseEventAsync
                (
                    GenericObjectFactory.Create
                    (
                        typeof(CommandValidationError<>),
                        new[] { commandType },
                        new object[] { command, result.Validation }
                    )
                );

                await RaiseEventAsync
                (
                    new CommandValidationError
                    {
                        Command = command,
                        Results = result.Validation
                    }
                );
            }
            if (result.Success)
            {
                await RaiseEventAsync
                (
                    GenericObjectFactory.Create(typeof(CommandDispatched<>),
                        new[] { commandType }, new object[] { command })
                );

                await RaiseEventAsync
                (
                    GenericObjectFactory.Create
                    (
                        typeof(CommandDispatched<,>),
                        new[] { commandType, typeof(ICommandResponse) },
                        new object[] { command, result }
                    )
                );

                await RaiseEventAsync(new CommandDispatched { Command = command, Result = result });
            }


            return result;
        }


        /// <summary>
        /// Typed sync entry point; every event here is raised synchronously with RaiseEvent.
        /// </summary>
        public ICommandResponse<TResponse> Dispatch<T, TResponse>(T command)
        {
            ICommandResponse<TResponse> result = null;
            var commandType = command.GetType();

            try
            {
                RaiseEvent
                (
                    GenericObjectFactory.Create
                    (
                        typeof(CommandDispatching<>),
                        new[] {commandType},
                        new object[] {command}
                    )
                );

                RaiseEvent(new CommandDispatching {Command = command});

                result = _Dispatch<TResponse>(command);
            }
            catch (Exception ex)
            {
                RaiseEvent
                (
                    GenericObjectFactory.Create
                    (
                        typeof(CommandException<>),
                        new[] {commandType},
                        new object[] {command, ex}
                    )
                );

                RaiseEvent(new CommandException {Command = command, Exception = ex});

                throw;
            }

            if (result.HasExceptions())
            {
                var ex = result.GetException();

                RaiseEvent
                (
                    GenericObjectFactory.Create
                    (
                        typeof(CommandException<>),
                        new[] { commandType },
                        new object[] { command, ex }
                    )
                );

                RaiseEvent(new CommandException { Command = command, Exception = ex });
            }

            // Here the dispatched events are tied to the else branch of the validation check
            // rather than to Success, so they are raised whenever there are no validation results,
            // even if the response kept exceptions.
            if (result.Validation.Any())
            {
                RaiseEvent
                (
                    GenericObjectFactory.Create
                    (
                        typeof(CommandValidationError<>),
                        new[] { commandType },
                        new object[] { command, result.Validation }
                    )
                );

                RaiseEvent
                (
                    new CommandValidationError
                    {
                        Command = command,
                        Results = result.Validation
                    }
                );
            }
            else
            {
                RaiseEvent
                (
                    GenericObjectFactory.Create(typeof(CommandDispatched<>),
                        new[] { commandType }, new object[] { command })
                );

                // The typed dispatched event carries ICommandResponse<TResponse> as its second
                // type argument, where the untyped entry points use ICommandResponse.
                RaiseEvent
                (
                    GenericObjectFactory.Create
                    (
                        typeof(CommandDispatched<,>),
                        new[] { commandType, typeof(ICommandResponse<TResponse>) },
                        new object[] { command, result }
                    )
                );

                RaiseEvent(new CommandDispatched { Command = command, Result = result });
            }

            return result;
        }
        /// <summary>
        /// Async twin of Dispatch&lt;T, TResponse&gt;; its handler lookup prefers
        /// ICommandHandlerAsync and it does not split bulk commands.
        /// </summary>
        public async Task<ICommandResponse<TResponse>> DispatchAsync<T, TResponse>(T command)
        {
            ICommandResponse<TResponse> result = null;
            var commandType = command.GetType();
            try
            {
                await RaiseEventAsync
                (
                    GenericObjectFactory.Create
                    (
                        typeof(CommandDispatching<>),
                        new[] {commandType},
                        new object[] {command}
                    )
                );

                await RaiseEventAsync(new CommandDispatching {Command = command});

                result = await _DispatchAsync<TResponse>(command);
            }
            catch (Exception ex)
            {
                await RaiseEventAsync
                (
                    GenericObjectFactory.Create
                    (
                        typeof(CommandException<>),
                        new[] {commandType },
                        new object[] {command, ex}
                    )
                );

                await RaiseEventAsync(new CommandException {Command = command, Exception = ex});

                throw;
            }

            if (result.HasExceptions())
            {
                var ex = result.GetException();

                RaiseEvent
                (
                    GenericObjectFactory.Create
                    (
                        typeof(CommandException<>),
                        new[] { commandType },
                        new object[] { command, ex }
                    )
                );

                RaiseEvent(new CommandException { Command = command, Exception = ex });
            }

            // As in the sync typed method, the dispatched events follow from having no validation
            // results, not from Success.
            if (result.Validation.Any())
            {
                await RaiseEventAsync
                (
                    GenericObjectFactory.Create
                    (
                        typeof(CommandValidationError<>),
                        new[] { commandType },
                        new object[] { command, result.Validation }
                    )
                );

                await RaiseEventAsync
                (
                    new CommandValidationError
                    {
                        Command = command,
                        Results = result.Validation
                    }
                );
            }
            else
            {
                await RaiseEventAsync
                (
                    GenericObjectFactory.Create(typeof(CommandDispatched<>),
                        new[] { commandType }, new object[] { command })
                );

                await RaiseEventAsync
                (
                    GenericObjectFactory.Create
                    (
                        typeof(CommandDispatched<,>),
                        new[] { commandType, typeof(ICommandResponse<TResponse>) },
                        new object[] { command, result }
                    )
                );

                await RaiseEventAsync(new CommandDispatched { Command = command, Result = result });
            }
            return result;
        }


        /// <summary>
        /// Returns a completed task when events are off, so callers can await the result either
        /// way.
        /// </summary>
        private Task RaiseEventAsync(object @event)
        {
            return RaiseEvents
                ? EventDispatcher.RaiseEventAsync(@event)
                : Task.CompletedTask;
        }

        /// <summary>
        /// The event dispatcher is resolved only when RaiseEvents is true.
        /// </summary>
        private void RaiseEvent(object @event)
        {
            if (RaiseEvents)
            {
                EventDispatcher.RaiseEvent(@event);
            }
        }
    }
}
