using Common.Commands;
using Common.Contracts.Connectivity;
using Common.Contracts.Queries;
using Common.Queries;
using Common.Services;
using Microsoft.Extensions.DependencyInjection;

namespace Common
{
    public static class RestServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the REST and sync handlers of this part, the RestService, and a command and a
        /// query dispatcher that send to the registered IRestApi what it maps and no local handler
        /// takes; call it after
        /// AddCommonServices and register each IRestApi and the repositories of RestCommandModel and
        /// SyncStatus.
        /// </summary>
        public static IServiceCollection AddRestServices(this IServiceCollection services)
        {
            services.AddServices(new[] { typeof(RestService).Assembly });
            services.AddScoped<IRestService, RestService>();
            services.AddTransient(typeof(Handlers.Queries.RestQueryHandlerAsync<,>));
            services.AddScoped<IQueryDispatcher>(provider => new DependencyResolverQueryDispatcher(new RestQueryHandlerResolver(provider)));
            services.AddScoped<ICommandDispatcher>(provider => new ServiceProviderRestAwareCommandDispatcher(
                provider.GetServices<IRestApi>(), new DependencyResolverCommandDispatcher(provider), provider));
            return services;
        }
    }
}
