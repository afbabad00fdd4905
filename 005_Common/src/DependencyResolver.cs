/*
 * Static service locator over an IServiceProvider held as a factory, plus extension methods that
 * add typed and fallback lookups to IDependencyResolver. SetResolver must run before any lookup on
 * DependencyResolver; each lookup checks Current and throws InvalidOperationException if the
 * factory is missing or returns null. Current invokes the factory on every access, so a factory
 * can hand out a different provider per call, and each lookup calls it twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;

namespace Common {
    public static class DependencyResolver {
        private static Func<IServiceProvider> _resolverFactory;

        public static void SetResolver(Func<IServiceProvider> resolverFactory) {
            _resolverFactory = resolverFactory;
        }

        public static void SetResolver(IServiceProvider resolver) {
            _resolverFactory = () => resolver;
        }

        public static IServiceProvider Current => _resolverFactory?.Invoke();

        private static void IsResolverSet() {
            if (Current == null) {
                throw new InvalidOperationException($"SetResolver needs to be set");
            }
        }

        /// <summary>
        /// Because T is only constrained to class, passing a Type as the default would resolve
        /// typeof(Type) instead of that type; the check turns this mistake into an exception. An
        /// unregistered T returns defaultInstance, null by default.
        /// </summary>
        public static T GetService<T>(T defaultInstance = null) where T : class {
            if (defaultInstance is Type) {
                throw new InvalidOperationException("incorrect GetService overload, please use GetService(Type type)");
            }

            IsResolverSet();

            return Current.GetService<T>() ?? defaultInstance;
        }

        // Without this exact overload, GetService(someType) binds to GetService<Type> above and
        // throws.
        public static object GetService(Type type) => GetService(type, null);

        public static object GetService(Type type, object defaultInstance = null) {
            IsResolverSet();

            return Current.GetService(type) ?? defaultInstance;
        }

        /// <summary>
        /// Get a list of objects that implement the given type as a plain type, not as the proposed Interface: IEnumerable of your type.
        /// </summary>
        /// <param name="type">the base type to look for</param>
        /// <returns></returns>
        public static IEnumerable<object> GetServices(Type type) {
            IsResolverSet();

            return Current.GetServices(type);
        }

        /// <summary>
        /// Get a list of objects that implement the given type as an Interface: IEnumerable of IYourType.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static IEnumerable<T> GetServices<T>() where T : class {
            IsResolverSet();

            // The is T filter drops nulls and any item not assignable to T before casting, so Cast
            // cannot throw here.
            return Current.GetServices(typeof(T))
                .Where(x => x is T)
                .Cast<T>();
        }
    }

    public static class DependencyResolverExtensions {
        /// <summary>
        /// The cast throws InvalidCastException for an object of another type, and unboxing a null
        /// result throws when T is a value type.
        /// </summary>
        public static T GetService<T>(this IDependencyResolver resolver) =>
            (T)resolver.GetService(typeof(T));

        public static IEnumerable<T> GetServices<T>(this IDependencyResolver resolver) =>
             resolver.GetServices(typeof(T))
                .Where(x => x is T)
                .Cast<T>();

        /// <summary>
        /// Every exception, including a failed cast, is swallowed and replaced by defaultValue.
        /// </summary>
        public static T TryGetService<T>(this IDependencyResolver resolver, T defaultValue = default(T)) {
            try {
                return GetService<T>(resolver);
            } catch {
                return defaultValue;
            }
        }

        public static IEnumerable<T> TryGetServices<T>(this IDependencyResolver resolver, params T[] defaultValue) {
            try {
                return GetServices<T>(resolver);
            } catch {
                return defaultValue;
            }
        }

        /// <summary>
        /// A null default is replaced with an empty sequence, so the catch path never returns null.
        /// </summary>
        public static IEnumerable<T> TryGetServices<T>(this IDependencyResolver resolver, IEnumerable<T> defaultValue = null) {
            try {
                return GetServices<T>(resolver);
            } catch {
                return defaultValue ?? Enumerable.Empty<T>();
            }
        }
    }
}
