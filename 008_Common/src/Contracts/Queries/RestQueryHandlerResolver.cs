using Common.Queries;
using System;
using System.Collections.Generic;

namespace Common.Contracts.Queries
{
    /// <summary>
    /// Routes query handler lookups to the REST query handler and passes every other type through
    /// unchanged.
    /// </summary>
    public class RestQueryHandlerResolver : IDependencyResolver
    {
        public object GetService(Type type)
        {
            if (type.IsAssignableToGenericType(typeof(IQueryHandler<,>)) || type.IsAssignableToGenericType(typeof(IQueryHandlerAsync<,>)))
            {
                // Relies on the requested type's own generic arguments, so the requested type
                // itself must be the closed handler interface, not a class that implements it.
                return DependencyResolver.GetService(typeof(Handlers.Queries.RestQueryHandlerAsync<,>).MakeGenericType(type.GenericTypeArguments));
            }

            return DependencyResolver.GetService(type);
        }

        public IEnumerable<object> GetServices(Type type)
        {
            return DependencyResolver.GetServices(type);
        }
    }
}
