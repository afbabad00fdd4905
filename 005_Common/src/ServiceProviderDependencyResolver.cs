/*
 * Adapts a wrapped IServiceProvider to IDependencyResolver, forwarding every single or multiple
 * service lookup to it unchanged.
 */
using System;
using System.Collections.Generic;

using Microsoft.Extensions.DependencyInjection;

namespace Common
{
    public class ServiceProviderDependencyResolver : IDependencyResolver, IServiceProvider
    {
        private readonly IServiceProvider _serviceProvider;

        public ServiceProviderDependencyResolver(IServiceProvider serviceProvider) => _serviceProvider = serviceProvider;

        public object GetService(Type type) => _serviceProvider.GetService(type);

        /// <summary>
        /// GetServices here is the Microsoft.Extensions.DependencyInjection extension method, which
        /// resolves every registration for the type.
        /// </summary>
        public IEnumerable<object> GetServices(Type type) => _serviceProvider.GetServices(type);
    }
}
