/*
 * Lets any IHasUIExtensions resolve a service from the static DependencyResolver; the element
 * argument is unused.
 */
using Common.ViewModels;

namespace Common.Extensions
{
    public static class DependencyResolverExtensions
    {
        public static T GetService<T>(this IHasUIExtensions element) where T : class => DependencyResolver.GetService<T>();
    }
}
