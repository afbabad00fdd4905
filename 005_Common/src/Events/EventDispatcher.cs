/*
 * Delivers an event object to every handler registered in the service provider for its exact
 * runtime type, synchronous and asynchronous, then repeats delivery with an EventDispatched
 * wrapper and finally publishes both to an event aggregator. Handlers are found and invoked by
 * reflection; their failures are unwrapped, optionally wrapped in DispatchException, and either
 * collected until all handlers have run or rethrown at once, depending on static Configuration
 * flags. Any exception ends the sequence, so later stages such as the wrapper event and aggregator
 * publishing are skipped.
 */
using Common.Collections;
using Common.Commands;
using Common.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace Common.Events
{
    public sealed class EventDispatcher : IEventDispatcher
    {
        /// <summary>
        /// Process-wide defaults; WrapExceptions is copied into each instance at construction,
        /// while the other two are read on each call.
        /// </summary>
        public class Configuration
        {
            public static bool WrapExceptions { get; set; } = true;

            public static bool SaveUnitOfWorks { get; set; } = false;

            public static bool HandlersYieldExceptions { get; set; } = true;
        }

        private readonly Func<IServiceProvider> _serviceProviderFactory;

        /// <summary>
        /// Resolved on each use, falling back to EventAggregator.Default when no resolver is set or
        /// it has no aggregator registered.
        /// </summary>
        private IEventAggregator Aggregator => DependencyResolver.Current != null
            ? DependencyResolver.GetService<IEventAggregator>() ?? EventAggregator.Default
            : EventAggregator.Default;
        /// <summary>
        /// Captures DependencyResolver.Current once, at construction; the factory overload instead
        /// resolves a provider on each call.
        /// </summary>
        public EventDispatcher()
            : this(DependencyResolver.Current)
        {

        }

        public bool WrapExceptions { get; set; } = Configuration.WrapExceptions;

        public EventDispatcher(IServiceProvider serviceProvider)
        {
            _serviceProviderFactory = () => serviceProvider;
        }

        public EventDispatcher(Func<IServiceProvider> serviceProviderFactory)
        {
            _serviceProviderFactory = serviceProviderFactory;
        }

        private void _RaiseEvent(object domainEvent)
        {
            // Handlers are looked up for the interface closed over the event's exact runtime type.
            var handlerInterface = typeof(IEventHandler<>).MakeGenericType(domainEvent.GetType());
            var handlers = _serviceProviderFactory().GetServices(handlerInterface);
            var exceptions = new List<Exception>();

            foreach (var handler in handlers)
                try
                {
                    // Reflection invoke wraps handler exceptions in TargetInvocationException,
                    // which the catch strips off.
                    handler.GetType()
                        .GetRuntimeMethod("Handle", new[] { domainEvent.GetType() })
                        .Invoke(handler, new[] { domainEvent });
                }
                catch (Exception ex)
                {
                    var exceptionToDispatch = ex;

                    if (exceptionToDispatch is TargetInvocationException && exceptionToDispatch.InnerException != null)
                    {
                        exceptionToDispatch = ex.InnerException;
                    }

                    if (WrapExceptions)
                        exceptionToDispatch =
                            new DispatchException(string.Format("Failed to dispatch {0} with {1}",
                                domainEvent.GetType(), handler.GetType()), domainEvent, exceptionToDispatch);

                    // Collecting lets every handler run before failing; the bare throw rethrows
                    // the originally caught exception, not the unwrapped or wrapped one.
                    if (Configuration.HandlersYieldExceptions)
                        exceptions.Add(exceptionToDispatch);
                    else
                        throw;
                }

            // One failure is rethrown with its original stack trace via ExceptionDispatchInfo;
            // several become an AggregateException.
            if (exceptions.Any())
                if (exceptions.Count() > 1)
                    throw new AggregateException(exceptions);
                else
                    ExceptionDispatchInfo.Capture(exceptions.First()).Throw();
        }

        private async Task _RaiseEventAsync(object domainEvent)
        {
            var handlerInterface = typeof(IEventHandlerAsync<>).MakeGenericType(domainEvent.GetType());
            var handlers = _serviceProviderFactory().GetServices(handlerInterface);
            var exceptions = new List<Exception>();

            foreach (var handler in handlers)
                try
                {
                    // Each returned Task is awaited before the next handler runs; faults inside an
                    // async handler surface through the await, not as TargetInvocationException.
                    await (Task)handler.GetType()
                        .GetRuntimeMethod("HandleAsync", new[] { domainEvent.GetType() })
                        .Invoke(handler, new[] { domainEvent });
                }
                catch (Exception ex)
                {
                    var exceptionToDispatch = ex;

                    if (exceptionToDispatch is TargetInvocationException && exceptionToDispatch.InnerException != null)
                    {
                        exceptionToDispatch = ex.InnerException;
                    }

                    if (WrapExceptions)
                        exceptionToDispatch =
                            new DispatchException(string.Format("Failed to dispatch {0} with {1}",
                                domainEvent.GetType(), handler.GetType()), domainEvent, exceptionToDispatch);

                    if (Configuration.HandlersYieldExceptions)
                        exceptions.Add(exceptionToDispatch);
                    else
                        throw;
                }

            if (exceptions.Any())
                if (exceptions.Count() > 1)
                    throw new AggregateException(exceptions);
                else
                    ExceptionDispatchInfo.Capture(exceptions.First()).Throw();
        }

        private async Task SaveUnitOfWorkAsync()
        {
            // Skips saving when no global resolver is set, even if the factory supplies a
            // provider.
            if (DependencyResolver.Current == null) return;

            var unitOfWorkList = _serviceProviderFactory().GetServices(typeof(IUnitOfWork)).Cast<IUnitOfWork>().ToList();

            // Adds a singly resolved unit of work only if the enumerated registrations lack it, so
            // none is saved twice.
            var unitOfWork = _serviceProviderFactory().GetService<IUnitOfWork>();
            if (unitOfWork != null && !unitOfWorkList.Contains(unitOfWork)) unitOfWorkList.Add(unitOfWork);

            await unitOfWorkList.ForEachAsync(async o => await o.SaveAsync());
        }

        /// <summary>
        /// Order: save units of work, build the event, run sync then async handlers, repeat for an
        /// EventDispatched wrapper, then publish both to the aggregator. Each stage creates its own
        /// EventDispatched instance.
        /// </summary>
        public void RaiseEvent(Func<object> eventFactory)
        {
            if (Configuration.SaveUnitOfWorks)
                AsyncHelper.RunSynchronously(SaveUnitOfWorkAsync);

            var domainEvent = eventFactory();

            _RaiseEvent(domainEvent);
            AsyncHelper.RunSynchronously(() => _RaiseEventAsync(domainEvent));

            _RaiseEvent(new EventDispatched(domainEvent));
            AsyncHelper.RunSynchronously(()=>_RaiseEventAsync(new EventDispatched(domainEvent)));
            
            Aggregator.Publish(domainEvent);
            Aggregator.Publish(new EventDispatched(domainEvent));
        }

        public async Task RaiseEventAsync(Func<object> eventFactory)
        {
            if (Configuration.SaveUnitOfWorks)
                await SaveUnitOfWorkAsync();

            var domainEvent = eventFactory();

            // Same stages as RaiseEvent, but asynchronous handlers run before synchronous ones.
            await _RaiseEventAsync(domainEvent);
            _RaiseEvent(domainEvent);


            await _RaiseEventAsync(new EventDispatched(domainEvent));
            _RaiseEvent(new EventDispatched(domainEvent));


            Aggregator.Publish(domainEvent);
            Aggregator.Publish(new EventDispatched(domainEvent));
        }
    }
}
