using Common.Queries;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;

namespace Common.Contracts.Queries
{
    /// <summary>
    /// Routes query handler lookups that no local handler answers to the REST query handler and
    /// passes every other type through unchanged.
    /// </summary>
    public class RestQueryHandlerResolver : IDependencyResolver, IServiceProvider
    {
        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Without a service provider, the ambient DependencyResolver is used.
        /// </summary>
        public RestQueryHandlerResolver(IServiceProvider serviceProvider = null)
        {
            _serviceProvider = serviceProvider;
        }

        private object Resolve(Type type) => _serviceProvider == null ? DependencyResolver.GetService(type) : _serviceProvider.GetService(type);

        public object GetService(Type type)
        {
            if (type.IsAssignableToGenericType(typeof(IQueryHandler<,>)) || type.IsAssignableToGenericType(typeof(IQueryHandlerAsync<,>)))
            {
                // Relies on the requested type's own generic arguments, so the requested type
                // itself must be the closed handler interface, not a class that implements it.
                return Resolve(type) ?? Resolve(typeof(Handlers.Queries.RestQueryHandlerAsync<,>).MakeGenericType(type.GenericTypeArguments));
            }

            return Resolve(type);
        }

        public IEnumerable<object> GetServices(Type type)
        {
            return _serviceProvider == null ? DependencyResolver.GetServices(type) : _serviceProvider.GetServices(type);
        }
    }
}
