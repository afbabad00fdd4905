using System;
using System.Linq;
using System.Reflection;
using Common.Caching;
using Common.Commands;
using Common.Data;
using Common.Events;
using Common.Queries;
using Common.Validation;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.DependencyInjection;
using Scrutor;

namespace Common
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddCommonServices(this IServiceCollection services)
        {
            // register common services
            services.AddScoped<IValidationDispatcher, DependencyResolverValidationDispatcher>();
            services.AddScoped<IEventDispatcher, EventDispatcher>();
            services.AddSingleton(typeof(IEventAggregator) , EventAggregator.Default);
            services.AddScoped<IQueryDispatcher, DependencyResolverQueryDispatcher>();
            services.AddScoped<ICommandDispatcher, DependencyResolverCommandDispatcher>();

            // find and register all services in the assembly above
            AddServices(services, new [] { Assembly.GetAssembly(typeof(ServiceCollectionExtensions)) });

            return services;
        }

        public static IServiceCollection AddService<TService>(
            this IServiceCollection services,
            Action<IServiceCollection> additionalRegistrations = null)
        {
            return services.AddService(typeof(TService), additionalRegistrations);
        }

        public static IServiceCollection AddService(
            this IServiceCollection services,
            Type type,
            Action<IServiceCollection> additionalRegistrations = null)
        {
            //
            //      Edits to this method should override the default here
            //      https://github.com/jbogard/MediatR/tree/master/src/MediatR.Extensions.Microsoft.DependencyInjection
            //
            return services.AddService(type.Assembly, additionalRegistrations);
        }

        public static IServiceCollection AddService(
            this IServiceCollection services,
            Assembly assembly,
            Action<IServiceCollection> additionalRegistrations = null)
        {
            //
            //      Edits to this method should override the default here
            //      https://github.com/jbogard/MediatR/tree/master/src/MediatR.Extensions.Microsoft.DependencyInjection
            //
            return services.AddServices(new[] {assembly}, additionalRegistrations);
        }

        public static IServiceCollection AddServices(this IServiceCollection services, Assembly[] assemblies, Action<IServiceCollection> additionalRegistrations = null)
        {
            //
            //      Events
            services.RegisterOpenGenericInterface(typeof(IEventHandler<>), assemblies);
            services.RegisterOpenGenericInterface(typeof(IEventHandlerAsync<>), assemblies);

            //
            //      Commands
            services.RegisterOpenGenericInterface(typeof(ICommandHandler<>), assemblies);
            services.RegisterOpenGenericInterface(typeof(ICommandHandlerAsync<>), assemblies);

            //
            //      Validation
            services.RegisterOpenGenericInterface(typeof(IValidator<>), assemblies);
            services.RegisterOpenGenericInterface(typeof(IValidatorAsync<>), assemblies);

            //
            //      Commands with Response Data
            services.RegisterOpenGenericInterface(typeof(ICommandHandler<,>), assemblies);
            services.RegisterOpenGenericInterface(typeof(ICommandHandlerAsync<,>), assemblies);

            //
            //      Queries
            services.RegisterOpenGenericInterface(typeof(IQueryHandler<,>), assemblies);
            services.RegisterOpenGenericInterface(typeof(IQueryHandlerAsync<,>), assemblies);

            additionalRegistrations?.Invoke(services);

            return services;
        }

        public static IServiceCollection RegisterOpenGenericInterface(this IServiceCollection services, Type interfaceType, params Assembly[] assemblies)
        {
            foreach (var type in assemblies
                                .SelectMany(x => x.GetTypes()
                                .Where(y => y.GetInterfaces().Any(z =>
                                {
                                    return z.IsGenericType && z.GetGenericTypeDefinition() == interfaceType && (y.IsPublic || y.IsNestedPublic) && (y.IsClass && !y.IsInterface && !y.IsAbstract);
                                }))))
            {
                foreach (var intf in type.GetInterfaces().Where(x => x.IsGenericType && x.GetGenericTypeDefinition().IsAssignableFrom(interfaceType) && !x.GetGenericArguments().Any(y => string.IsNullOrEmpty(y.FullName))))
                {
                    services.AddTransient(interfaceType.MakeGenericType(intf.GetGenericArguments()), type);
                }
            }

            return services;
        }

        public static IServiceCollection AddRepositoryTypesByNamespace<T>(this IServiceCollection services, Type concreteType, bool readRepository = true, bool dataOptimizedRepository = true,
            bool repository = true, Func<Type, bool> filter = null)
            where T : class
        {
            var ns = typeof(T).Namespace;
            var toRegister = typeof(T).Assembly.GetTypes().Where(x => x.Namespace == ns // same namespace
                                                                      && (x.IsPublic || x.IsNestedPublic) // accessible entity
                                                                      && x.IsClass // is entity class
                                                                      && (filter == null || filter(x))); // is true by filter itself checks

            foreach (var type in toRegister)
            {
                services.AddRepositoryFor(type, concreteType, readRepository, dataOptimizedRepository, repository);
            }

            return services;
        }

        /// <summary>
        ///     Add registrations for common repository types for a given Type. This Type must exist in a
        ///     Project that has an assembly that inherits from the data context
        /// </summary>
        /// <param name="services"></param>
        /// <param name="type"></param>
        /// <param name="repositoryType"></param>
        /// <param name="readRepository"></param>
        /// <param name="dataOptimizedRepository"></param>
        /// <param name="repository"></param>
        /// <returns></returns>
        public static IServiceCollection AddRepositoryFor(this IServiceCollection services, Type type, Type repositoryType, bool readRepository = true, bool dataOptimizedRepository = true, bool repository = true)
        {
            //
            //      Read Repository - For cases where one only requires access
            //      authenticated data (e.g. Staff only & facility based access)
            if (readRepository)
            {
                services.AddScoped(typeof(IReadRepository<>).MakeGenericType(type), repositoryType.MakeGenericType(type));
            }

            //
            //      Read Repository - EntityFramework.Plus Optimized For cases where one only requires access
            //      authenticated data (e.g. Staff only & facility based access)
            if (dataOptimizedRepository)
            {
                services.AddScoped(typeof(IRepositoryGetById<>).MakeGenericType(type), repositoryType.MakeGenericType(type));
            }

            //
            //      Repository
            if (repository)
            {
                services.AddScoped(typeof(IRepository<>).MakeGenericType(type), repositoryType.MakeGenericType(type));
            }

            return services;
        }

        /// <summary>
        /// Add registrations for common repository types for a given Type. This Type must exist in a 
        /// Project that has an assembly that inherits from the data context
        /// </summary>
        /// <param name="services"></param>
        /// <param name="concreteType"></param>
        /// <param name="readRepository"></param>
        /// <param name="dataOptimizedRepository"></param>
        /// <param name="repository"></param>
        /// <returns></returns>
        public static IServiceCollection AddRepositoryFor<T>(this IServiceCollection services, Type concreteType, bool readRepository = true, bool dataOptimizedRepository = true, bool repository = true)
            where T : class
        {
            var type = typeof(T);
            return services.AddRepositoryFor(type, concreteType, readRepository, dataOptimizedRepository, repository);
        }

        public static IServiceCollection AddSingleton<T>(this IServiceCollection services, params Assembly[] assemblies)
        {
            services.Scan(x => x.FromAssemblies(assemblies)
                                .AddClasses(c => 
                                {
                                    c.AssignableTo(typeof(T));
                                })
                                .AsImplementedInterfaces()
                                .WithLifetime(ServiceLifetime.Singleton));

            return services;
        }

        public static IServiceCollection AddScoped<T>(this IServiceCollection services, params Assembly[] assemblies)
        {
            services.Scan(x => x.FromAssemblies(assemblies)
                                .AddClasses(c =>
                                {
                                    c.AssignableTo(typeof(T));
                                })
                                .AsImplementedInterfaces()
                                .WithLifetime(ServiceLifetime.Scoped));

            return services;
        }

        public static IServiceCollection AddTransient<T>(this IServiceCollection services, params Assembly[] assemblies)
        {
            services.Scan(x => x.FromAssemblies(assemblies)
                                .AddClasses(c =>
                                {
                                    c.AssignableTo(typeof(T));
                                })
                                .AsImplementedInterfaces()
                                .WithLifetime(ServiceLifetime.Transient));

            return services;
        }

        public static IServiceCollection AddDistributedCache(this IServiceCollection services, Action<IServiceCollection> action = null)
        {
            action?.Invoke(services);

            services.AddSingleton<IDistributedCacheService>((sp) =>
            {
                var cache = sp.GetService<IDistributedCache>();
                return new DistributedCacheService(cache);
            });

            return services;
        }

        public static void ExecuteScopedDelegate(this IServiceProvider provider, Func<IServiceScope, System.Threading.Tasks.Task> optionsBuilder = null)
        {
            using (var scope = provider.CreateScope())
            {
                optionsBuilder?.Invoke(scope).GetAwaiter().GetResult();
            }
        }
    }
}
