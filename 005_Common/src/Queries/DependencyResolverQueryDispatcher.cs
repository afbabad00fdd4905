using System;
using System.Threading.Tasks;
using Common.Events;
using Common.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;

namespace Common.Queries
{
    /// <summary>
    /// Dispatches a query to the IQueryHandlerAsync or IQueryHandler registered for it, raising
    /// QueryDispatching before and QueryDispatched after.
    /// </summary>
    public class DependencyResolverQueryDispatcher : IQueryDispatcher
    {
        private readonly IServiceProvider _serviceProvider;

        public DependencyResolverQueryDispatcher(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        private IEventDispatcher EventDispatcher => _serviceProvider.GetService<IEventDispatcher>() ?? new NoOpEventDispatcher();

        public TResult Dispatch<TQuery, TResult>(TQuery query) =>
            AsyncHelper.RunSynchronously(() => DispatchAsync<TQuery, TResult>(query));

        public async Task<TResult> DispatchAsync<TQuery, TResult>(TQuery query)
        {
            await EventDispatcher.RaiseEventAsync(new QueryDispatching<TQuery>(query));
            await EventDispatcher.RaiseEventAsync(new QueryDispatching { Query = query });

            TResult result;
            var asyncHandler = _serviceProvider.GetService<IQueryHandlerAsync<TQuery, TResult>>();
            if (asyncHandler != null)
            {
                result = await asyncHandler.HandleAsync(query);
            }
            else
            {
                var handler = _serviceProvider.GetService<IQueryHandler<TQuery, TResult>>();
                if (handler == null)
                    throw new InvalidOperationException($"No IQueryHandlerAsync or IQueryHandler found for {typeof(TQuery)} returning {typeof(TResult)}");
                result = handler.Handle(query);
            }

            await EventDispatcher.RaiseEventAsync(new QueryDispatched<TQuery, TResult>(query, result));
            await EventDispatcher.RaiseEventAsync(new QueryDispatched { Query = query, Result = result });

            return result;
        }
    }
}
