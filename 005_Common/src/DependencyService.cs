using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Common {
    /// <summary>
    /// Stores the service and mirrors it into DependencyResolver. Lookups go through
    /// DependencyResolver, so both locators must stay in sync.
    /// </summary>
    public static class DependencyService {
        private static Func<IDependencyService> _serviceFactory;

        public static void SetService(Func<IDependencyService> serviceFactory) {
            _serviceFactory = serviceFactory;
            // The same factory also becomes the resolver, which requires IDependencyService to be
            // usable as an IServiceProvider.
            DependencyResolver.SetResolver(serviceFactory);
        }

        public static void SetService(IDependencyService service) {
            _serviceFactory = () => service;
            // Keeps DependencyResolver pointing at the same instance, so its lookups see
            // registrations made here.
            DependencyResolver.SetResolver(service);
        }

        public static IDependencyService Current => _serviceFactory?.Invoke();

        private static void IsServiceSet() {
            if (Current == null) {
                throw new InvalidOperationException($"SetService needs to be set");
            }
        }

        /// <summary>
        /// Checks this service is set, but reads from DependencyResolver. A later direct
        /// DependencyResolver.SetResolver call redirects lookups away from Current.
        /// </summary>
        public static T GetService<T>() where T : class {
            IsServiceSet();

            return DependencyResolver.GetService<T>();
        }

        public static object GetService(Type type) {
            IsServiceSet();

            return DependencyResolver.GetService(type);
        }

        /// <summary>
        /// Get a list of objects that implement the given type as a plain type, not as the proposed Interface: IEnumerable of your type.
        /// </summary>
        /// <param name="type">the base type to look for</param>
        /// <returns></returns>
        public static IEnumerable<object> GetServices(Type type) {
            IsServiceSet();

            return DependencyResolver.GetServices(type);
        }

        /// <summary>
        /// Get a list of objects that implement the given type as an Interface: IEnumerable of IYourType.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static IEnumerable<T> GetServices<T>() where T : class {
            IsServiceSet();

            return DependencyResolver.GetServices<T>();
        }

        /// <summary>
        /// The name is passed through unchanged; null is the default.
        /// </summary>
        public static void Register<TFrom, TTo>(string name = null)
                    where TFrom : class
                    where TTo : class, TFrom {
            IsServiceSet();
            Current.Register<TFrom, TTo>(name);
        }

        public static void Register(Type from, Type to, string name = null) {
            IsServiceSet();
            Current.Register(from, to, name);
        }

        public static void Register<T>(T implementation, string name = null) where T : class {
            IsServiceSet();
            Current.Register<T>(implementation, name);
        }

        public static void Register<T>(Func<IDependencyResolver, T> implementationFactory, string name = null) where T : class {
            IsServiceSet();
            Current.Register<T>(implementationFactory, name);
        }
    }
}
