using Common.Commands;
using Common.Contracts.Connectivity;
using Common.Services;
using Microsoft.Extensions.DependencyInjection;

namespace Common
{
    public static class RestServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the REST and sync handlers of this part, the RestService, and a command
        /// dispatcher that sends to the registered IRestApi what it maps; call it after
        /// AddCommonServices and register each IRestApi and the repositories of RestCommandModel and
        /// SyncStatus.
        /// </summary>
        public static IServiceCollection AddRestServices(this IServiceCollection services)
        {
            services.AddServices(new[] { typeof(RestService).Assembly });
            services.AddScoped<IRestService, RestService>();
            services.AddScoped<ICommandDispatcher>(provider => new ServiceProviderRestAwareCommandDispatcher(
                provider.GetServices<IRestApi>(), new DependencyResolverCommandDispatcher(provider), provider));
            return services;
        }
    }
}
