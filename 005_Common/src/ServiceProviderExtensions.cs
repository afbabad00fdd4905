//
//   Supports automatic parameter resolution when the type
//   has multiple constructors.
//

using System;
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;

namespace Common
{
    public static class ServiceProviderExtensions
    {
        public static TService AsSelf<TService>(this IServiceProvider serviceProvider)
        {
            return (TService)serviceProvider.AsSelf(typeof(TService));
        }

        public static object AsSelf(this IServiceProvider serviceProvider, Type serviceType)
        {
            var constructors = serviceType.GetConstructors(BindingFlags.Public | BindingFlags.Instance).Select(o => o.GetParameters()).OrderByDescending(o => o.Length).ToArray();
            
            if (!constructors.Any())
            {
                return null;
            }

            var paramsToUse = serviceProvider.ResolveParameters(constructors);

            if (paramsToUse == null)
            {
                return null;
            }

            return Activator.CreateInstance(serviceType, paramsToUse);
        }

        static object[] ResolveParameters(this IServiceProvider resolver, ParameterInfo[][] constructors)
        {
            foreach (var ctor in constructors)
            {
                bool tryNext = false;
                var paramsToUse = new object[ctor.Length];
                for (int i = 0; i < ctor.Length; ++i)
                {
                    var service = resolver.GetService(ctor[i].ParameterType);
                    paramsToUse[i] = service;
                    if (service == null)
                    {
                        tryNext = true;
                        break;
                    }
                }
                if (tryNext)
                    continue;

                return paramsToUse;
            }

            return null;
        }
    }
}
